/*
 * Integer result codes returned by CmdLineParser and Machine.FromString, with 0 meaning success.
 */
namespace Benefits.Core.RemoteScanner
{
    public class Errors
    {
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_INVALID_FORMAT = 61441;
        public const int ERROR_NOT_FOUND = 61442;
        public const int ERROR_NO_ENTRIES = 61443;
    }
}
