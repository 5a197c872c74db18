/*
 * Holds one cab's chunk entries in write order plus a major and minor version number.
 * FindDirectory appends the entries, and FilesInfo saves and loads the whole object with
 * BinaryFormatter, whose loader binder accepts only these types.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace TorbeRia
{
    // Classe stockant les infos concernant les fichiers compressés dans une seule archive cab
    [Serializable]
    public class CabFiles : ISerializable
    {
        public CabFiles()
        {
            _CabFileInfoArray = new Collection<CabFileInfo>();
        }

        //Serialisation
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // With a null list no keys are written, not even the versions, so the deserialization
            // constructor's GetValue calls throw.
            if (_CabFileInfoArray != null)
            {
                info.AddValue("FileInfoArray", _CabFileInfoArray);
                info.AddValue("MajorVersion", _iMajorVersion);
                info.AddValue("MinorVersion", _iMinorVersion);
            }
        }

        //Déserialisation
        public CabFiles(SerializationInfo info, StreamingContext ctxt)
        {
            if (_CabFileInfoArray == null)
                _CabFileInfoArray = new Collection<CabFileInfo>();

            _CabFileInfoArray = (Collection<CabFileInfo>)info.GetValue("FileInfoArray", typeof(Collection<CabFileInfo>));
            _iMajorVersion = (int)info.GetValue("MajorVersion", typeof(int));
            _iMinorVersion = (int)info.GetValue("MinorVersion", typeof(int));
        }

        public Collection<CabFileInfo> _CabFileInfoArray;
        public int _iMajorVersion = 0;
        public int _iMinorVersion = 0;
    }
}
