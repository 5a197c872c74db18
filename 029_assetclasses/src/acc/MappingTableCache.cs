using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using Selvivik.Types;

namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Process-wide cache holding a single mapping table, shared by every caller of Get.
    /// </summary>
    public class MappingTableCache
    {
        Hashtable _table;

        public static MappingTableCache Instance
        {
            get
            {
                return Singleton<MappingTableCache>.Instance;
            }
        }

        private MappingTableCache()
        {
            _table = new Hashtable();
        }

        /// <summary>
        /// Get a item of the mapping table.
        /// </summary>
        /// <param name="key">Path of a audio file.</param>
        /// <param name="contentPath">Path of the audio content.</param>
        /// <returns>A item of the mapping table.</returns>
        public CompactedFile GetTableItem(string key, string contentPath)
        {
            lock (_table)
            {
                // An empty table counts as not loaded, so a table.acc without entries is reread on
                // every call.
                if (_table.Count == 0)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new MappingTableBinder();
                    // contentPath must end with a backslash for the table path to be formed
                    // correctly.
                    FileStream fs = new FileStream(contentPath + "table.acc", FileMode.Open, FileAccess.Read);
                    GZipStream stream = new GZipStream(fs, CompressionMode.Decompress, true);
                    byte[] buffer = new byte[1];
                    MemoryStream ms = new MemoryStream();
                    while (stream.Read(buffer, 0, 1) > 0)
                    {
                        ms.WriteByte(buffer[0]);
                    }
                    ms.Seek(0, SeekOrigin.Begin);
                    _table = (Hashtable)formatter.Deserialize(ms);

                    fs.Close();
                    stream.Close();
                    ms.Close();
                }

                // An unknown key throws instead of returning null.
                if (_table.ContainsKey(key))
                {
                    return _table[key] as CompactedFile;
                }
                else
                {
                    throw new ContentDeserializationException("The requested file is not referenced in the mapping table: " + key);
                }
            }
        }
    }
}
