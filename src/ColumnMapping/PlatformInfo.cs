/*
 * Reports a 64-bit process by checking that IntPtr.Size, the native pointer size, is eight bytes.
 */
using System;

namespace ColumnMapping
{
    public class PlatformInfo
    {
        #region constructor

        public PlatformInfo()
        {

        }

        #endregion

        #region is x64 operation system

        public static bool Is64Bit()
        {
            return System.IntPtr.Size == 8;
        }

        #endregion
    }
}
