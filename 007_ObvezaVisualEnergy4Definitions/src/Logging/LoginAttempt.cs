/*
 * Plain data holder for one record with a numeric ID, a user name, a user agent, a UTC time stamp
 * and a success flag.
 */
using System;

namespace Obveza.VisualEnergy4.Definitions.Logging
{
    public class LoginAttempt
    {
        #region Eigenschaften
        public long ID { get; set; }
        public string UserName { get; set; }
        public string UserAgent { get; set; }
        public DateTime TimeStampUtc { get; set; }
        public bool Success { get; set; }
        #endregion Eigenschaften
    }
}
