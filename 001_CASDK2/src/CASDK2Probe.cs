/*
 * Wraps a native probe object, and each public setter or query passes its arguments to a matching
 * Module1 function and returns that integer code unchanged. The native pointer is null after
 * construction and is attached only through setImpl. While it is null, every operation returns 410
 * and native code is never called. Only put_ID takes a string; it converts the ID to ANSI text
 * that lives just for the one native call. Several methods are overloads that C# picks by argument
 * count and type, which matters for the flicker setters.
 */
using System;
using System.Runtime.InteropServices;

namespace CASDK2
{
    public class CASDK2Probe : IDisposable
    {
        /// <summary>
        /// Null until setImpl runs; this class never allocates or frees the object it points to.
        /// </summary>
        unsafe private global::CASDK2Probe* m_pImpl;

        unsafe private bool checkInstance()
        {
            if (m_pImpl == null)
            {
                return true;
            }
            return false;
        }

        #region _CASDK2Probe(* m_pImpl)メソッド

        /// <summary>
        /// A new wrapper returns 410 from every operation until setImpl supplies a pointer.
        /// </summary>
        unsafe public CASDK2Probe() 
        {
            m_pImpl = null;
        }

            /// <summary>
            /// Its body is empty, so disposing leaves m_pImpl and the native object untouched.
            /// </summary>
            private void dispose()
            {
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを取得
            /// </summary>
            /// <returns></returns>
            unsafe public global::CASDK2Probe* getImpl()
            {
                return m_pImpl;
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを設定
            /// </summary>
            /// <param name="ptr"></param>
            unsafe public void setImpl(global::CASDK2Probe* ptr)
            {
                // Replaces any earlier pointer without releasing it; null puts the wrapper back
                // into its inert state.
                m_pImpl = ptr;
            }

            /// <summary>
            /// プローブIDを変更
            /// </summary>
            /// <param name="newVal">変更したいID</param>
            unsafe public int put_ID(string newVal)
            {
                // A missing instance and a null newVal share this test, so either one results in
                // 410.
                if (m_pImpl != null && newVal != null)
                {
                    // Converts the ID to a zero-terminated string in the system's default ANSI
                    // code page, so characters outside that code page are not sent unchanged.
                    IntPtr p1 = Marshal.StringToHGlobalAnsi(newVal);
                    sbyte* pnewVal = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Probe_put_ID(m_pImpl, pnewVal);
                    // Frees the ID buffer whatever the native code returned; it is valid only
                    // during the native call.
                    Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }

                GC.KeepAlive(this);
                return 410;
            }

            /// <summary>
            /// IDを指定して測定レンジを選択
            /// </summary>
            /// <param name="lMeasurementType">測定モード</param>
            /// <param name="lRangeMode">調光モード</param>
            /// <param name="lRangeNum">レンジ</param>
            unsafe public int SetMeasurementRange(int lMeasurementType, int lRangeMode, int lRangeNum)
            {
                // Reading the field once means the null test and the call use the same pointer,
                // even if setImpl changes m_pImpl in between.
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // All three integers are forwarded in the order given, with no range checks here.
                int lRetVal = Module1.CASDK2Probe_SetMeasurementRange(pImpl, lMeasurementType, lRangeMode, lRangeNum);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 単位系を設定
            /// </summary>
            /// <param name="newVal">単位系モード</param>
            unsafe public int put_DisplayMode(int newVal)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Probe_put_DisplayMode(pImpl, newVal);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 測定周波数設定
            /// </summary>
            /// <param name="newVal1">周波数モード</param>
            /// <param name="newVal2">外部測定周波数(Hz)</param>
            unsafe public int put_SyncMode(int newVal1, double newVal2)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // newVal2 goes to native code unchecked, so zero or a negative frequency is left
                // for native code to accept or reject.
                int lRetVal = Module1.CASDK2Probe_put_SyncMode(pImpl, newVal1, newVal2);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 平均化モード設定
            /// </summary>
            /// <param name="newVal">平均化モード</param>
            unsafe public int put_AveragingMode(int newVal)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Probe_put_AveragingMode(pImpl, newVal);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 測定条件情報を初期化
            /// </summary>
            unsafe public int InitSettings()
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Probe_InitSettings(pImpl);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// JEITA EW-7465 フリッカーパーセント、フリッカー周波数測定時のパラメーター設定
            /// </summary> 
            /// <param name="lMeasurementMode">測定モード</param>
            /// <param name="fFrequency">フリッカー周波数</param>
            unsafe public int SetJEITAFlickerParams(int lMeasurementMode, double fFrequency)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // The two-argument overloads differ only in parameter order.
                // SetJEITAFlickerParams(1, 60.0) can only bind here, and
                // SetJEITAFlickerParams(60.0, 2) can only bind to the next one. With two int
                // literals, such as (5, 60), both overloads fit equally well and the call does not
                // compile.
                int lRetVal = Module1.CASDK2Probe_SetJEITAFlickerParams(pImpl, lMeasurementMode, fFrequency);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// JEITA EW-7465 フリッカー%、フリッカー周波数測定時のパラメーター設定
            /// </summary>
            /// <param name="fFrequency">フリッカー周波数</param>
            /// <param name="lSampleCountIndex">サンプリング時間設定</param>
            unsafe public int SetJEITAFlickerParams(double fFrequency, int lSampleCountIndex)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // Forwards the frequency first and the sample-count index second, matching the
                // native overload that takes them in this order.
                int lRetVal = Module1.CASDK2Probe_SetJEITAFlickerParams(pImpl, fFrequency, lSampleCountIndex);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// JEITA EW-7465 フリッカー%、周波数測定時のパラメーター設定
            /// </summary>
            /// <param name="fFrequency">フリッカー周波数</param>
            unsafe public int SetJEITAFlickerParams(double fFrequency)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // An int argument such as SetJEITAFlickerParams(60) converts implicitly to double
                // and binds to this one-argument overload.
                int lRetVal = Module1.CASDK2Probe_SetJEITAFlickerParams(pImpl, fFrequency);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 波形測定機能搭載の有無を確認する
            /// </summary>
            unsafe public int IsWaveformSupported()
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // The answer comes back as an int, and 410 for a missing instance uses the same
                // return channel, so callers tell them apart by value.
                int lRetVal = Module1.CASDK2Probe_IsWaveformSupported(pImpl);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 波形測定機能拡張サンプリングモード搭載の有無を確認する
            /// </summary>
            unsafe public int IsExpandedSamplingNumberSupported()
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // Like IsWaveformSupported, this returns 410 through the same int when no native
                // instance is attached.
                int lRetVal = Module1.CASDK2Probe_IsExpandedSamplingNumberSupported(pImpl);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 波形測定に必要なパラメーターを設定する(モードレスサンプリング非対応プローブ)
            /// </summary>
            /// <param name="lSamplingNumberMode">拡張サンプリングモードの周波数モード</param>
            /// <param name="lSampleCountIndex">サンプリング時間設定</param>
            /// <param name="fFrequency">サンプリング周波数</param>
            /// <param name="lXYZSensor">XYZセンサー設定</param>
            /// <param name="lSync">各チャンネルの同期設定</param>
            unsafe public int SetWaveformParams(int lSamplingNumberMode, int lSampleCountIndex, double fFrequency, int lXYZSensor, int lSync)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // The five-argument and three-argument overloads are told apart by argument count
                // alone, and each calls its own native overload.
                int lRetVal = Module1.CASDK2Probe_SetWaveformParams(pImpl, lSamplingNumberMode, lSampleCountIndex, fFrequency, lXYZSensor, lSync);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 波形測定に必要なパラメーターを設定する(モードレスサンプリング対応プローブ)
            /// </summary>
            /// <param name="lSampleCountIndex">サンプリング時間設定</param>
            /// <param name="lSamplingInterval">サンプリング間隔</param>
            /// <param name="lXYZSensor">XYZセンサー設定</param>
            unsafe public int SetWaveformParams(int lSampleCountIndex, int lSamplingInterval, int lXYZSensor)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // lSamplingInterval and the other values are forwarded without validation.
                int lRetVal = Module1.CASDK2Probe_SetWaveformParams(pImpl, lSampleCountIndex, lSamplingInterval, lXYZSensor);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 波形測定機能の使用／未使用の切り替えを行う
            /// </summary>
            /// <param name="newVal">波形測定機能の使用／未使用</param>
            unsafe public int SetWaveformConditionSwitch(int newVal)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // newVal goes to native code as given; this wrapper does not restrict it to
                // particular values.
                int lRetVal = Module1.CASDK2Probe_SetWaveformConditionSwitch(pImpl, newVal);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// サンプリング速度切り替え時のSVM FindPeakを有効／無効にする
            /// </summary>
            /// <param name="bEnable">サンプリング速度切り替え時のSVM FindPeakを有効／無効にする</param>
            unsafe public int SetSVMFindPeakMode([MarshalAs(UnmanagedType.U1)] Boolean bEnable)
            {
                global::CASDK2Probe* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // bEnable is forwarded as is; the U1 attribute marks it as a one-byte boolean for
                // callers that reach this method through interop marshaling.
                int lRetVal = Module1.CASDK2Probe_SetSVMFindPeakMode(pImpl, bEnable);
                GC.KeepAlive(this);
                return lRetVal;
            }

        #endregion

        #region デストラクタ・Dispose

        /// <summary>
        /// Release resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //release managed resources.
                dispose();
            }
        }

        /// <summary>
        /// implementation of IDisposable.Dispose()
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) reaches only the empty dispose(), so the native pointer is neither
            // cleared nor released.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

    }
}
