/*
 * Exercises the CASDK2 wrappers against native objects that Main owns and can read back. A
 * CASDK2Ca200 is configured and connected first. Each other wrapper then gets the address of a
 * zero-initialized native struct through setImpl, one or more of its setters is called, and each
 * status is printed beside the fields that reached the struct. One last wrapper is never given a
 * native object, and the run ends by disconnecting and disposing the CASDK2Ca200.
 */
using System;
using System.Runtime.InteropServices;

namespace CASDK2Example
{
    /// <summary>
    /// Does the caller's part: creates and connects a CASDK2Ca200, hands native objects to the
    /// other wrappers through setImpl, and prints each status with what the native side received.
    /// </summary>
    internal static unsafe class Program
    {
        /// <summary>
        /// Turns a NUL-terminated byte string kept in a native struct into a managed string by
        /// reading the bytes as ANSI; a null pointer gives null, which the string concatenation in
        /// Main prints as nothing.
        /// </summary>
        private static string Text(byte* bytes)
        {
            return Marshal.PtrToStringAnsi((IntPtr)bytes);
        }

        private static void Main()
        {
            CASDK2.CASDK2Ca200 ca200 = new CASDK2.CASDK2Ca200();
            Console.WriteLine("CASDK2Ca200.SetConfiguration: " + ca200.SetConfiguration(1, "COM1", 0, 38400, 0));
            Console.WriteLine("CASDK2Ca200.AutoConnect: " + ca200.AutoConnect());

            // default zero-fills the struct, so every count starts at 0 and every string or array
            // pointer at null until a call sets it; being a local, it has a fixed address, so
            // &nativeCas needs no fixed statement.
            global::CASDK2Cas nativeCas = default(global::CASDK2Cas);
            CASDK2.CASDK2Cas cas = new CASDK2.CASDK2Cas();
            // The wrapper now holds a pointer into Main's stack frame, so cas must not be used
            // once Main has returned.
            cas.setImpl(&nativeCas);
            Console.WriteLine("CASDK2Cas.put_SyncMode: " + cas.put_SyncMode(1, 60.0) + ", received " + nativeCas.SyncMode + " and " + nativeCas.SyncFrequency + " Hz");
            Console.WriteLine("CASDK2Cas.SetCaID: " + cas.SetCaID(1, "CA-1") + ", received " + nativeCas.Number + " and " + Text(nativeCas.CaID));
            Console.WriteLine("CASDK2Cas.SetFlickerSensitivityFactorData: " + cas.SetFlickerSensitivityFactorData(1, 0, new double[] { 0.5, 1.0 }, null)
                + ", received " + nativeCas.FlickerDataCount + " values, " + nativeCas.FlickerData1[1] + " and " + nativeCas.FlickerData2[1]);

            global::CASDK2Probe nativeProbe = default(global::CASDK2Probe);
            CASDK2.CASDK2Probe probe = new CASDK2.CASDK2Probe();
            probe.setImpl(&nativeProbe);
            Console.WriteLine("CASDK2Probe.SetMeasurementRange: " + probe.SetMeasurementRange(0, 1, 2) + ", received " + nativeProbe.MeasurementType + ", " + nativeProbe.RangeMode + " and " + nativeProbe.RangeNum);
            Console.WriteLine("CASDK2Probe.put_ID: " + probe.put_ID("P1") + ", received " + Text(nativeProbe.ID));

            global::CASDK2Memory nativeMemory = default(global::CASDK2Memory);
            CASDK2.CASDK2Memory memory = new CASDK2.CASDK2Memory();
            memory.setImpl(&nativeMemory);
            Console.WriteLine("CASDK2Memory.put_ChannelNO: " + memory.put_ChannelNO(1, 5) + ", received " + nativeMemory.ProbeNo + " and " + nativeMemory.ChannelNO);
            Console.WriteLine("CASDK2Memory.CopyToFile: " + memory.CopyToFile(5, "channel5.dat") + ", received " + nativeMemory.Number + " and " + Text(nativeMemory.FileName));

            global::CASDK2Probes nativeProbes = default(global::CASDK2Probes);
            CASDK2.CASDK2Probes probes = new CASDK2.CASDK2Probes();
            probes.setImpl(&nativeProbes);
            Console.WriteLine("CASDK2Probes.SetProbeID: " + probes.SetProbeID(1, "P1") + ", received " + nativeProbes.Number + " and " + Text(nativeProbes.ProbeID));

            global::CASDK2OutputProbes nativeOutputProbes = default(global::CASDK2OutputProbes);
            CASDK2.CASDK2OutputProbes outputProbes = new CASDK2.CASDK2OutputProbes();
            outputProbes.setImpl(&nativeOutputProbes);
            Console.WriteLine("CASDK2OutputProbes.AddAll: " + outputProbes.AddAll() + ", all added: " + nativeOutputProbes.AllAdded);

            // setImpl is never called here, so the printed status is whatever Measure returns when
            // no native object was attached.
            CASDK2.CASDK2Cas detached = new CASDK2.CASDK2Cas();
            Console.WriteLine("CASDK2Cas.Measure, detached: " + detached.Measure());

            Console.WriteLine("CASDK2Ca200.AutoDisconnect: " + ca200.AutoDisconnect());
            ca200.Dispose();
        }
    }
}
