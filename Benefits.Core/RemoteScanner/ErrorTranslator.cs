/*
 * Turns a numeric status code into the resource text for the matching CTBDTErrors member.
 * GetErrorMessage is static and keeps no state. Success and any code without a case both give an
 * empty string, so callers cannot tell them apart from the result alone.
 */
using System;
using Benefits.Core.Properties;

namespace Benefits.Core.RemoteScanner
{
    public class ErrorTranslator
    {
        /// <summary>
        /// Each named case reads the Resource1 property whose name is the member name plus "_T".
        /// The text is read on every call, and nothing is cached here.
        /// </summary>
        public static string GetErrorMessage(UInt32 errorCode)
        {
            string msg = "";
            // Casting a number to an enum never throws in C#, even when no member has that value;
            // such a value simply matches no case.
            CTBDTErrors error = (CTBDTErrors)errorCode;
            // C# rejects duplicate case labels, so no two cases can share a value. Each case
            // assigns once and breaks, so the order of the cases does not change the result.
            switch (error)
            {
                // Success leaves msg as "", the same result as an unknown code.
                case CTBDTErrors.CT_SUCCESS:
                    break;
                case CTBDTErrors.CT_ERROR:
                    msg = Resource1.CT_ERROR_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOT_SUPPORTED:
                    msg = Resource1.CT_ERROR_NOT_SUPPORTED_T;
                    break;
                case CTBDTErrors.CT_ERROR_IOERR:
                    msg = Resource1.CT_ERROR_IOERR_T;
                    break;
                // Create, open, read, write, seek, delete and rename failures each map to their
                // own resource text, so the message names the failing file operation.
                case CTBDTErrors.CT_ERROR_FILE_CREATE:
                    msg = Resource1.CT_ERROR_FILE_CREATE_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_OPEN:
                    msg = Resource1.CT_ERROR_FILE_OPEN_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_READ:
                    msg = Resource1.CT_ERROR_FILE_READ_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_READ_EOF:
                    msg = Resource1.CT_ERROR_FILE_READ_EOF_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_WRITE:
                    msg = Resource1.CT_ERROR_FILE_WRITE_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_SEEK:
                    msg = Resource1.CT_ERROR_FILE_SEEK_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_DELETE:
                    msg = Resource1.CT_ERROR_FILE_DELETE_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_RENAME:
                    msg = Resource1.CT_ERROR_FILE_RENAME_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_EXCLUDED:
                    msg = Resource1.CT_ERROR_FILE_EXCLUDED_T;
                    break;
                case CTBDTErrors.CT_ERROR_BAD_FILENAME:
                    msg = Resource1.CT_ERROR_BAD_FILENAME_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOFILECTX:
                    msg = Resource1.CT_ERROR_NOFILECTX_T;
                    break;
                case CTBDTErrors.CT_ERROR_INSFMEM:
                    msg = Resource1.CT_ERROR_INSFMEM_T;
                    break;
                case CTBDTErrors.CT_ERROR_MEMORY_LEAKS:
                    msg = Resource1.CT_ERROR_MEMORY_LEAKS_T;
                    break;
                // Buffer too small and buffer too large are separate codes with separate texts.
                case CTBDTErrors.CT_ERROR_BUFTOOSMALL:
                    msg = Resource1.CT_ERROR_BUFTOOSMALL_T;
                    break;
                case CTBDTErrors.CT_ERROR_BUFTOOLARGE:
                    msg = Resource1.CT_ERROR_BUFTOOLARGE_T;
                    break;
                case CTBDTErrors.CT_ERROR_SYNC_INIT:
                    msg = Resource1.CT_ERROR_SYNC_INIT_T;
                    break;
                case CTBDTErrors.CT_ERROR_LOCK_INIT:
                    msg = Resource1.CT_ERROR_LOCK_INIT_T;
                    break;
                case CTBDTErrors.CT_ERROR_TIMEOUT:
                    msg = Resource1.CT_ERROR_TIMEOUT_T;
                    break;
                case CTBDTErrors.CT_ERROR_EARLY:
                    msg = Resource1.CT_ERROR_EARLY_T;
                    break;
                case CTBDTErrors.CT_ERROR_THREAD_CREATE:
                    msg = Resource1.CT_ERROR_THREAD_CREATE_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOTHREAD:
                    msg = Resource1.CT_ERROR_NOTHREAD_T;
                    break;
                case CTBDTErrors.CT_ERROR_WORK_CANCEL:
                    msg = Resource1.CT_ERROR_WORK_CANCEL_T;
                    break;
                case CTBDTErrors.CT_ERROR_TIMER_CREATE:
                    msg = Resource1.CT_ERROR_TIMER_CREATE_T;
                    break;
                case CTBDTErrors.CT_ERROR_VOLNAME:
                    msg = Resource1.CT_ERROR_VOLNAME_T;
                    break;
                case CTBDTErrors.CT_ERROR_BAD_DEVTYPE:
                    msg = Resource1.CT_ERROR_BAD_DEVTYPE_T;
                    break;
                case CTBDTErrors.CT_ERROR_BAD_FILESYS:
                    msg = Resource1.CT_ERROR_BAD_FILESYS_T;
                    break;
                case CTBDTErrors.CT_ERROR_INTERFACE:
                    msg = Resource1.CT_ERROR_INTERFACE_T;
                    break;
                case CTBDTErrors.CT_ERROR_PASSTHRU:
                    msg = Resource1.CT_ERROR_PASSTHRU_T;
                    break;
                case CTBDTErrors.CT_ERROR_ERRDATQUEFULL:
                    msg = Resource1.CT_ERROR_ERRDATQUEFULL_T;
                    break;
                // Registry open, query and set failures are likewise reported separately.
                case CTBDTErrors.CT_ERROR_REGKEYOPEN:
                    msg = Resource1.CT_ERROR_REGKEYOPEN_T;
                    break;
                case CTBDTErrors.CT_ERROR_REGKEYQUERY:
                    msg = Resource1.CT_ERROR_REGKEYQUERY_T;
                    break;
                case CTBDTErrors.CT_ERROR_REGKEYSET:
                    msg = Resource1.CT_ERROR_REGKEYSET_T;
                    break;
                case CTBDTErrors.CT_ERROR_BADDATA:
                    msg = Resource1.CT_ERROR_BADDATA_T;
                    break;
                case CTBDTErrors.CT_ERROR_BADCHECKSUM:
                    msg = Resource1.CT_ERROR_BADCHECKSUM_T;
                    break;
                case CTBDTErrors.CT_ERROR_BAD_SUBSYSTEM:
                    msg = Resource1.CT_ERROR_BAD_SUBSYSTEM_T;
                    break;
                case CTBDTErrors.CT_ERROR_BADTYPE:
                    msg = Resource1.CT_ERROR_BADTYPE_T;
                    break;
                case CTBDTErrors.CT_ERROR_BADPARAM:
                    msg = Resource1.CT_ERROR_BADPARAM_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOTFOUND:
                    msg = Resource1.CT_ERROR_NOTFOUND_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOCTX:
                    msg = Resource1.CT_ERROR_NOCTX_T;
                    break;
                case CTBDTErrors.CT_ERROR_TOOMANYLEVELS:
                    msg = Resource1.CT_ERROR_TOOMANYLEVELS_T;
                    break;
                case CTBDTErrors.CT_ERROR_ACCVIO:
                    msg = Resource1.CT_ERROR_ACCVIO_T;
                    break;
                case CTBDTErrors.CT_ERROR_PARTIAL_COPY:
                    msg = Resource1.CT_ERROR_PARTIAL_COPY_T;
                    break;
                case CTBDTErrors.CT_ERROR_CHILD_INCOMPLETE:
                    msg = Resource1.CT_ERROR_CHILD_INCOMPLETE_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_INVALID:
                    msg = Resource1.CT_ERROR_FILE_INVALID_T;
                    break;
                case CTBDTErrors.CT_ERROR_NO_DATA:
                    msg = Resource1.CT_ERROR_NO_DATA_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOT_JOINED:
                    msg = Resource1.CT_ERROR_NOT_JOINED_T;
                    break;
                case CTBDTErrors.CT_ERROR_FILE_NOT_FOUND:
                    msg = Resource1.CT_ERROR_FILE_NOT_FOUND_T;
                    break;
                case CTBDTErrors.CT_ERROR_PATH_NOT_FOUND:
                    msg = Resource1.CT_ERROR_PATH_NOT_FOUND_T;
                    break;
                case CTBDTErrors.CT_ERROR_HOST_UNREACHABLE:
                    msg = Resource1.CT_ERROR_HOST_UNREACHABLE_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOT_CONNECTED:
                    msg = Resource1.CT_ERROR_NOT_CONNECTED_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOT_ENOUGH_QUOTA:
                    msg = Resource1.CT_ERROR_NOT_ENOUGH_QUOTA_T;
                    break;
                case CTBDTErrors.CT_ERROR_INVALID_SERVER_STATE:
                    msg = Resource1.CT_ERROR_INVALID_SERVER_STATE_T;
                    break;
                case CTBDTErrors.CT_ERROR_CANCELLED:
                    msg = Resource1.CT_ERROR_CANCELLED_T;
                    break;
                case CTBDTErrors.CT_ERROR_ALREADY_EXISTS:
                    msg = Resource1.CT_ERROR_ALREADY_EXISTS_T;
                    break;
                case CTBDTErrors.CT_ERROR_INVALID_ACCESS:
                    msg = Resource1.CT_ERROR_INVALID_ACCESS_T;
                    break;
                case CTBDTErrors.CT_ERROR_ACTIVE:
                    msg = Resource1.CT_ERROR_ACTIVE_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOFREESPACE:
                    msg = Resource1.CT_ERROR_NOFREESPACE_T;
                    break;
                case CTBDTErrors.CT_ERROR_NOTACTIVE:
                    msg = Resource1.CT_ERROR_NOTACTIVE_T;
                    break;
                // Covers any value outside the listed members, including values not defined in the
                // enum at all; msg stays "".
                default:
                    break;
            }

            // Returns "" rather than null when nothing matched, so callers can concatenate or test
            // the length without a null check.
            return msg;
        }
    }
}
