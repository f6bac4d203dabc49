namespace GameEngine.Threading
{
    public enum EThreadType
    {
        /// <summary>
        /// The worker waits until a message is queued for it.
        /// </summary>
        eTT_Block,
        /// <summary>
        /// The worker loops without waiting; its main-frame callback decides how long a pass takes.
        /// </summary>
        eTT_NonBlock,
    }
}
