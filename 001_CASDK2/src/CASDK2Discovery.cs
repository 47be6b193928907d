/*
 * Clears a caller's device array: each slot is set to null, then the caller's variable itself. A
 * null array returns 410.
 */
namespace CASDK2
{
    public class CASDK2Discovery
    {
        public static int DestroyListOfDevices(ref CASDK2DeviceData[] pVal)
        {
            CASDK2DeviceData[] array = pVal;
            if (array == null)
            {
                return 410;
            }
            int num = 0;
            // An empty array skips the loop but is still cleared, and 0 is returned.
            if (0 < array.Length)
            {
                do
                {
                    pVal[num] = null;
                    num = num + 1;
                }
                while (num < pVal.Length);
            }
            pVal = null;
            return 0;
        }
    }
}
