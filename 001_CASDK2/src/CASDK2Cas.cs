/*
 * Forwards measurement, calibration, flicker, waveform and mode settings to a native object whose
 * pointer comes in through setImpl rather than being created here. Each public request reads
 * m_pImpl and returns 410 when it is null. Otherwise it returns the native int result unchanged,
 * then calls GC.KeepAlive(this) so the wrapper stays reachable until the call returns. Text goes
 * as temporary ANSI copies, except the file name, which goes as UTF-8. Flicker factor arrays are
 * copied into fixed-size native buffers. Dispose reaches DestroyInstance, which has no body, so
 * the pointer set through setImpl is left untouched.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CASDK2
{
    public class CASDK2Cas : IDisposable
    {
        /// <summary>
        /// Null from construction until setImpl is called. Every forwarding method reads it, and
        /// this class never frees it.
        /// </summary>
        private unsafe global::CASDK2Cas* m_pImpl;

        /// <summary>
        /// Builds a zero-terminated UTF-8 copy in unmanaged memory, which the caller must release
        /// with Marshal.FreeHGlobal. The array is one byte longer than the encoded text and starts
        /// zeroed, so its last byte is the terminator: "a.csv" encodes to 5 bytes, the array has 6,
        /// and the sixth is 0. Bytes rather than characters are counted because one non-ASCII
        /// character can take two or more bytes. A null string makes GetByteCount throw
        /// ArgumentNullException.
        /// </summary>
        private nint NativeUtf8FromString(string managedString)
        {
            int num = Encoding.UTF8.GetByteCount(managedString) + 1;
            byte[] array = new byte[num];
            int num2 = Encoding.UTF8.GetBytes(managedString, 0, managedString.Length, array, 0);
            IntPtr intPtr = Marshal.AllocHGlobal(array.Length);
            Marshal.Copy(array, 0, intPtr, array.Length);
            GC.KeepAlive(this);
            return intPtr;
        }

        /// <summary>
        /// Returns true exactly when no native object is attached, by converting the pointer to
        /// IntPtr and comparing it with zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool checkInstance()
        {
            IntPtr intPtr;
            if (m_pImpl != null)
            {
                intPtr = (IntPtr)m_pImpl;
            }
            else
            {
                intPtr = IntPtr.Zero;
            }
            return intPtr == IntPtr.Zero;
        }

        /// <summary>
        /// Starts detached, so every forwarding method returns 410 until setImpl supplies a
        /// pointer.
        /// </summary>
        public unsafe CASDK2Cas()
        {
            m_pImpl = null;
        }

        private void DestroyInstance()
        {
        }

        /// <summary>
        /// Hands out the raw pointer without checks; it may be null.
        /// </summary>
        public unsafe global::CASDK2Cas* getImpl()
        {
            return m_pImpl;
        }

        /// <summary>
        /// Replaces the pointer without destroying the previous one; passing null detaches the
        /// wrapper again.
        /// </summary>
        public unsafe void setImpl(global::CASDK2Cas* ptr)
        {
            m_pImpl = ptr;
        }

        public unsafe int SendMsr()
        {
            global::CASDK2Cas* pImpl;
            // m_pImpl is read once into a local so the null check and the native call use the same
            // value. The early 410 return skips KeepAlive because no native call follows.
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSendMsr(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same guard as SendMsr; the native status code is returned as is.
        /// </summary>
        public unsafe int ReceiveMsr()
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasReceiveMsr(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetCaID(int lNumber, string strID)
        {
            // Both the pointer and strID must be non-null. If either is missing, 410 is returned
            // and no buffer is allocated. lNumber is passed on unchecked.
            if (m_pImpl != null && strID != null)
            {
                sbyte* ptr;
                IntPtr value = Marshal.StringToHGlobalAnsi(strID);
                ptr = (sbyte*)(void*)value;
                int result = NativeModule.CasSetCaID(m_pImpl, lNumber, ptr);
                Marshal.FreeHGlobal(new IntPtr(ptr));
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 410;
        }

        /// <summary>
        /// The flag goes straight to the native overload that takes it.
        /// </summary>
        public unsafe int CalZero([MarshalAs(UnmanagedType.U1)] bool bNoShutterControl)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasCalZero(pImpl, bNoShutterControl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Calls the native overload without the shutter flag; this layer supplies no default value
        /// for it.
        /// </summary>
        public unsafe int CalZero()
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasCalZero(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The two-argument form reaches the native overload taking an int and a double. Neither
        /// value is checked here.
        /// </summary>
        public unsafe int put_SyncMode(int newVal1, double newVal2)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutSyncMode(pImpl, newVal1, newVal2);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Single-double form; it calls a separate native overload rather than filling in the int.
        /// </summary>
        public unsafe int put_SyncMode(double newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutSyncMode(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Like the other single-value setters below, newVal is not range-checked here. Only the
        /// native layer decides what is valid, and it reports that in the returned code.
        /// </summary>
        public unsafe int put_DisplayMode(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutDisplayMode(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_AveragingMode(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutAveragingMode(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_BrightnessUnit(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutBrightnessUnit(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_RemoteMode(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutRemoteMode(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The channel number is forwarded unchanged; any limit on it is applied natively.
        /// </summary>
        public unsafe int put_ChannelNO(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutChannelNO(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The string is not null-checked. StringToHGlobalAnsi yields a zero pointer for null, and
        /// that zero is passed on.
        /// </summary>
        public unsafe int put_ChannelID(string newVal)
        {
            if (m_pImpl == null)
            {
                return 410;
            }
            sbyte* ptr;
            IntPtr value = Marshal.StringToHGlobalAnsi(newVal);
            ptr = (sbyte*)(void*)value;
            int result = NativeModule.CasPutChannelID(m_pImpl, ptr);
            Marshal.FreeHGlobal(new IntPtr(ptr));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Uses the same ANSI copy and release as put_ChannelID, but calls a different native entry
        /// point.
        /// </summary>
        public unsafe int SetChannelID(string strID)
        {
            if (m_pImpl == null)
            {
                return 410;
            }
            sbyte* ptr;
            IntPtr value = Marshal.StringToHGlobalAnsi(strID);
            ptr = (sbyte*)(void*)value;
            int result = NativeModule.CasSetChannelID(m_pImpl, ptr);
            Marshal.FreeHGlobal(new IntPtr(ptr));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// samplingNumber is passed unchanged; zero or negative values are not filtered here.
        /// </summary>
        public unsafe int Measure(int samplingNumber)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasMeasure(pImpl, samplingNumber);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Calls the native overload with no sampling count; this layer chooses no count.
        /// </summary>
        public unsafe int Measure()
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasMeasure(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_ExtlTrgrMeasDelay(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutExtlTrgrMeasDelay(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Both flags are forwarded together in one call, so enabling and forced disabling are
        /// decided natively.
        /// </summary>
        public unsafe int EnableExtlTrgrMeas([MarshalAs(UnmanagedType.U1)] bool bEnable, [MarshalAs(UnmanagedType.U1)] bool bForceDisable)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasEnableExtlTrgrMeas(pImpl, bEnable, bForceDisable);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With three overloads taking an int and a double in either order, the argument order
        /// picks the overload. (1, 60.0) selects this one and (60.0, 1) selects the next. Two int
        /// arguments such as (60, 1) match neither better and fail to compile as ambiguous, so pass
        /// an explicit double.
        /// </summary>
        public unsafe int SetJEITAFlickerParams(int lMeasurementMode, double fFrequency)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetJEITAFlickerParams(pImpl, lMeasurementMode, fFrequency);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Frequency first, then a sample-count index; it forwards to the native overload of the
        /// same shape.
        /// </summary>
        public unsafe int SetJEITAFlickerParams(double fFrequency, int lSampleCountIndex)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetJEITAFlickerParams(pImpl, fFrequency, lSampleCountIndex);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Frequency-only form, using its own native overload.
        /// </summary>
        public unsafe int SetJEITAFlickerParams(double fFrequency)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetJEITAFlickerParams(pImpl, fFrequency);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// lProbeNo is forwarded unchanged to open the shutter; the matching close call below takes
        /// the same number.
        /// </summary>
        public unsafe int OpenShutterForProbes(int lProbeNo)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasOpenShutterForProbes(pImpl, lProbeNo);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int CloseShutterForProbes(int lProbeNo)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasCloseShutterForProbes(pImpl, lProbeNo);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The rate value is not checked against any list here.
        /// </summary>
        public unsafe int SetBaudRate(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetBaudRate(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Selects which profile later flicker factor calls act on, as far as the native side
        /// applies it; the value is not checked here.
        /// </summary>
        public unsafe int SetCurrentFlickerSensitivityFactorProfile(int profile)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetCurrentFlickerSensitivityFactorProfile(pImpl, profile);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The frequency range, pitch and unsigned dataCount are forwarded without checks that
        /// start is below end or that the count fits the range.
        /// </summary>
        public unsafe int SetFlickerSensitivityFactorAttribs(int profile, double startFrequency, double endFrequency, double frequencyPitch, uint dataCount)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetFlickerSensitivityFactorAttribs(pImpl, profile, startFrequency, endFrequency, frequencyPitch, dataCount);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetFlickerSensitivityFactorData(int profile, int dataFormat, double[] data1, double[] data2)
        {
            if (m_pImpl == null)
            {
                return 410;
            }
            // The cap of 100000 entries keeps the copy loop inside the 800000-byte buffer; a null
            // data1 is also rejected with 410.
            if (data1 == null || data1.Length > 100000)
            {
                return 410;
            }
            // data2 may be null only when dataFormat is 0. In that case the second buffer is
            // filled entirely with zeros.
            if (data2 == null && dataFormat != 0)
            {
                return 410;
            }
            // Each buffer has a fixed size of 800000 bytes, which holds 100000 doubles, so data1
            // may have no more entries than that.
            double* ptr = (double*)NativeModule.Malloc(800000u);
            double* ptr2 = (double*)NativeModule.Malloc(800000u);
            int num = data1.Length;
            for (int i = 0; i < num; i++)
            {
                ptr[i] = data1[i];
            }
            // The second buffer gets as many entries as data1 has, from data2 as far as it goes
            // and zeros after that or when data2 is null.
            int num3 = (data2 != null) ? data2.Length : 0;
            for (int j = 0; j < num; j++)
            {
                if (j < num3)
                {
                    ptr2[j] = data2[j];
                }
                else
                {
                    ptr2[j] = 0.0;
                }
            }
            // Both buffers and the entry count of data1, cast to uint, go to native code in one
            // call. For data1 of length 3 and data2 of length 1, the second buffer holds data2[0],
            // 0, 0.
            int result = NativeModule.CasSetFlickerSensitivityFactorData(m_pImpl, profile, (uint)num, dataFormat, ptr, ptr2);
            // Both buffers are released with NativeModule.Free, matching the NativeModule.Malloc
            // that allocated them.
            NativeModule.Free((void*)ptr);
            NativeModule.Free((void*)ptr2);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetFlickerSensitivityFactorData(int profile, double[] data)
        {
            if (m_pImpl == null)
            {
                return 410;
            }
            // Same 100000-entry cap, so at most 800000 bytes are written into the single buffer.
            if (data.Length > 100000)
            {
                return 410;
            }
            double* ptr = (double*)NativeModule.Malloc(800000u);
            int num = data.Length;
            for (int i = 0; i < num; i++)
            {
                ptr[i] = data[i];
            }
            // Calls the native overload without a data format or second array; only the count and
            // one buffer are passed.
            int result = NativeModule.CasSetFlickerSensitivityFactorData(m_pImpl, profile, (uint)num, ptr);
            NativeModule.Free((void*)ptr);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int LoadFlickerSensitivityFactorFromFile(int profile, string strFileName)
        {
            if (m_pImpl == null)
            {
                return 410;
            }
            sbyte* ptr;
            // The file name goes as UTF-8, not ANSI, so paths with non-ASCII characters keep their
            // bytes. A null name throws inside NativeUtf8FromString.
            IntPtr intPtr = NativeUtf8FromString(strFileName);
            ptr = (sbyte*)(void*)intPtr;
            int result = NativeModule.CasLoadFlickerSensitivityFactorFromFile(m_pImpl, profile, ptr);
            // FreeHGlobal matches the AllocHGlobal inside NativeUtf8FromString.
            Marshal.FreeHGlobal(intPtr);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetLEDDspMode(int lMode)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetLEDDspMode(pImpl, lMode);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetColorFlickerMeas(int lNewVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetColorFlickerMeas(pImpl, lNewVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Takes no arguments; any reset it performs is done entirely natively, and only the status
        /// code comes back.
        /// </summary>
        public unsafe int InitSettings()
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasInitSettings(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_NegativeValue(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutNegativeValue(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetMesSwitch(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetMesSwitch(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Five-argument form: sampling mode, sample-count index, frequency, sensor choice and sync
        /// flag, all forwarded unchanged.
        /// </summary>
        public unsafe int SetWaveformParams(int lSamplingNumberMode, int lSampleCountIndex, double fFrequency, int lXYZSensor, int lSync)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetWaveformParams(pImpl, lSamplingNumberMode, lSampleCountIndex, fFrequency, lXYZSensor, lSync);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Three-argument form with a sampling interval instead of a frequency, using its own
        /// native overload.
        /// </summary>
        public unsafe int SetWaveformParams(int lSampleCountIndex, int lSamplingInterval, int lXYZSensor)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetWaveformParams(pImpl, lSampleCountIndex, lSamplingInterval, lXYZSensor);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetWaveformConditionSwitch(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetWaveformConditionSwitch(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetWaveformFilterType(int lFilter)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetWaveformFilterType(pImpl, lFilter);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The cutoff parameter is an int passed as is; no mapping to a frequency happens here.
        /// </summary>
        public unsafe int SetLPFCutoffFrequency(int lLowPassParam)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetLPFCutoffFrequency(pImpl, lLowPassParam);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns only the native status code; this wrapper exposes no detected value itself.
        /// </summary>
        public unsafe int DetectEmissionFrequency()
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasDetectEmissionFrequency(pImpl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// newVal is a double forwarded unchanged.
        /// </summary>
        public unsafe int DetectVSync(double newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasDetectVSync(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The two-int form and the one-int form below reach different native overloads; the
        /// one-int form does not fill in the second value.
        /// </summary>
        public unsafe int put_IntegrationMode(int newVal1, int newVal2)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutIntegrationMode(pImpl, newVal1, newVal2);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_IntegrationMode(int newVal1)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutIntegrationMode(pImpl, newVal1);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int put_ExternalSignalVoltage(int newVal)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasPutExternalSignalVoltage(pImpl, newVal);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Mode and cutoff value are forwarded together, so the native side sees them as one
        /// setting.
        /// </summary>
        public unsafe int SetCutoffFrequencyMode(int lMode, int lCutoffFrequency)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetCutoffFrequencyMode(pImpl, lMode, lCutoffFrequency);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Circuit, frequency and sample number go together in a single call.
        /// </summary>
        public unsafe int SetVRRFlickerParams(int lCircuit, double fFrequency, int lSampleNumber)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetVRRFlickerParams(pImpl, lCircuit, fFrequency, lSampleNumber);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The interval is passed as a double despite its parameter name.
        /// </summary>
        public unsafe int SetVRRFlickerTrendInterval(double lInterval)
        {
            global::CASDK2Cas* pImpl;
            global::CASDK2Cas* ptr = m_pImpl;
            if (ptr != null)
            {
                pImpl = ptr;
            }
            else
            {
                return 410;
            }
            int result = NativeModule.CasSetVRRFlickerTrendInterval(pImpl, lInterval);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path calls DestroyInstance, and that method has no body, so m_pImpl
        /// keeps its value either way.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyInstance();
            }
        }

        public void Dispose()
        {
            // Disposing neither clears nor frees the pointer, so forwarding methods still reach
            // native code afterwards if one was set.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
