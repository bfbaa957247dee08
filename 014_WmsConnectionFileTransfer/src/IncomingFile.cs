/*
 * Holds one file found in the watched folder: its name, full path, the number parsed from the
 * name, its content, whether it was processed, its last write time and how many attempts failed.
 * CompareTo orders files by fileNumber alone, so ArrayList.Sort puts them in ascending number
 * order.
 */
using System;

namespace WmsConnectionFileTransfer
{
    public class IncomingFile : IComparable
    {
        public IncomingFile(string fileName, bool isProcessed)
        {
            this.fileName = fileName;
            fullName = string.Empty;
            // -1 equals Operation.DEFAULT_START_FILENAME_NUMBER, the value the operations treat as
            // "no number".
            fileNumber = -1;
            content = string.Empty;
            this.isProcessed = isProcessed;
            lastWritten = DateTime.MinValue;
            errorCount = 0;
        }

        #region Properties
        public string fileName { get; set; }
        public long fileNumber { get; set; }
        public string fullName { get; set; }
        public string content { get; set; }
        public bool isProcessed { get; set; }
        public DateTime lastWritten { get; set; }
        public int errorCount { get; set; }
        #endregion

        #region Methods

        #region System.IComparable
        /// <summary>
        /// Only fileNumber is compared, so two files with the same number sort as equal; passing
        /// anything other than an IncomingFile makes the cast throw.
        /// </summary>
        public int CompareTo(object objFile)
        {
            IncomingFile otherIncomingFile = (IncomingFile)objFile;
            if (fileNumber < otherIncomingFile.fileNumber)
            {
                return -1;
            }
            else if (fileNumber == otherIncomingFile.fileNumber)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        #endregion

        #endregion
    }
}
