using System;

namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Serialized into table.acc with BinaryFormatter, so the field names are part of the stored
    /// format. Renaming them stops existing tables from loading.
    /// </summary>
    [Serializable]
    public class CompactedFile
    {
        /// <summary>
        /// FileIndex is the chunk number, Offset and Length are byte positions in that chunk, and
        /// Length is the stored size, compressed for .ai and .di files.
        /// </summary>
        int _fileIndex;
        int _offset;
        int _length;
        int _uncompressedLength;

        /// <summary>
        /// The number of the file,
        /// </summary>
        public int FileIndex
        {
            get { return _fileIndex; }
            set { _fileIndex = value; }
        }

        /// <summary>
        /// The position in the file.
        /// </summary>
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// The length of the file.
        /// </summary>
        public int Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// The uncompressed length of file.
        /// </summary>
        public int UncompressedLength
        {
            get { return _uncompressedLength; }
            set { _uncompressedLength = value; }
        }

        /// <summary>
        /// Represent a file in a compressed content file.
        /// </summary>
        /// <param name="fileIndex">The number of the file.</param>
        /// <param name="offset">The position in the file.</param>
        /// <param name="length">The length of the file.</param>
        /// <param name="uncompressedLength">The uncompressed length of file.</param>
        public CompactedFile(int fileIndex, int offset, int length, int uncompressedLength)
        {
            _fileIndex = fileIndex;
            _length = length;
            _offset = offset;
            _uncompressedLength = uncompressedLength;
        }
    }
}
