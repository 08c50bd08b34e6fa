/*
 * Reads the program's own command line and turns it into one semicolon-separated machine list. The
 * list comes either inline after "-l" or from a text file named after "-f". LoadCommandLine is the
 * entry point and returns 0 or a code from Errors, and ArgMachineList is only meaningful after it
 * returns 0. Both paths strip trailing semicolons, so "a;b;" comes out as "a;b".
 */
using System;
using System.IO;

namespace Benefits.Core.RemoteScanner
{
    public class CmdLineParser
    {
        const string ARG_LIST_MACHINE = "-l"; //String list of machines. This is used for GUI only
        const string ARG_FILE_NAME = "-f"; //File contain list of machine.
        private string _argMachineList;
        public string ArgMachineList { get { return _argMachineList; } }

        /// <summary>
        /// Expects the flag in args[1] and its value in args[2], and ignores any arguments after
        /// those. Flags match exactly and case-sensitively, so "-L" gives ERROR_INVALID_FORMAT.
        /// </summary>
        public int LoadCommandLine()
        {
            int ret = 0;
            // GetCommandLineArgs puts the executable path at index 0, which is why three entries
            // are needed for a flag plus its value.
            string[] args = System.Environment.GetCommandLineArgs();

            //We need at least two arguments.
            if (args.Length < 3)
            {
                ret = Errors.ERROR_INVALID_FORMAT;
                return ret;
            }

            switch (args[1])
            {
                case ARG_LIST_MACHINE:
                    _argMachineList = args[2];
                    // TrimEnd removes every trailing ';', so "pc1;pc2;;" becomes "pc1;pc2".
                    _argMachineList = _argMachineList.TrimEnd(new char[] { ';' });
                    break;
                case ARG_FILE_NAME:
                    ret = ReadFromFile(args[2]);
                    break;
                default:
                    ret = Errors.ERROR_INVALID_FORMAT;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Returns ERROR_NOT_FOUND both when the file is missing and when opening or reading
        /// throws.
        /// </summary>
        private int ReadFromFile(string filename)
        {
            int ret = 0;
            if (!System.IO.File.Exists(filename))
            {
                ret = Errors.ERROR_NOT_FOUND;
                return ret;
            }
            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {
                    _argMachineList = sr.ReadToEnd();
                    // Only CR-LF pairs are removed, and lines are joined with no separator, so
                    // each line must end with ';' to stay a separate name. For example,
                    // "pc1;\r\npc2;\r\n" becomes "pc1;pc2;", and the next step makes it "pc1;pc2".
                    _argMachineList = _argMachineList.Replace("\r\n", "").Trim();
                    _argMachineList = _argMachineList.TrimEnd(new char[] { ';' });
                }
            }
            catch (Exception)
            {
                ret = Errors.ERROR_NOT_FOUND;
            }

            return ret;
        }
    }
}
