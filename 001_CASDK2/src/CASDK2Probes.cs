/*
 * Wraps a native probe-list object whose only operation, SetProbeID, converts the ID to ANSI text,
 * calls Module1 and returns its code. The pointer is attached only through setImpl. A missing
 * pointer or a null ID returns 410 without calling native code. Dispose leaves the pointer
 * untouched.
 */
using System;

namespace CASDK2
{
public class CASDK2Probes : IDisposable
{
        /// <summary>
        /// Null until setImpl runs; this class never allocates or frees what it points to.
        /// </summary>
        unsafe private global::CASDK2Probes* m_pImpl;

        unsafe private bool checkInstance()
        {
            if (m_pImpl == null)
            {
                return true;
            }
            return false;
        }

        #region CASDK2Probes(* m_pImpl) メソッド

        unsafe public CASDK2Probes() 
        {
            // A new wrapper makes SetProbeID return 410 until setImpl is called.
            m_pImpl = null;
        }

            private void dispose()
            {
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを取得
            /// </summary>
            /// <returns></returns>
            unsafe public global::CASDK2Probes* getImpl()
            {
                return m_pImpl;
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを設定
            /// </summary>
            /// <param name="ptr"></param>
            unsafe public void setImpl(global::CASDK2Probes* ptr)
            {
                // Overwrites any earlier pointer without releasing it.
                m_pImpl = ptr;
            }


            /// <summary>
            /// 登録されているプローブに対して、IDを設定
            /// </summary>
            /// <param name="lNumber">プローブ登録No</param>
            /// <param name="strID">設定するID</param>
            unsafe public int SetProbeID(int lNumber, string strID)
            {
                // A missing instance and a null strID share this test, so either one returns 410.
                if (m_pImpl != null && strID != null)
                {
                    // Converts the ID to a zero-terminated string in the system's default ANSI
                    // code page for the native call.
                    IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strID);
                    sbyte* pstrID = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Probes_SetProbeID(m_pImpl, lNumber, pstrID);
                    // Frees the converted ID whatever the native code returned; the buffer is
                    // valid only during the call.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }
                GC.KeepAlive(this);
                return 410;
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
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

    }
}
