/*
 * Records where one compressed chunk sits in the cab and how to rebuild it: its start offset,
 * compressed and original byte counts, relative folder and file name. Serialization writes and
 * reads the same five named keys, so a key renamed on one side only makes GetValue throw on load.
 */
using System;
using System.Runtime.Serialization;

namespace TorbeRia
{
    // Classe stockant les infos des fichiers ou petites archives que l'on veut compresser dans un cab
    [Serializable]
    public class CabFileInfo : ISerializable
    {
        /// <summary>
        /// Offsets and lengths start at zero; path and name stay null until the caller sets them.
        /// </summary>
        public CabFileInfo()
        {
            _FileBegin = 0;
            _CompressedFileLength = 0;
            _OriginalFileLength = 0;
        }

        //Déserialisation
        public CabFileInfo(SerializationInfo info, StreamingContext ctxt)
        {
            _FileBegin = (long)info.GetValue("FileBegin", typeof(long));
            _CompressedFileLength = (long)info.GetValue("CompressedFileLength", typeof(long));
            _OriginalFileLength = (long)info.GetValue("OriginalFileLength", typeof(long));
            _RelativePath = (string)info.GetValue("RelativePath", typeof(string));
            _FileName = (string)info.GetValue("FileName", typeof(string));
        }
        //Serialisation
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("FileBegin", _FileBegin);
            info.AddValue("CompressedFileLength", _CompressedFileLength);
            info.AddValue("OriginalFileLength", _OriginalFileLength);
            info.AddValue("RelativePath", _RelativePath);
            info.AddValue("FileName", _FileName);
        }

        /// <summary>
        /// Offset from the start of the cab output, taken by FindDirectory from the running total
        /// of compressed bytes written before this chunk.
        /// </summary>
        public long _FileBegin;
        public long _CompressedFileLength;
        /// <summary>
        /// At most 32,000,000 bytes when filled by FindDirectory, so a larger file yields several
        /// entries.
        /// </summary>
        public long _OriginalFileLength;
        public string _RelativePath;
        public string _FileName;
    }
}
