namespace GameLogic.Config.AniKeyframe
{
    /// <summary>
    /// One key-frame effect of an animation, carried by an SCR_AniFxData: which effect to play on
    /// which frame, on which bone, and how.
    /// </summary>
    class CSAniFxData
    {
        public string f_sFxName { get; set; }

        public uint f_uFrame { get; set; }

        public string f_sBindBone { get; set; }

        public bool f_bIsLoop { get; set; }

        public bool f_bIsBind { get; set; }

        public bool f_bIsFollow { get; set; }

        public float f_fDestoryTime { get; set; }

        public float f_fScale { get; set; }
    }
}
