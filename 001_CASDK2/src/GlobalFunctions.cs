/*
 * Version-check entry points. CASDK2Ca200 calls CASDK2_CheckVersions before each request and
 * returns 240 when it gives false.
 */
using System.Runtime.InteropServices;

namespace CASDK2
{
    public class GlobalFunctions
    {
        public static int CASDK2_IsCompatibleDLL(int lA, int lB, int lC, int lDEFG)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool CASDK2_CheckVersions()
        {
            return true;
        }
    }
}
