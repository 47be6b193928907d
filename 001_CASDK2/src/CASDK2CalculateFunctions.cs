/*
 * Static pass-throughs that send filter, sampling, cutoff and circuit settings straight to
 * NativeModule, with no instance, version check or argument check, returning the native result.
 */
namespace CASDK2
{
    public class CASDK2CalculateFunctions
    {
        public static int SetFilterType(int lFilterType)
        {
            return NativeModule.CalcSetFilterType(lFilterType);
        }

        /// <summary>
        /// n is unsigned, so a negative count cannot reach native code.
        /// </summary>
        public static int SetSamplingCondition(double fFrequency, uint n)
        {
            return NativeModule.CalcSetSamplingCondition(fFrequency, n);
        }

        public static int SetCutoffFrequency(double fFrequency)
        {
            return NativeModule.CalcSetCutoffFrequency(fFrequency);
        }

        public static int SetCircuit(int lCircuit)
        {
            return NativeModule.CalcSetCircuit(lCircuit);
        }
    }
}
