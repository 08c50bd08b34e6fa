/*
 * Wraps a native CTBDT library: managed strings are copied into unmanaged ANSI memory for each
 * call, and returned ANSI strings are copied back and freed. Init must run first to obtain the
 * native handle, which lives in a static field shared by every instance; Cleanup passes it back to
 * the native side. StartScan stores the NetworkScanner singleton statically so the static progress
 * callback can reach it while the native scan runs, then raises the scan result.
 */
using System;
using System.Runtime.InteropServices;
using Benefits.Core.RemoteScanner;

namespace BenefitsInterop
{
    public class CTBDTWrapper : IDisposable 
    {
        /// <summary>
        /// The scanner field is static, so constructing any wrapper clears the reference for all
        /// instances.
        /// </summary>
        public CTBDTWrapper()
        {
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
            // Without a handle, no native call is made and 21 is returned.
            if (IntPtr.Zero == m_hCTbdt)
            {
				rtnVal = 21;
            }
            else
            {
				strMachineListPtr = Marshal.StringToHGlobalAnsi(strMachineList);
				rtnVal = CTBDT.CTBDT_AddMachines(m_hCTbdt.ToPointer(), (sbyte*)strMachineListPtr.ToPointer());
			}
			// In the no-handle branch the pointer is still IntPtr.Zero, so only memory that was
			// actually allocated gets freed.
			if (strMachineListPtr != IntPtr.Zero)
            {
				Marshal.FreeHGlobal(strMachineListPtr);
			}
			return ((UInt32)(rtnVal));
        }
		public unsafe UInt32 Cleanup()
        {
            Int32 rtnVal = 0;

            // With no handle this returns 0. The handle field is not reset afterwards, so later
            // calls still see a non-zero pointer.
            if (IntPtr.Zero != m_hCTbdt)
            {
                rtnVal = CTBDT.CTBDT_Cleanup(m_hCTbdt.ToPointer());
            }
            return ((UInt32)(rtnVal));
        }
        /// <summary>
        /// Opens the native handle that the other calls use; Cleanup closes it.
        /// </summary>
        public unsafe UInt32 Init()
        {
            void* hCTbdt = null;
            Int32 rtnVal = CTBDT.CTBDT_Init(&hCTbdt);
            // The handle is stored even when rtnVal is non-zero; the other methods check only for
            // a zero pointer.
            m_hCTbdt = new IntPtr(hCTbdt);
            return ((UInt32)(rtnVal));
        }

        /// <summary>
        /// Scans the added machines for NetworkScanner's DaySelection. ProgressChanged comes after
        /// each machine, then ScanDataObtained with the result and status XML.
        /// </summary>
        public unsafe UInt32 StartScan()
        {
            Int32 rtnVal;
            sbyte* resultXML = null;
            sbyte* statusXML = null;
            if (IntPtr.Zero == m_hCTbdt)
            {
                return 21;
            }
            // This must be set before CTBDT_Scan, because ScanProgress reads the static field
            // while the scan is running.
            _networkScanner = NetworkScanner.GetInstance();
            rtnVal = CTBDT.CTBDT_Scan(m_hCTbdt.ToPointer(), _networkScanner.DaySelection, ScanProgress, &resultXML, &statusXML);
            // The two XML outputs are read and freed only when the scan returns 0.
            if (rtnVal == 0)
            {
                _networkScanner.RaiseScanDataObtained(FromAnsi(resultXML), FromAnsi(statusXML));
            }
            return ((UInt32)(rtnVal));
        }

        public unsafe String VMCGetManagedMachineList(String connectString, out UInt32 retCode)
        {
            sbyte* resultXML = null;
            IntPtr connectStringPtr = Marshal.StringToHGlobalAnsi(connectString);
            // Unlike AddMachines, this has no handle check, so before Init it passes a null
            // pointer to the native call.
            retCode = (UInt32)CTBDT.CTBDT_VMCGetManagedMachineList(m_hCTbdt.ToPointer(), (sbyte*)connectStringPtr.ToPointer(), &resultXML);
            Marshal.FreeHGlobal(connectStringPtr);
            return FromAnsi(resultXML);
        }

        /// <summary>
        /// The product's Version, License and Install XML of a machine given as "https://name:port".
        /// </summary>
        public unsafe String GetProductInfo(String machine, out UInt32 retCode)
        {
            sbyte* resultXML = null;
            IntPtr machinePtr = Marshal.StringToHGlobalAnsi(machine);
            retCode = (UInt32)CTBDT.CTBDT_GetProductInfo(m_hCTbdt.ToPointer(), (sbyte*)machinePtr.ToPointer(), &resultXML);
            Marshal.FreeHGlobal(machinePtr);
            return FromAnsi(resultXML);
        }

        public static String GetErrorMessage(Int32 errorCode)
        {
            return ErrorTranslator.GetErrorMessage((UInt32)errorCode);
        }

        /// <summary>
        /// Copies and frees an ANSI string the native side returned; null gives "".
        /// </summary>
        private static unsafe String FromAnsi(sbyte* nativeString)
        {
            if (nativeString == null)
            {
                return "";
            }
            // String(sbyte*) reads up to the terminating zero using the system ANSI code page.
            // Freeing with FreeHGlobal requires that the native side allocated the string with a
            // matching allocator.
            String text = new String(nativeString);
            Marshal.FreeHGlobal(new IntPtr(nativeString));
            return text;
        }

        /// <summary>
        /// This is handed to CTBDT_Scan as the callback and forwards each (completed, total) pair
        /// to the scanner stored by StartScan.
        /// </summary>
        private static void ScanProgress(Int32 completed, Int32 total)
        {
            GetNetworkScanner().RaiseProgressChanged(completed, total);
        }

        public static NetworkScanner GetNetworkScanner()
        {
            return _networkScanner;
        }
        


        public static unsafe void* GetCtbdtHandle()
        {
            // Returns a null pointer until Init has stored a handle.
            return m_hCTbdt.ToPointer();
        }

        private static IntPtr m_hCTbdt;
        private static NetworkScanner _networkScanner;
        private static unsafe void *syncEvent;
    };
}
