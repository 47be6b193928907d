/*
 * Wraps one natively allocated object held in m_pImpl and forwards connection and configuration
 * requests to it through NativeModule, returning the native int result. The constructor allocates
 * and constructs that object. deleteInstance, or Dispose(true) through DestroyInstance, destructs
 * it, frees it and clears m_pImpl. Each request method first calls
 * GlobalFunctions.CASDK2_CheckVersions and returns 240 without touching native code if that fails.
 * Strings are copied to temporary ANSI buffers that are freed right after the native call, and
 * GC.KeepAlive(this) keeps the wrapper reachable until the native code has returned.
 */
using System;
using System.Runtime.InteropServices;

namespace CASDK2
{
    public class CASDK2Ca200 : IDisposable
    {
        /// <summary>
        /// Null if allocation returned null, and null again after teardown. Both teardown paths
        /// test it first, so a second teardown does nothing.
        /// </summary>
        private unsafe global::CASDK2Ca200* m_pImpl;

        /// <summary>
        /// Destructs first, then frees with size 8, the size the constructor allocated with, then
        /// clears the field. It does the same work as DestroyInstance, but without the trailing
        /// KeepAlive.
        /// </summary>
        public unsafe void deleteInstance()
        {
            global::CASDK2Ca200* ptr = m_pImpl;
            if (ptr != null)
            {
                global::CASDK2Ca200* ptr2 = ptr;
                NativeModule.Ca200Destruct(ptr2);
                NativeModule.delete((void*)ptr2, 8u);
                m_pImpl = null;
            }
        }

        public unsafe CASDK2Ca200()
        {
            global::CASDK2Ca200* ptr = (global::CASDK2Ca200*)NativeModule.@new(8u);
            bool constructed = false;
            global::CASDK2Ca200* pVar;
            try
            {
                if (ptr != null)
                {
                    global::CASDK2Ca200* ptr2 = NativeModule.Ca200Construct(ptr);
                    pVar = ptr2;
                }
                else
                {
                    global::CASDK2Ca200* ptr2 = null;
                    pVar = ptr2;
                }
                // Set on both branches, including the null-allocation one, so the finally block
                // frees memory only when an exception left the try block early.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    NativeModule.delete((void*)ptr, 8u);
                }
            }
            // Assigned only after the try block completes, so a throwing constructor never leaves
            // a pointer in the field.
            m_pImpl = pVar;
            GC.KeepAlive(this);
        }

        private unsafe void DestroyInstance()
        {
            global::CASDK2Ca200* ptr = m_pImpl;
            if (ptr != null)
            {
                global::CASDK2Ca200* ptr2 = ptr;
                NativeModule.Ca200Destruct(ptr2);
                NativeModule.delete((void*)ptr2, 8u);
                m_pImpl = null;
            }
            GC.KeepAlive(this);
        }

        public unsafe int AutoConnect()
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            // The native result is returned unchanged; this layer adds no retry and no
            // interpretation of the code.
            int result = NativeModule.Ca200AutoConnect(m_pImpl);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int AutoDisconnect()
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            int result = NativeModule.Ca200AutoDisconnect(m_pImpl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// A null connection string returns 410 before any memory is allocated; otherwise the ANSI
        /// copy lives only for the native call. lPort is a long while the other numbers are int,
        /// and none are range-checked here.
        /// </summary>
        public unsafe int SetConfiguration(int lNumber, string strConnecString, long lPort, int lBaudRate, int lType)
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            if (strConnecString == null)
            {
                GC.KeepAlive(this);
                return 410;
            }
            sbyte* ptr;
            IntPtr value = Marshal.StringToHGlobalAnsi(strConnecString);
            ptr = (sbyte*)(void*)value;
            int result = NativeModule.Ca200SetConfiguration(m_pImpl, lNumber, ptr, lPort, lBaudRate, lType);
            // Frees the block StringToHGlobalAnsi returned, rebuilt from the sbyte pointer, so
            // each call allocates and releases exactly one buffer.
            Marshal.FreeHGlobal(new IntPtr(ptr));
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int Disconnect(int lNumber)
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            int result = NativeModule.Ca200Disconnect(m_pImpl, lNumber);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int DisconnectAll()
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            int result = NativeModule.Ca200DisconnectAll(m_pImpl);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same null rule as SetConfiguration: a null address returns 410 with nothing allocated.
        /// </summary>
        public unsafe int SetEthernetSetting(int lNumber, string strIpAddress)
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            if (strIpAddress == null)
            {
                GC.KeepAlive(this);
                return 410;
            }
            sbyte* ptr;
            IntPtr value = Marshal.StringToHGlobalAnsi(strIpAddress);
            ptr = (sbyte*)(void*)value;
            int result = NativeModule.Ca200SetEthernetSetting(m_pImpl, lNumber, ptr);
            Marshal.FreeHGlobal(new IntPtr(ptr));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Neither string is null-checked here. StringToHGlobalAnsi yields a zero pointer for null,
        /// and that zero is what the native call receives. Both buffers are released after the
        /// call.
        /// </summary>
        public unsafe int SetBluetoothSetting(int lNumber, string strBtMacAddress, string strBtName)
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            IntPtr value = Marshal.StringToHGlobalAnsi(strBtMacAddress);
            IntPtr value2 = Marshal.StringToHGlobalAnsi(strBtName);
            sbyte* ptr = (sbyte*)(void*)value;
            sbyte* ptr2 = (sbyte*)(void*)value2;
            int result = NativeModule.Ca200SetBluetoothSetting(m_pImpl, lNumber, ptr, ptr2);
            Marshal.FreeHGlobal(value);
            Marshal.FreeHGlobal(value2);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Calls the native overload that takes only the address, with no name argument.
        /// </summary>
        public unsafe int SetBluetoothSetting(int lNumber, string strBtMacAddress)
        {
            if (!GlobalFunctions.CASDK2_CheckVersions())
            {
                GC.KeepAlive(this);
                return 240;
            }
            sbyte* ptr;
            IntPtr value = Marshal.StringToHGlobalAnsi(strBtMacAddress);
            ptr = (sbyte*)(void*)value;
            int result = NativeModule.Ca200SetBluetoothSetting(m_pImpl, lNumber, ptr);
            Marshal.FreeHGlobal(new IntPtr(ptr));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path releases the native object; with false nothing happens.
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
            Dispose(true);
            // Finalization is suppressed once the native object has been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
