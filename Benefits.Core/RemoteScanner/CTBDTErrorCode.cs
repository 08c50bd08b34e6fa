using System;

namespace Benefits.Core.RemoteScanner
{
    /// <summary>
    /// Availablility CTBDT API Error code.
    /// </summary>
    public enum CTBDTErrors : uint
    {
        #region Error Codes
        /// <summary>
        /// Success.
        /// </summary>
        CT_SUCCESS                      = 0x00000000,
        /// <summary>
        /// General error.
        /// </summary>
        CT_ERROR                        = 0x80000000,
        /// <summary>
        /// SQL error.
        /// </summary>
        CT_SQL_ERROR                    = 0xC0000000,
        /// <summary>
        /// Function not supported by subsystem.
        /// </summary>
        CT_ERROR_NOT_SUPPORTED          = 0x80000001,
        /// <summary>
        /// Incorrect function.
        /// </summary>
        CT_ERROR_IOERR                  = 0x80000002,
        #endregion

        #region File Errors
        /// <summary>
        /// File creation error.
        /// </summary>
        CT_ERROR_FILE_CREATE            = 0x80000010,
        /// <summary>
        /// File open error.
        /// </summary>
        CT_ERROR_FILE_OPEN              = 0x80000011,
        /// <summary>
        /// Error reading file.
        /// </summary>
        CT_ERROR_FILE_READ              = 0x80000012,
        /// <summary>
        /// End of file encountered (not an error).
        /// </summary>
        CT_ERROR_FILE_READ_EOF          = 0x80000013,
        /// <summary>
        /// Error writing file.
        /// </summary>
        CT_ERROR_FILE_WRITE             = 0x80000014,
        /// <summary>
        /// File seek error.
        /// </summary>
        CT_ERROR_FILE_SEEK              = 0x80000020,
        /// <summary>
        /// Error deleting file.
        /// </summary>
        CT_ERROR_FILE_DELETE            = 0x80000021,
        /// <summary>
        /// File rename error.
        /// </summary>
        CT_ERROR_FILE_RENAME            = 0x80000022,
        /// <summary>
        /// Requested file excluded by filter.
        /// </summary>
        CT_ERROR_FILE_EXCLUDED          = 0x80000023, 
        /// <summary>
        /// Filename syntax error.
        /// </summary>
        CT_ERROR_BAD_FILENAME           = 0x80000024, 
        /// <summary>
        /// File Sequence Error (FileDone called without FileStart, etc.)
        /// </summary>
        CT_ERROR_NOFILECTX              = 0x80000025,
        #endregion

        #region Buffer/Memory Errors
        /// <summary>
        /// Error allocating memory.
        /// </summary>
        CT_ERROR_INSFMEM                = 0x80000030, 
        /// <summary>
        /// Memory leaks detected when shutting down API.
        /// </summary>
        CT_ERROR_MEMORY_LEAKS           = 0x80000031, 
        /// <summary>
        /// Caller buffer is too small.
        /// </summary>
        CT_ERROR_BUFTOOSMALL            = 0x80000032,
        /// <summary>
        /// Data too large for internal buffer.
        /// </summary>
        CT_ERROR_BUFTOOLARGE            = 0x80000033, 
        #endregion

        #region Lock/Semaphore Errors
        /// <summary>
        /// Synchronization primitive init error.
        /// </summary>
        CT_ERROR_SYNC_INIT              = 0x80000040, 
        /// <summary>
        /// General lock or synchronization error.
        /// </summary>
        CT_ERROR_LOCK_INIT              = 0x80000041, 
        /// <summary>
        /// Time out error on wait or lock function.
        /// </summary>
        CT_ERROR_TIMEOUT                = 0x80000042, 
        /// <summary>
        /// Function called too early (API not initialized)
        /// </summary>
        CT_ERROR_EARLY                  = 0x80000043,
        #endregion
        
        #region Miscellaneous Errors
        /// <summary>
        /// Thread creation failure.
        /// </summary>
        CT_ERROR_THREAD_CREATE          = 0x80000050,
        /// <summary>
        /// Access violation; may be low system resources.
        /// </summary>
        CT_ERROR_NOTHREAD               = 0x80000051,
        /// <summary>
        /// Error canceling worker threads or queues.
        /// </summary>
        CT_ERROR_WORK_CANCEL            = 0x80000052,
        /// <summary>
        /// Could not create waitable or multimedia timer.
        /// </summary>
        CT_ERROR_TIMER_CREATE           = 0x80000060,
        #endregion

        #region APT Errors
        /// <summary>
        /// Error getting volume name
        /// </summary>
        CT_ERROR_VOLNAME                = 0x80000083,
        /// <summary>
        /// Invalid device type
        /// </summary>
        CT_ERROR_BAD_DEVTYPE            = 0x80000090,
        /// <summary>
        /// Invalid filesystem type
        /// </summary>
        CT_ERROR_BAD_FILESYS            = 0x80000091,
        /// <summary>
        /// Can't interface to filesystem
        /// </summary>
        CT_ERROR_INTERFACE              = 0x80000093,
        /// <summary>
        /// Error returned by underlying APT API call
        /// </summary>
        CT_ERROR_PASSTHRU               = 0x800000E0,
        /// <summary>
        /// Error data queue full
        /// </summary>
        CT_ERROR_ERRDATQUEFULL          = 0x800000F0,
        #endregion
        
