/*
 * Flag values combine bitwise, so All equals Read | Edit | Full: 1 + 2 + 4 = 7.
 */
using System;

namespace Ve5.Web.Shared.Security
{
    [Flags]
    public enum AccessLevel
    {
        None = 0,
        Read = 1,
        Edit = 2,
        Full = 4,
        All = 7
    }
}
