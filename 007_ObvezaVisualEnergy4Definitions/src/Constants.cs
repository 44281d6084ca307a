using System;

namespace Obveza.VisualEnergy4.Definitions
{
    public static class Constants
    {

        /// <summary>
        /// Constants defining the range of values for the small datetime field.
        /// </summary>
        public static class SqlSmallDateTime
        {
            /// <summary>
            /// The range of SQL Server smalldatetime, which only has minute precision. That is why
            /// the maximum ends at 23:59.
            /// </summary>
            public static readonly DateTime MinValue = new DateTime(1900, 1, 1, 0, 0, 0);
            public static readonly DateTime MaxValue = new DateTime(2079, 06, 06, 23, 59, 0);
        }
    }
}