        #region Registry Errors
        /// <summary>
        /// Registry key open error.
        /// </summary>
        CT_ERROR_REGKEYOPEN             = 0x80000100,
        /// <summary>
        /// Registry key query error.
        /// </summary>
        CT_ERROR_REGKEYQUERY            = 0x80000101,
        /// <summary>
        /// Registry key set error.
        /// </summary>
        CT_ERROR_REGKEYSET              = 0x80000102,
        #endregion

        #region Data Errors
        /// <summary>
        /// Part of signature sector or file is corrupt.
        /// </summary>
        CT_ERROR_BADDATA                = 0x80000110,
        /// <summary>
        /// Bad checksum.
        /// </summary>
        CT_ERROR_BADCHECKSUM            = 0x80000111,
        /// <summary>
        /// Data subscript error; internal subsystem error.
        /// </summary>
        CT_ERROR_BAD_SUBSYSTEM          = 0x80000112,
        /// <summary>
        /// Unhandled internal data type error.
        /// </summary>
        CT_ERROR_BADTYPE                = 0x80000113,
        /// <summary>
        /// Function was passed invalid parameter.
        /// </summary>
        CT_ERROR_BADPARAM               = 0x80000114,
        #endregion

        #region Context errors
        /// <summary>
        /// Context not found in list.
        /// </summary>
        CT_ERROR_NOTFOUND               = 0x80000120, 
        /// <summary>
        /// Invalid context pointer on close operation.
        /// </summary>
        CT_ERROR_NOCTX                  = 0x80000121, 
        #endregion

        #region CT Server errors
        /// <summary>
        /// Too many processing levels in chain. Max 5.
        /// </summary>
        CT_ERROR_TOOMANYLEVELS          = 0x80000140, 
        #endregion

        #region Processing Module Errors
        /// <summary>
        /// Module is already processing.
        /// </summary>
        CT_ERROR_ACTIVE                 = 0x80000161, 
        /// <summary>
        /// No free space in processing queue.
        /// </summary>
        CT_ERROR_NOFREESPACE            = 0x80000162, 
        /// <summary>
        /// Module is not active.
        /// </summary>
        CT_ERROR_NOTACTIVE              = 0x80000163,
        #endregion 



#region UscaErr.h

        // -------------------------------------------------------
            // General API (#define USCA_ERR_BASE_API)
        // -------------------------------------------------------
        CT_ERROR_ACCVIO					=	0x80000180,	// Generic memory access violation
        /// <summary>
        /// Every member has bit 31 set, so the values only fit the uint base type; casting one to
        /// int gives a negative number, and values read from the service must be compared as uint.
        /// </summary>
        CT_ERROR_EVENT_PENDING			=	0x80000181, // Overlapped I/O operation is still in progress
        /// <summary>
        /// The enum has no Flags attribute and its codes share bits, so they are matched only by
        /// exact value; OR-ing 0x80000181 with 0x80000182 yields 0x80000183, which is another
        /// member.
        /// </summary>
        CT_ERROR_PARTIAL_COPY			=	0x80000182, // Only part of a ReadProcessMemory or WriteProcessMemory request was completed
        /// <summary>
        /// This block continues upward from 0x80000180, above the processing module range that ends
        /// at 0x80000163; a new code must not reuse a value already assigned here or in the earlier
        /// regions.
        /// </summary>
        CT_ERROR_CHILD_INCOMPLETE		=	0x80000183, // One of the dependent services failed to start
        CT_ERROR_FILE_INVALID			=	0x80000184, // The volume for a file has been externally altered so that the opened file is no longer valid
        CT_ERROR_NO_DATA				=	0x80000185, // The pipe is being closed
        CT_ERROR_NOT_JOINED				=	0x80000186, // A request to control a file failed because the file is not a reparse point
        /// <summary>
        /// Each value here must stay unique, because if two members share a value, ToString and
        /// Enum.GetName return only one of their names for it.
        /// </summary>
        CT_ERROR_FILE_NOT_FOUND			=	0x80000187, // The system cannot find the file specified. 
        CT_ERROR_PATH_NOT_FOUND			=	0x80000188, // The system cannot find the path specified. 
        CT_ERROR_HOST_UNREACHABLE		=	0x80000189, // Network location cannot be reached
        /// <summary>
        /// The values are hexadecimal, so 0x80000190 does not directly follow 0x80000189;
        /// 0x8000018A through 0x8000018F are not assigned to any member.
        /// </summary>
        CT_ERROR_NOT_CONNECTED			=	0x80000190,	// The requested network resource is in use.
        CT_ERROR_NOT_ENOUGH_QUOTA		=	0x80000191,	// Network is too busy
        CT_ERROR_INVALID_SERVER_STATE	=	0x80000192,	// System is in invalid state for performing operation
        /// <summary>
        /// The same code covers cancellation by the user and by the system, so a caller cannot tell
        /// the two apart from this value alone.
        /// </summary>
        CT_ERROR_CANCELLED				=	0x80000193,	// Operation is aborted, either by user or by system
        /// <summary>
        /// This member and the next carry no description, so their meaning rests only on their
        /// names.
        /// </summary>
        CT_ERROR_ALREADY_EXISTS			=	0x80000194,
        CT_ERROR_INVALID_ACCESS			=	0x80000195,

#endregion
    }

    /// <summary>
    /// This is available to indicate whether the machine is available for the UI.
    /// </summary>
    public enum MachineStatus
    {
        /// <summary>
        /// Indicate the RPC Call succeeded.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Indicate the RPC Call failed.
        /// </summary>
        Failed = 1
    }
}
