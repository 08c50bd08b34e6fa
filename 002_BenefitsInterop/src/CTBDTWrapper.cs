using System;
using System.Runtime.InteropServices;
using Benefits.Core.RemoteScanner;

namespace BenefitsInterop
{
    public class CTBDTWrapper : IDisposable 
    {
        public CTBDTWrapper()
        {
            // This field is static, so every new instance clears the shared scanner.
            _networkScanner = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);            
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
        }
        public unsafe UInt32  AddMachines(String strMachineList)
        {
            IntPtr strMachineListPtr = IntPtr.Zero;
            Int32 rtnVal;
            // Without a native handle the native call is skipped and 21 is returned.
            if (IntPtr.Zero == m_hCTbdt)
            {
				rtnVal = 21;
            }
            else
            {
				strMachineListPtr = Marshal.StringToHGlobalAnsi(strMachineList);
				sbyte* lppartial_pwszMachineList = (sbyte*)(strMachineListPtr.ToPointer());
				rtnVal = CTBDT.CTBDT_AddMachines(m_hCTbdt.ToPointer(), lppartial_pwszMachineList);
			}
			// The ANSI copy exists only if the native call ran. It is freed once the call returns,
			// so the native side must not keep the pointer.
			if (strMachineListPtr != IntPtr.Zero)
            {
				Marshal.FreeHGlobal(strMachineListPtr);
			}
			return ((UInt32)(rtnVal));
        }
		public unsafe UInt32 Cleanup()
        {
            Int32 rtnVal = 0;

            // With no handle, nothing is cleaned up and 0 is returned.
            if (IntPtr.Zero != m_hCTbdt)
            {
                rtnVal = CTBDT.CTBDT_Cleanup(m_hCTbdt.ToPointer());
            }
            return ((UInt32)(rtnVal));
        }
        public static NetworkScanner GetNetworkScanner()
        {
            return _networkScanner;
        }
        


        public static unsafe void* GetCtbdtHandle()
        {
            return m_hCTbdt.ToPointer();
        }

        private static IntPtr m_hCTbdt;
        private static NetworkScanner _networkScanner;
        private static unsafe void *syncEvent;
    };
}
