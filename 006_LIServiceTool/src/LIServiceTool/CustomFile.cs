/*
 * Keeps a path string and, once in the constructor, cuts from it the name between the last
 * backslash and the last dot.
 */
using System;
using System.Collections.Generic;

namespace LIServiceTool
{
    class CustomFile
    {
        private readonly string _filePath;
        private readonly string _fileName;

        public CustomFile(string path)
        {
            _filePath = path;
            var lastIndexOfPath = path.LastIndexOf("\\", StringComparison.Ordinal);
            var lateIndexOfFileExtension = path.LastIndexOf(".", StringComparison.Ordinal);
            // A dot before the last backslash belongs to a folder, so only the folder part is cut:
            // "C:\a.b\c" yields "c".
            _fileName = lateIndexOfFileExtension > lastIndexOfPath
                ? _filePath.Remove(lateIndexOfFileExtension).Remove(0, lastIndexOfPath + 1)
                : _filePath.Remove(0, lastIndexOfPath + 1);
        }

        public string GetFilePath()
        {
            return _filePath;
        }

        public string GetFileName()
        {
            return _fileName;
        }
    }
}
