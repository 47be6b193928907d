/*
 * Wraps a native memory-channel object in a managed class whose public methods each pass their
 * arguments to a matching Module1 function and return its integer code unchanged. The native
 * pointer is null after construction and can only be attached through setImpl. Until it is
 * attached, every operation returns 410 without calling native code. Some methods take strings;
 * each string is copied into unmanaged memory for one native call and freed right after it. IDs
 * and comments are sent as ANSI, while file paths are sent as UTF-8 through NativeUtf8FromString.
 * Dispose does not release or clear the native pointer.
 */
using System;
using System.Text;

namespace CASDK2
{
    /// <summary>
    /// Its only state is the native pointer, so two wrappers given the same pointer through setImpl
    /// act on the same native object.
    /// </summary>
    public class CASDK2Memory : IDisposable
    {
        /// <summary>
        /// Stays null until setImpl runs; every public operation tests it before doing anything,
        /// and nothing in this class allocates or frees what it points to.
        /// </summary>
        unsafe private global::CASDK2Memory* m_pImpl;

        /// <summary>
        /// Returns an HGlobal block holding the UTF-8 bytes of managedString followed by one zero
        /// byte. The caller owns the block and must release it with Marshal.FreeHGlobal, as
        /// CopyToFile and CopyFromFile do right after their native call. A null argument is not
        /// handled here, which is why both callers test for null before calling.
        /// </summary>
        unsafe private IntPtr NativeUtf8FromString(string managedString)
        {
            // This is a byte count, not a character count: "Größe" has 5 characters but encodes to
            // 7 bytes, because ö and ß take two bytes each.
            int len = System.Text.Encoding.UTF8.GetByteCount(managedString);

            // The extra slot is the terminator native code needs to find the end of the string;
            // for "Größe" the buffer is 8 bytes, and an empty string gives a single zero byte.
            byte[] buffer = new byte[len + 1];

            // Encodes all characters into the front of the buffer, so the new array's last byte
            // keeps its default value of zero.
            System.Text.Encoding.UTF8.GetBytes(
                managedString, 0, managedString.Length,
              buffer, 0);

            // Allocates unmanaged memory, which the garbage collector neither moves nor frees, so
            // the pointer stays valid until FreeHGlobal is called.
            IntPtr nativeUtf8 = System.Runtime.InteropServices.Marshal.AllocHGlobal(buffer.Length);

            // Copies buffer.Length bytes rather than len, so the terminating zero travels with the
            // text.
            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, nativeUtf8, buffer.Length);
            GC.KeepAlive(this);

            return nativeUtf8;
        }

        /// <summary>
        /// Returns true when no native instance is attached, which is the reverse of a validity
        /// test.
        /// </summary>
        unsafe private bool checkInstance()
        {
            if (m_pImpl == null)
            {
                return true;
            }
            return false;
        }

        #region _CASDK2Memory(* m_pImpl)メソッド

        /// <summary>
        /// A freshly built wrapper is inert: every operation returns 410 until setImpl supplies a
        /// pointer.
        /// </summary>
        unsafe public CASDK2Memory() 
        {
            m_pImpl = null;
        }

