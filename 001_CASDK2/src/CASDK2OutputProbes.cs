/*
 * Wraps a native output-probe object: AddAll and RemoveAll pass its pointer to Module1 and return
 * the native code unchanged. The pointer is null after construction and can only be set through
 * setImpl. While it is null, both calls return 410 without reaching native code. Dispose runs an
 * empty method and leaves the pointer as it is.
 */
using System;

namespace CASDK2
{
public class CASDK2OutputProbes : IDisposable
{
        /// <summary>
        /// Stays null until setImpl runs; this class never allocates or frees the object it points
        /// to.
        /// </summary>
        unsafe private global::CASDK2OutputProbes* m_pImpl;

        unsafe private bool checkInstance()
        {
            if (m_pImpl == null)
            {
                return true;
            }
            return false;
        }

        #region CASDK2OutputProbes(* m_pImpl) メソッド

        unsafe public CASDK2OutputProbes() 
        {
            // Leaves the wrapper inert, so AddAll and RemoveAll return 410 until setImpl is
            // called.
            m_pImpl = null;
        }

            private void dispose()
            {
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを取得
            /// </summary>
            /// <returns></returns>
            unsafe public global::CASDK2OutputProbes* getImpl()
            {
                return m_pImpl;
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを設定
            /// </summary>
            /// <param name="ptr"></param>
            unsafe public void setImpl(global::CASDK2OutputProbes* ptr)
            {
                // Replaces any earlier pointer without releasing it; passing null makes later
                // calls return 410 again.
                m_pImpl = ptr;
            }

            /// <summary>
            /// 登録されているプローブの測定プローブ登録
            /// </summary>
        unsafe public int AddAll()
        {
            // Reading the field once means the null test and the native call see the same pointer,
            // even if setImpl changes m_pImpl meanwhile.
            global::CASDK2OutputProbes* pImpl = m_pImpl;
            if (pImpl == null)
            {
                return 410;
            }
            // Passes only the native pointer, and the returned code is whatever the native side
            // reports.
            int lRetVal = Module1.CASDK2OutputProbes_AddAll(pImpl);
            GC.KeepAlive(this);
            return lRetVal;
        }

            /// <summary>
            /// 登録されているプローブの測定プローブ削除
            /// </summary>
        unsafe public int RemoveAll()
        {
            global::CASDK2OutputProbes* pImpl = m_pImpl;
            if (pImpl == null)
            {
                return 410;
            }
            int lRetVal = Module1.CASDK2OutputProbes_RemoveAll(pImpl);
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
            // Dispose(true) reaches only the empty dispose(), so m_pImpl is neither cleared nor
            // released.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

    }
}
