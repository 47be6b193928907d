/*
 * Checks that the CASDK2 wrappers copy their arguments into native structs and return the expected
 * codes. Most tests give a wrapper the address of a zeroed local struct through setImpl, then read
 * its fields back. Other tests leave the wrapper detached and expect 410. Bytes and Text read
 * NUL-terminated buffers from those structs. Native reaches the pointer that CASDK2Ca200 allocates
 * for itself, so the Ca200 tests need no setImpl. Each local struct lives only as long as its test
 * method, so each wrapper is used only inside the method that attached it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Xunit;

namespace Tests
{
    using CASDK2;

    public unsafe class CASDK2Tests
    {
        /// <summary>
        /// Collects the bytes before the first zero byte, without that zero. The pointer must reach
        /// a NUL-terminated buffer, because the loop has no other bound. A leading zero gives an
        /// empty array.
        /// </summary>
        private static byte[] Bytes(byte* text)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; text[i] != 0; i++)
            {
                bytes.Add(text[i]);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Decodes as ASCII, so it suits only plain identifiers. The file-name tests compare raw
        /// bytes with Bytes instead, because ASCII decoding turns every byte above 0x7F into '?'
        /// and would hide whether UTF-8 was written.
        /// </summary>
        private static string Text(byte* text)
        {
            return Encoding.ASCII.GetString(Bytes(text));
        }

        /// <summary>
        /// Reads the wrapper's private native pointer (Mono's reflection cannot read a pointer field).
        /// </summary>
        private static global::CASDK2Ca200* Native(CASDK2Ca200 ca200)
        {
            // Tying the dynamic method to CASDK2Ca200 lets its IL read that type's private field.
            // The name given to GetField must match the field exactly, since GetField returns null
            // for any other name.
            DynamicMethod read = new DynamicMethod("ReadImpl", typeof(IntPtr), new[] { typeof(CASDK2Ca200) }, typeof(CASDK2Ca200));
            ILGenerator il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, typeof(CASDK2Ca200).GetField("m_pImpl", BindingFlags.NonPublic | BindingFlags.Instance));
            il.Emit(OpCodes.Ret);
            // The IL returns the raw pointer typed as IntPtr. Invoke boxes it, and the two casts
            // unbox it back to a native pointer.
            return (global::CASDK2Ca200*)(IntPtr)read.Invoke(null, new object[] { ca200 });
        }

        [Fact]
        public void Ca200CreatesItsNativeObjectAndFreesItOnce()
        {
            // Dispose is expected to free the object and null the pointer. After that, a second
            // Dispose and a deleteInstance must both return without failing.
            CASDK2Ca200 disposed = new CASDK2Ca200();
            Assert.True(Native(disposed) != null && Native(disposed)->Settings != null);
            disposed.Dispose();
            Assert.True(Native(disposed) == null);
            disposed.Dispose();
            disposed.deleteInstance();

            // The same rule in the other order: deleteInstance clears the pointer first, and later
            // deleteInstance and Dispose calls must still return without failing.
            CASDK2Ca200 deleted = new CASDK2Ca200();
            deleted.deleteInstance();
            Assert.True(Native(deleted) == null);
            deleted.deleteInstance();
            deleted.Dispose();
        }

        [Fact]
        public void Ca200PassesConnectionSettings()
        {
            using (CASDK2Ca200 ca200 = new CASDK2Ca200())
            {
                // Settings is read once and kept, so every later assertion sees the struct the
                // wrapper writes to. It is used only before the using block disposes the wrapper.
                CASDK2Ca200Settings* settings = Native(ca200)->Settings;
                Assert.Equal(0, ca200.SetConfiguration(1, "COM3", 5001, 38400, 2));
                // Port is compared as 5001L because the field is a long. The object arrays compare
                // elements with Equals, and a boxed int never equals a boxed long.
                Assert.Equal(new object[] { 1, "COM3", 5001L, 38400, 2 }, new object[] { settings->Number, Text(settings->ConnectionString), settings->Port, settings->BaudRate, settings->Type });
                Assert.Equal(0, ca200.AutoConnect());
                Assert.True(settings->Connected);
                Assert.Equal(0, ca200.AutoDisconnect());
                Assert.False(settings->Connected);
                ca200.AutoConnect();
                // Disconnect stores the number it is given and clears Connected.
                Assert.Equal(0, ca200.Disconnect(2));
                Assert.Equal(2, settings->Number);
                Assert.False(settings->Connected);
                ca200.AutoConnect();
                Assert.Equal(0, ca200.DisconnectAll());
                Assert.False(settings->Connected);

                Assert.Equal(0, ca200.SetEthernetSetting(3, "127.0.0.1"));
                Assert.Equal("127.0.0.1", Text(settings->IpAddress));
                // The three-argument Bluetooth call writes the number, MAC and name. The
                // two-argument overload is checked only for replacing the MAC.
                Assert.Equal(0, ca200.SetBluetoothSetting(4, "00:11:22:33:44:55", "Probe"));
                Assert.Equal(new object[] { 4, "00:11:22:33:44:55", "Probe" }, new object[] { settings->Number, Text(settings->BtMacAddress), Text(settings->BtName) });
                Assert.Equal(0, ca200.SetBluetoothSetting(5, "66:77:88:99:AA:BB"));
                Assert.Equal("66:77:88:99:AA:BB", Text(settings->BtMacAddress));

                // A null string gives 410 before any field is written: Number is still 5 from the
                // last Bluetooth call, not 6.
                Assert.Equal(410, ca200.SetConfiguration(6, null, 0, 0, 0));
                Assert.Equal(410, ca200.SetEthernetSetting(6, null));
                Assert.Equal(5, settings->Number);
            }
        }

        [Fact]
        public void CasReturns410WhileDetached()
        {
            // This wrapper is never attached with setImpl, so every call in the list, including
            // each overload, must return 410.
            CASDK2Cas cas = new CASDK2Cas();
            double[] data = { 1.0 };
            // Each entry is a lambda so that Assert.All calls them one by one and reports any
            // failing entry. The data array only fills the array parameters.
            List<Func<int>> calls = new List<Func<int>>
            {
                () => cas.SendMsr(), () => cas.ReceiveMsr(), () => cas.SetCaID(1, "ID"), () => cas.CalZero(true), () => cas.CalZero(),
                () => cas.put_SyncMode(1, 60.0), () => cas.put_SyncMode(60.0), () => cas.put_DisplayMode(1), () => cas.put_AveragingMode(1),
                () => cas.put_BrightnessUnit(1), () => cas.put_RemoteMode(1), () => cas.put_ChannelNO(1), () => cas.put_ChannelID("ID"),
                () => cas.SetChannelID("ID"), () => cas.Measure(1), () => cas.Measure(), () => cas.put_ExtlTrgrMeasDelay(1),
                () => cas.EnableExtlTrgrMeas(true, false), () => cas.SetJEITAFlickerParams(1, 30.0), () => cas.SetJEITAFlickerParams(30.0, 1),
                () => cas.SetJEITAFlickerParams(30.0), () => cas.OpenShutterForProbes(1), () => cas.CloseShutterForProbes(1), () => cas.SetBaudRate(9600),
                () => cas.SetCurrentFlickerSensitivityFactorProfile(1), () => cas.SetFlickerSensitivityFactorAttribs(1, 1.0, 2.0, 0.5, 3),
                () => cas.SetFlickerSensitivityFactorData(1, 0, data, data), () => cas.SetFlickerSensitivityFactorData(1, data),
                () => cas.LoadFlickerSensitivityFactorFromFile(1, "f.csv"), () => cas.SetLEDDspMode(1), () => cas.SetColorFlickerMeas(1),
                () => cas.InitSettings(), () => cas.put_NegativeValue(1), () => cas.SetMesSwitch(1), () => cas.SetWaveformParams(1, 2, 3.0, 4, 5),
                () => cas.SetWaveformParams(1, 2, 3), () => cas.SetWaveformConditionSwitch(1), () => cas.SetWaveformFilterType(1),
                () => cas.SetLPFCutoffFrequency(1), () => cas.DetectEmissionFrequency(), () => cas.DetectVSync(60.0), () => cas.put_IntegrationMode(1, 2),
                () => cas.put_IntegrationMode(1), () => cas.put_ExternalSignalVoltage(1), () => cas.SetCutoffFrequencyMode(1, 2),
                () => cas.SetVRRFlickerParams(1, 60.0, 2), () => cas.SetVRRFlickerTrendInterval(0.5),
            };
            Assert.All(calls, call => Assert.Equal(410, call()));
        }

        [Fact]
        public void CasPassesMeasurementAndSettingsValues()
        {
            // default zeroes the whole struct, so any field a call does not write keeps 0, false
            // or null. The struct sits on this method's stack, and its address is valid only until
            // the method returns.
            global::CASDK2Cas native = default(global::CASDK2Cas);
            CASDK2Cas cas = new CASDK2Cas();
            cas.setImpl(&native);

            Assert.Equal(0, cas.Measure(3));
            Assert.Equal(0, cas.put_SyncMode(1, 59.94));
            Assert.Equal(0, cas.put_ChannelNO(7));
            Assert.Equal(0, cas.put_ChannelID("CH7"));
            Assert.Equal(0, cas.EnableExtlTrgrMeas(true, false));
            Assert.Equal(0, cas.SetJEITAFlickerParams(30.0, 2));
            Assert.Equal(0, cas.SetWaveformParams(1, 2, 3.5, 4, 5));
            Assert.Equal(0, cas.SetFlickerSensitivityFactorAttribs(2, 1.0, 100.0, 0.5, 199));
            Assert.Equal(0, cas.SetVRRFlickerParams(1, 120.0, 8));
            // All values go into object arrays so that one assertion checks them together.
            // Unsigned fields such as FlickerAttribsCount are written as 199u, because a boxed int
            // would not equal a boxed uint.
            Assert.Equal(new object[] { 3, 1, 59.94, 7, "CH7", true, false, 30.0, 2 },
                new object[] { native.SamplingNumber, native.SyncMode, native.SyncFrequency, native.ChannelNO, Text(native.ChannelID), native.ExtlTrgrEnable, native.ExtlTrgrForceDisable, native.JEITAFrequency, native.JEITASampleCountIndex });
            Assert.Equal(new object[] { 1, 2, 3.5, 4, 5, 2, 1.0, 100.0, 0.5, 199u, 1, 120.0, 8 },
                new object[] { native.WaveformSamplingNumberMode, native.WaveformSampleCountIndex, native.WaveformFrequency, native.WaveformXYZSensor, native.WaveformSync,
                    native.FlickerProfile, native.FlickerStartFrequency, native.FlickerEndFrequency, native.FlickerFrequencyPitch, native.FlickerAttribsCount,
                    native.VRRCircuit, native.VRRFrequency, native.VRRSampleNumber });

            Assert.Equal(0, cas.SetCaID(2, "CA2"));
            Assert.Equal("CA2", Text(native.CaID));
            // The rejected null leaves Number at 2. This shows the number is not stored before the
            // string is checked.
            Assert.Equal(410, cas.SetCaID(3, null));
            Assert.Equal(2, native.Number);
        }

        [Fact]
        public void CasFlickerSensitivityFactorData()
        {
            global::CASDK2Cas native = default(global::CASDK2Cas);
            CASDK2Cas cas = new CASDK2Cas();
            cas.setImpl(&native);

            // Format 0 takes one array. data2 may be null, and FlickerData2 keeps the zeros from
            // default. The count is the length of data1, here 3.
            Assert.Equal(0, cas.SetFlickerSensitivityFactorData(1, 0, new[] { 0.5, 0.25, 0.125 }, null));
            Assert.Equal(new object[] { 1, 0, 3u }, new object[] { native.FlickerProfile, native.FlickerDataFormat, native.FlickerDataCount });
            Assert.Equal(new[] { 0.5, 0.25, 0.125 }, new[] { native.FlickerData1[0], native.FlickerData1[1], native.FlickerData1[2] });
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { native.FlickerData2[0], native.FlickerData2[1], native.FlickerData2[2] });

            // Format 1 fills both arrays, here two values each.
            Assert.Equal(0, cas.SetFlickerSensitivityFactorData(2, 1, new[] { 1.0, 2.0 }, new[] { 3.0, 4.0 }));
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, new[] { native.FlickerData1[0], native.FlickerData1[1], native.FlickerData2[0], native.FlickerData2[1] });

            // Format 1 without data2, or format 0 without data1, returns 410. FlickerProfile is
            // still 2, so neither call wrote anything.
            Assert.Equal(410, cas.SetFlickerSensitivityFactorData(3, 1, new[] { 1.0 }, null));
            Assert.Equal(410, cas.SetFlickerSensitivityFactorData(3, 0, null, new[] { 1.0 }));
            Assert.Equal(2, native.FlickerProfile);

            // The two-argument overload sets a profile and a single array: here profile 4, count 1
            // and first value 9.0.
            Assert.Equal(0, cas.SetFlickerSensitivityFactorData(4, new[] { 9.0 }));
            Assert.Equal(new object[] { 4, 1u, 9.0 }, new object[] { native.FlickerProfile, native.FlickerDataCount, native.FlickerData1[0] });

            // An array of 100001 values is rejected by both overloads, and FlickerProfile stays 4.
            double[] tooMany = new double[100001];
            Assert.Equal(410, cas.SetFlickerSensitivityFactorData(6, 0, tooMany, null));
            Assert.Equal(410, cas.SetFlickerSensitivityFactorData(6, tooMany));
            Assert.Equal(4, native.FlickerProfile);

            // The é and µ check that the file name is passed as UTF-8. The expected bytes come
            // from Encoding.UTF8, which writes é as two bytes.
            string fileName = "/tmp/données/facteur-µ.csv";
            Assert.Equal(0, cas.LoadFlickerSensitivityFactorFromFile(5, fileName));
            Assert.Equal(Encoding.UTF8.GetBytes(fileName), Bytes(native.FlickerFileName));
        }

        [Fact]
        public void MemoryPassesChannelCalls()
        {
            // Each call writes its arguments into struct fields. Fields from earlier calls stay in
            // place, so each assertion checks only the fields that its own call sets.
            global::CASDK2Memory native = default(global::CASDK2Memory);
            CASDK2Memory memory = new CASDK2Memory();
            memory.setImpl(&native);

            Assert.Equal(0, memory.SetChannelID(1, 5, "ID5"));
            Assert.Equal(new object[] { 1, 5, "ID5" }, new object[] { native.ProbeNo, native.CHNo, Text(native.ChannelID) });
            Assert.Equal(0, memory.SetChannelCmt(2, 6, "white"));
            Assert.Equal(new object[] { 2, 6, "white" }, new object[] { native.ProbeNo, native.CHNo, Text(native.Comment) });
            // The two-argument put_ChannelID stores its first argument as ProbeNo.
            Assert.Equal(0, memory.put_ChannelID(3, "ID3"));
            Assert.Equal(new object[] { 3, "ID3" }, new object[] { native.ProbeNo, Text(native.ChannelID) });
            Assert.Equal(0, memory.InitMemChannelData(8, 1));
            Assert.Equal(new[] { 8, 1 }, new[] { native.Number, native.ProbeNo });
            Assert.Equal(0, memory.CopyMemChannelDataND(4, 9));
            Assert.Equal(new[] { 4, 9 }, new[] { native.SrcNumber, native.DstNumber });
            Assert.Equal(0, memory.GetMemoryStatusOfAllCH(2, 99));
            Assert.Equal(new[] { 2, 99 }, new[] { native.ProbeNo, native.EndCHNo });
            Assert.Equal(0, memory.SetMultiChannel(10, 20));
            Assert.Equal(new[] { 10, 20 }, new[] { native.StartCH, native.EndCH });

            string path = "/tmp/mémoire/ch5.dat";
            // CopyToFile and CopyFromFile share FileName. CopyFromFile overwrites the path with
            // the one ending in x and sets Number to 6.
            Assert.Equal(0, memory.CopyToFile(5, path));
            Assert.Equal(Encoding.UTF8.GetBytes(path), Bytes(native.FileName));
            Assert.Equal(0, memory.CopyFromFile(6, path + "x"));
            Assert.Equal(Encoding.UTF8.GetBytes(path + "x"), Bytes(native.FileName));
            Assert.Equal(6, native.Number);
        }

        [Fact]
        public void MemoryNullArgumentsAndDetached()
        {
            global::CASDK2Memory native = default(global::CASDK2Memory);
            CASDK2Memory memory = new CASDK2Memory();
            // Before setImpl, both calls return 410.
            Assert.Equal(410, memory.put_ChannelID(1, "ID"));
            Assert.Equal(410, memory.CopyFromFile(1, "f"));
            memory.setImpl(&native);

            // Once attached, null strings give codes that differ by call: 419 for both
            // put_ChannelID overloads, 402 for CopyFromFile and 410 for the rest.
            Assert.Equal(419, memory.put_ChannelID(1, null));
            Assert.Equal(419, memory.put_ChannelID(null));
            Assert.Equal(410, memory.CopyToFile(1, null));
            Assert.Equal(402, memory.CopyFromFile(1, null));
            Assert.Equal(410, memory.SetChannelID(1, 2, null));
            Assert.Equal(410, memory.SetChannelCmt(1, 2, null));
            // No pointer field was set and ProbeNo is still 0, so each rejection happened before
            // any argument was stored.
            Assert.True(native.ChannelID == null && native.FileName == null && native.Comment == null);
            Assert.Equal(0, native.ProbeNo);
        }

        [Fact]
        public void ProbeProbesAndOutputProbesPassTheirCalls()
        {
            global::CASDK2Probe nativeProbe = default(global::CASDK2Probe);
            CASDK2Probe probe = new CASDK2Probe();
            // Each of the three wrappers returns 410 before setImpl and 0 after it.
            Assert.Equal(410, probe.SetMeasurementRange(1, 2, 3));
            probe.setImpl(&nativeProbe);
            Assert.Equal(0, probe.SetMeasurementRange(1, 2, 3));
            Assert.Equal(0, probe.put_SyncMode(4, 50.0));
            Assert.Equal(0, probe.SetSVMFindPeakMode(true));
            Assert.Equal(0, probe.put_ID("P7"));
            // The rejected null leaves the earlier P7 in nativeProbe.ID.
            Assert.Equal(410, probe.put_ID(null));
            Assert.Equal(new object[] { 1, 2, 3, 4, 50.0, true, "P7" },
                new object[] { nativeProbe.MeasurementType, nativeProbe.RangeMode, nativeProbe.RangeNum, nativeProbe.SyncMode, nativeProbe.SyncFrequency, nativeProbe.SVMFindPeak, Text(nativeProbe.ID) });

            global::CASDK2Probes nativeProbes = default(global::CASDK2Probes);
            CASDK2Probes probes = new CASDK2Probes();
            Assert.Equal(410, probes.SetProbeID(1, "P1"));
            probes.setImpl(&nativeProbes);
            Assert.Equal(0, probes.SetProbeID(2, "P2"));
            // The rejected null leaves Number at 2 and ProbeID at P2.
            Assert.Equal(410, probes.SetProbeID(3, null));
            Assert.Equal(new object[] { 2, "P2" }, new object[] { nativeProbes.Number, Text(nativeProbes.ProbeID) });

            global::CASDK2OutputProbes nativeOutputProbes = default(global::CASDK2OutputProbes);
            CASDK2OutputProbes outputProbes = new CASDK2OutputProbes();
            Assert.Equal(410, outputProbes.AddAll());
            outputProbes.setImpl(&nativeOutputProbes);
            // AddAll sets AllAdded, and RemoveAll clears it.
            Assert.Equal(0, outputProbes.AddAll());
            Assert.True(nativeOutputProbes.AllAdded);
            Assert.Equal(0, outputProbes.RemoveAll());
            Assert.False(nativeOutputProbes.AllAdded);
        }

        [Fact]
        public void CalculateFunctionsReachTheNativeModule()
        {
            // These static functions write into NativeModule's static fields, which keep their
            // values for the rest of the run. SamplingCount is unsigned, hence 512u.
            Assert.Equal(0, CASDK2CalculateFunctions.SetFilterType(2));
            Assert.Equal(0, CASDK2CalculateFunctions.SetSamplingCondition(1000.0, 512));
            Assert.Equal(0, CASDK2CalculateFunctions.SetCutoffFrequency(120.0));
            Assert.Equal(0, CASDK2CalculateFunctions.SetCircuit(1));
            Assert.Equal(new object[] { 2, 1000.0, 512u, 120.0, 1 },
                new object[] { NativeModule.FilterType, NativeModule.SamplingFrequency, NativeModule.SamplingCount, NativeModule.CutoffFrequency, NativeModule.Circuit });
        }

        [Fact]
        public void DestroyListOfDevicesClearsEntriesAndReference()
        {
            // reference is a second variable pointing to the same array. The call nulls it through
            // ref, while devices still reaches the array so the test can check that every entry
            // was cleared.
            CASDK2DeviceData[] devices = { new CASDK2DeviceData(), new CASDK2DeviceData() };
            CASDK2DeviceData[] reference = devices;
            Assert.Equal(0, CASDK2Discovery.DestroyListOfDevices(ref reference));
            Assert.Null(reference);
            Assert.All(devices, Assert.Null);
            // A null reference returns 410. An empty array returns 0 and is set to null as well.
            Assert.Equal(410, CASDK2Discovery.DestroyListOfDevices(ref reference));
            CASDK2DeviceData[] empty = new CASDK2DeviceData[0];
            Assert.Equal(0, CASDK2Discovery.DestroyListOfDevices(ref empty));
            Assert.Null(empty);
        }

        [Fact]
        public void MemoryStatusResetKeepsStrings()
        {
            // resetColorRefData sets colour values such as frClr_sx and fmClr_B_Lv_cdm2 to -1.0
            // and keeps lMemoryChannelNo. reset then sets the integer fields to -1 and keeps the
            // strings.
            CASDK2MemoryStatus status = new CASDK2MemoryStatus { lMemoryChannelNo = 3, lDisplayMode = 1, frClr_sx = 0.3, fmClr_B_Lv_cdm2 = 12.5, sIDName = "ID3", sYear = "2026" };
            status.resetColorRefData();
            Assert.Equal(new object[] { 3, -1.0, -1.0 }, new object[] { status.lMemoryChannelNo, status.frClr_sx, status.fmClr_B_Lv_cdm2 });
            status.reset();
            Assert.Equal(new object[] { -1, -1, "ID3", "2026" }, new object[] { status.lMemoryChannelNo, status.lDisplayMode, status.sIDName, status.sYear });
        }
    }
}