            /// <summary>
            /// Its body is empty, so Dispose(true) leaves m_pImpl and the native object exactly as
            /// they were.
            /// </summary>
            private void dispose()
            {
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを取得
            /// </summary>
            /// <returns></returns>
            unsafe public global::CASDK2Memory* getImpl()
            {
                return m_pImpl;
            }

            /// <summary>
            /// 内部実装インスタンスのアドレスを設定
            /// </summary>
            /// <param name="ptr"></param>
            unsafe public void setImpl(global::CASDK2Memory* ptr)
            {
                // Overwrites the pointer without releasing the old one; passing null puts the
                // wrapper back into the state where every call returns 410.
                m_pImpl = ptr;
            }

            /// <summary>
            /// チャンネル番号を変更する（プローブ番号指定）
            /// </summary>
            /// <param name="lProbeNo">プローブ番号</param>
            /// <param name="newVal">現在設定されているメモリチャンネルの番号</param>
            unsafe public int put_ChannelNO(int lProbeNo, int newVal)
            {
                // Reading the field once into a local means the null test and the native call use
                // the same pointer, even if setImpl changes m_pImpl in between.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // Returns the native code as is; neither lProbeNo nor newVal is range-checked
                // here, so out-of-range numbers are left for native code to judge.
                int lRetVal = Module1.CASDK2Memory_put_ChannelNO(pImpl, lProbeNo, newVal);
                // Keeps this wrapper reachable until the native call has returned, so it cannot be
                // collected while its pointer is still in use.
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// チャンネル番号を変更する（単一プローブシステム時）
            /// </summary>
            /// <param name="newVal">現在設定されているメモリチャンネルの番号</param>
            unsafe public int put_ChannelNO(int newVal)
            {
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_put_ChannelNO(pImpl, newVal);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 現在設定されているメモリチャンネルのIDを変更する（プローブ番号指定）
            /// </summary>
            /// <param name="lProbeNo">プローブ番号</param>
            /// <param name="newVal">変更したいID</param>
            unsafe public int put_ChannelID(int lProbeNo, string newVal)
            {
                // The checks run in a fixed order: a missing instance yields 410 before newVal is
                // examined, so a call with both missing reports 410.
                if (m_pImpl == null)
                {
                    return 410;
                }

                if (newVal == null)
                {
                    GC.KeepAlive(this);
                    // Here a null newVal gets its own code, 419, while SetChannelID returns 410
                    // for the same case.
                    return 419;
                }

                // Converts newVal to a zero-terminated string in the system's default ANSI code
                // page. Characters outside that code page are not passed through unchanged, unlike
                // the UTF-8 path used for file names.
                IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(newVal);
                sbyte* pnewVal = (sbyte*)p1.ToPointer();

                int lRetVal = Module1.CASDK2Memory_put_ChannelID(m_pImpl, lProbeNo, pnewVal);
                // The converted string exists only for the length of the native call; it is freed
                // here once that call returns.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 現在設定されているメモリチャンネルのIDを変更する（単一プローブ時）
            /// </summary>
            /// <param name="newVal">変更したいID</param>
            unsafe public int put_ChannelID(string newVal)
            {
                if (m_pImpl == null)
                {
                    return 410;
                }
                if (newVal == null)
                {
                    GC.KeepAlive(this);
                    return 419;
                }

                IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(newVal);
                sbyte* pnewVal = (sbyte*)p1.ToPointer();

                // Uses the same conversion and memory lifetime as the probe-number overload; the
                // native entry point it calls takes no probe number.
                int lRetVal = Module1.CASDK2Memory_put_ChannelID(m_pImpl, pnewVal);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対して、IDを設定（プローブ番号指定）
            /// </summary>
            /// <param name="lProbeNo">プローブ番号</param>
            /// <param name="lCHNo">メモリCH.No</param>
            /// <param name="strID">設定するチャンネルID</param>
            unsafe public int SetChannelID(int lProbeNo, int lCHNo, string strID)
            {
                // A missing instance and a null strID share one branch, so both return 410 rather
                // than the 419 that put_ChannelID uses for a null string.
                if (m_pImpl != null && strID != null)
                {
                    IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strID);
                    sbyte* pstrID = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Memory_SetChannelID(m_pImpl, lProbeNo, lCHNo, pstrID);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }
                // Reached when either condition fails; no unmanaged memory was allocated on this
                // path, so there is nothing to free.
                GC.KeepAlive(this);
                return 410;
            }

            /// <summary>
            /// 現在設定されているメモリチャンネルに対して、IDを設定（単一プローブ時）
            /// </summary>
            /// <param name="strID">設定するチャンネルID</param>
            unsafe public int SetChannelID(string strID)
            {
                if (m_pImpl != null && strID != null)
                {
                    IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strID);
                    sbyte* pstrID = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Memory_SetChannelID(m_pImpl, pstrID);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }
                GC.KeepAlive(this);
                return 410;
            }

            /// <summary>
            /// メモリチャンネルの保存
            /// </summary>
            /// <param name="lNumber">メモリ保存のCH.No</param>
            /// <param name="strFileName">保存先パス</param>
            unsafe public int CopyToFile(int lNumber, string strFileName)
            {
                // The path goes through NativeUtf8FromString instead of ANSI conversion, so
                // characters outside the ANSI code page reach native code intact.
                if (m_pImpl != null && strFileName != null)
                {
                    IntPtr p1 = NativeUtf8FromString(strFileName);
                    sbyte* pstrFileName = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Memory_CopyToFile(m_pImpl, lNumber, pstrFileName);
                    // The block is freed whatever code lRetVal holds. There is no try/finally, so
                    // only an exception thrown out of the native call would skip this line.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);

                    GC.KeepAlive(this);
                    return lRetVal;
                }

                GC.KeepAlive(this);

                // A null strFileName ends here with 410, whereas CopyFromFile returns 402 for a
                // null path.
                return 410;
            }

            /// <summary>
            /// メモリチャンネルの読み込み
            /// </summary>
            /// <param name="lNumber">読み込みたいメモリチャンネル</param>
            /// <param name="strFileName">読み出し元パス</param>
            /// <returns></returns>
            unsafe public int CopyFromFile(int lNumber, string strFileName)
            {
                // Like put_ChannelID, this checks the instance first, so with both the instance
                // and the path missing the result is 410, not 402.
                if (m_pImpl == null)
                {
                    return 410;
                }

                if (strFileName == null)
                {
                    GC.KeepAlive(this);
                    return 402;
                }

                // The UTF-8 block comes from the helper above and is owned here until the
                // FreeHGlobal two lines down.
                IntPtr p1 = this.NativeUtf8FromString(strFileName);
                sbyte* pstrFileName = (sbyte*)p1.ToPointer();
                int lRetVal = Module1.CASDK2Memory_CopyFromFile(m_pImpl, lNumber, pstrFileName);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対して、コメントを設定
            /// </summary>
            /// <param name="lProbeNo">プローブ番号</param>
            /// <param name="lCHNo">メモリCH.No</param>
            /// <param name="newVal">設定するコメント</param>
            unsafe public int SetChannelCmt(int lProbeNo, int lCHNo, string newVal)
            {
                // The comment text is converted to ANSI, like channel IDs; a null newVal returns
                // 410, the same code as a missing instance.
                if (m_pImpl != null && newVal != null)
                {
                    IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(newVal);
                    sbyte* pnewVal = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Memory_SetChannelCmt(m_pImpl, lProbeNo, lCHNo, pnewVal);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }
                GC.KeepAlive(this);
                return 410;
            }

            /// <summary>
            /// 任意のメモリチャンネルを初期化処理（プローブ番号指定）
            /// </summary> 
            /// <param name="lNumber">任意のメモリチャンネル</param>
            /// <param name="lProbe">プローブ番号</param>
            unsafe public int InitMemChannelData(int lNumber, int lProbe)
            {
                // The arguments are in channel-then-probe order, the reverse of SetChannelCmt's
                // probe-then-channel order. Because both are int, swapping them still compiles.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_InitMemChannelData(pImpl, lNumber, lProbe);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対し、色物用プローブで測定した表色系参照値を初期化する
            /// </summary> 
            /// <param name="lNumber">任意のメモリチャンネル</param>
            /// <param name="lProbe">プローブ番号</param>
            unsafe public int InitColorRefData(int lNumber, int lProbe)
            {
                // Uses the same channel-then-probe order as InitMemChannelData and forwards both
                // numbers without range checks.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_InitColorRefData(pImpl, lNumber, lProbe);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 全チャンネルのメモリメディア状態取得（プローブ番号指定）
            /// </summary> 
            /// <param name="lProbeNo">プローブ番号</param>
            /// <param name="lEndCHNo">取得するチャンネルの最大値（メモリ数）</param>
            unsafe public int GetMemoryStatusOfAllCH(int lProbeNo, int lEndCHNo)
            {
                // lEndCHNo is forwarded as given, so zero or a negative value reaches native code
                // unchanged.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_GetMemoryStatusOfAllCH(pImpl, lProbeNo, lEndCHNo);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 全チャンネルのメモリメディア状態取得（単一プローブシステム時）
            /// </summary> 
            /// <param name="lProbeNo">取得するチャンネルの最大値（メモリ数）</param>
            unsafe public int GetMemoryStatusOfAllCH(int lProbeNo)
            {
                // Forwards its single argument to the one-integer native overload without
                // interpreting it.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_GetMemoryStatusOfAllCH(pImpl, lProbeNo);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルを初期化処理（単一プローブシステム時）
            /// </summary> 
            /// <param name="lNumber">任意のメモリチャンネル</param>
            unsafe public int InitMemChannelDataND(int lNumber)
            {
                // Takes only a channel number and no probe number, and calls a separate native
                // entry point from InitMemChannelData.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_InitMemChannelDataND(pImpl, lNumber);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// あるメモリチャンネルの内容を別のメモリチャンネルにコピー
            /// </summary> 
            /// <param name="lSrcNumber">コピー元となるメモリチャンネル番号</param>
            /// <param name="lDstNumber">コピー先となるメモリチャンネル番号</param>
            unsafe public int CopyMemChannelDataND(int lSrcNumber, int lDstNumber)
        {
            // Source and destination are passed in that order. Nothing here rejects lSrcNumber
            // equal to lDstNumber or checks either number's range.
            global::CASDK2Memory* pImpl = m_pImpl;
            if (pImpl == null)
            {
                return 410;
            }
            int lRetVal = Module1.CASDK2Memory_CopyMemChannelDataND(pImpl, lSrcNumber, lDstNumber);
            GC.KeepAlive(this);
            return lRetVal;
        }

            /// <summary>
            /// 任意のメモリチャンネルの値を別のメモリチャンネルにコピー
            /// </summary>
            /// <param name="lStartCH">コピー元となるメモリチャンネル番号</param>
            /// <param name="lEndCH">コピー先となるメモリチャンネル</param>
            unsafe public int SetMultiChannel(int lStartCH, int lEndCH)
            {
                // Both channel numbers go to native code as given, and no ordering between
                // lStartCH and lEndCH is enforced here.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_SetMultiChannel(pImpl, lStartCH, lEndCH);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対して、コメントを設定
            /// </summary>
            /// <param name="strComment">設定したいコメント</param>
            unsafe public int SetMultiChannel(string strComment)
            {
                // This overload and the two-int one are chosen by argument type, so
                // SetMultiChannel(null) binds here and returns 410. A non-null comment is sent as
                // ANSI text.
                if (m_pImpl != null && strComment != null)
                {
                    IntPtr p1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strComment);
                    sbyte* pstrComment = (sbyte*)p1.ToPointer();
                    int lRetVal = Module1.CASDK2Memory_SetMultiChannel(m_pImpl, pstrComment);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(p1);
                    GC.KeepAlive(this);
                    return lRetVal;
                }
                GC.KeepAlive(this);

                return 410;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対して、キャリブレーション色を設定処理
            /// </summary>
            /// <param name="lClr">キャリブレーション色</param>
            /// <param name="lTargetSensor">色物・発光物</param>
            unsafe public int SetMultiCalibColor(int lClr, int lTargetSensor)
            {
                // lClr and lTargetSensor are forwarded without validation; any int values reach
                // native code.
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                int lRetVal = Module1.CASDK2Memory_SetMultiCalibColor(pImpl, lClr, lTargetSensor);
                GC.KeepAlive(this);
                return lRetVal;
            }

            /// <summary>
            /// 任意のメモリチャンネルに対して、補間があるかを設定処理
            /// </summary>
            /// <param name="lInterpolation">補間の有無</param>
            unsafe public int SetChannelInterpolation(int lInterpolation)
            {
                global::CASDK2Memory* pImpl = m_pImpl;
                if (pImpl == null)
                {
                    return 410;
                }
                // The (int) cast leaves the value unchanged, since lInterpolation is already an
                // int.
                int lRetVal = Module1.CASDK2Memory_SetChannelInterpolation(pImpl, (int)lInterpolation);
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
            // Only the disposing branch does anything, and the method it calls is empty. Within
            // this class Dispose(bool) is called only with true.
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
            // Suppresses finalization although no finalizer is declared in this class, so a
            // finalizer added by a derived class would not run after Dispose.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion
    }
}
