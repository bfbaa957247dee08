// Stand-in for the outside ZipStorer class (a small zip library that 012 LISupportTool used as source);
// only the members the tool calls, written over System.IO.Compression.ZipArchive.
using System;
using System.IO;

namespace System.IO.Compression
{
    public class ZipStorer : IDisposable
    {
        public enum Compression : ushort
        {
            Store = 0,
            Deflate = 8
        }

        private ZipArchive archive;

        /// <summary>
        /// Creates (or overwrites) the archive file; the comment is not kept.
        /// </summary>
        public static ZipStorer Create(string filename, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip.archive = new ZipArchive(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
            return zip;
        }

        /// <summary>
        /// Adds the file at pathname as filenameInZip ('\' becomes '/', no leading '/').
        /// </summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            ZipArchiveEntry entry = archive.CreateEntry(filenameInZip.Replace('\\', '/').TrimStart('/'), method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (FileStream source = File.OpenRead(pathname))
            using (Stream target = entry.Open())
            {
                source.CopyTo(target);
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
