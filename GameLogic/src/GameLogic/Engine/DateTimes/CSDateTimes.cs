using System;

namespace GameLogic.Engine.DateTimes
{
    /// <summary>
    /// Date conversions for times the server sends as Unix seconds.
    /// </summary>
    public class CSDateTimes
    {
        private static readonly DateTime ms_unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whole seconds from 1970-01-01 UTC to the given time (a local time is converted to UTC).
        /// </summary>
        public static int ConvertDateTimeInt(DateTime time)
        {
            return (int)(time.ToUniversalTime() - ms_unixEpoch).TotalSeconds;
        }
    }
}
