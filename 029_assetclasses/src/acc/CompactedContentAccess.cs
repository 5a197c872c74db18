using System;
using System.Collections;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;

namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Allow to create and expand an audio content file based on the UEF architecture.
    /// </summary>
    public static class CompactedContentAccess
    {
        /// <summary>
        /// Create an audio content file based on the UEF architecture.
        /// </summary>
        /// <param name="contentPath">Path of the content.</param>
        /// <param name="maxSize">Maximum data that audio content file can stock.</param>
        public static void Create(string contentPath, int maxSize)
        {
            // Every failure, including the catch-all, is rethrown as ContentSerializationException
            // with the same message, so callers only need to catch that one type.
            try
            {
                int index = 1;
                int totalSize = 0;
                // The trailing backslash matters because chunk names, table.acc and the routing
                // keys are all built by plain string concatenation with this prefix, or by
                // removing it.
                if (!contentPath.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                {
                    contentPath += @"\";
                }

                // The listing is taken before 001.acc is created, so chunks written during this
                // run are not in the list.
                string[] files = Directory.GetFiles(contentPath, "*.*", SearchOption.AllDirectories);

                // Chunk names are three-digit and zero-padded: index 1 gives "001.acc" and index
                // 12 gives "012.acc".
                string path = contentPath + string.Format(CultureInfo.InvariantCulture, "{0:000}.acc", index);
                BinaryWriter bw = new BinaryWriter(File.Open(path, FileMode.Create));

                Hashtable routingTable = new Hashtable();
                FileStream fileStream;
                MemoryStream memoryStream;
                int length;
                int readLength;
                GZipStream compressionStream;
                foreach (string fileName in files)
                {
                    // Files ending in .acc, such as earlier chunks and table.acc, are skipped. The
                    // exception is glossary.acc, which is packed like any other file.
                    if (!fileName.EndsWith(".acc", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith("glossary.acc", StringComparison.OrdinalIgnoreCase))
                    {
                        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                        memoryStream = null;

                        // Sizes are held as int, so one file must stay under int.MaxValue bytes to
                        // fit the offset and length fields.
                        length = (int)fileStream.Length;
                        // readLength keeps the source size and is stored as UncompressedLength
                        // even when the file is not compressed.
                        readLength = length;

                        // Only .ai and .di files are gzipped. Get uses the same extension test to
                        // decide whether to decompress, so the two lists must stay identical.
                        if (fileName.EndsWith(".ai", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".di", StringComparison.OrdinalIgnoreCase))
                        {
                            memoryStream = new MemoryStream();
                            // leaveOpen is true so memoryStream survives Close, which flushes the
                            // gzip footer. The Length read afterwards is therefore the compressed
                            // size.
                            compressionStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                            while (length > 0)
                            {
                                byte[] data = new byte[length];
                                int readCount = fileStream.Read(data, 0, length);
                                compressionStream.Write(data, 0, readCount);
                                length -= readCount;
                            }
                            compressionStream.Close();
                            length = (int)memoryStream.Length;
                            memoryStream.Seek(0, SeekOrigin.Begin);
                        }

                        // The size check runs before writing, so a file never spans two chunks.
                        // With maxSize 100, totalSize 70 and length 40, the total 110 exceeds 100,
                        // so 002.acc starts and the file goes at offset 0.
                        if ((totalSize + length) > maxSize)
                        {
                            bw.Close();
                            index++;
                            path = contentPath + string.Format(CultureInfo.InvariantCulture, "{0:000}.acc", index);
                            bw = new BinaryWriter(File.Open(path, FileMode.Create));
                            totalSize = 0;
                        }

                        totalSize += length;

                        // Offset is the file's start within the current chunk. With totalSize 30
                        // and length 20, totalSize becomes 50 and the offset is 50 - 20 = 30.
                        CompactedFile compactedFile = new CompactedFile(index, totalSize - length, length, readLength);
                        // The key is the path relative to the content folder, in upper case and with
                        // backslashes (the platform's listing may give other separators), which is
                        // how Get builds its lookup key. A duplicate key makes Hashtable.Add
                        // throw ArgumentException, which is wrapped below.
                        routingTable.Add(fileName.ToUpperInvariant().Replace(contentPath.ToUpperInvariant(), string.Empty).Replace(Path.DirectorySeparatorChar, '\\').TrimStart('\\'), compactedFile);

                        while (length > 0)
                        {
                            byte[] data = new byte[length];
                            int readCount = 0;
                            if (memoryStream == null)
                            {
                                readCount = fileStream.Read(data, 0, length);
                            }
                            else
                            {
                                readCount = memoryStream.Read(data, 0, length);
                            }
                            bw.Write(data);
                            length -= readCount;
                        }
                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                        }
                        fileStream.Close();
                    }
                }
                // The last chunk is closed before the table is written.
                bw.Close();

                // The table is serialized with BinaryFormatter and then gzipped into table.acc.
                // Readers bind through MappingTableBinder, so the table may contain only Hashtable
                // and CompactedFile instances.
                BinaryFormatter formatter = new BinaryFormatter();
                FileStream table = new FileStream(contentPath + "table.acc", FileMode.Create);
                MemoryStream ms = new MemoryStream();
                formatter.Serialize(ms, routingTable);

                GZipStream stream = new GZipStream(table, CompressionMode.Compress, true);
                length = (int)ms.Length;
                ms.Seek(0, SeekOrigin.Begin);
                while (length > 0)
                {
                    byte[] data = new byte[length];
                    int readCount = ms.Read(data, 0, length);
                    stream.Write(data, 0, readCount);
                    length -= readCount;
                }
                stream.Close();

                ms.Close();
                table.Close();
            }
            catch (UnauthorizedAccessException uaex)
            {
                throw new ContentSerializationException("Error while creating the content file structure and the mapping table.", uaex);
            }
            catch (SecurityException sex)
            {
                throw new ContentSerializationException("Error while creating the content file structure and the mapping table.", sex);
            }
            catch (ArgumentException aex)
            {
                throw new ContentSerializationException("Error while creating the content file structure and the mapping table.", aex);
            }
            catch (IOException ioex)
            {
                throw new ContentSerializationException("Error while creating the content file structure and the mapping table.", ioex);
            }
            catch (Exception ex)
            {
                throw new ContentSerializationException("Error while creating the content file structure and the mapping table.", ex);
            }
        }

        /// <summary>
        /// Unpack a set of the file.
        /// </summary>
        /// <param name="tableFile">A set of the file.</param>
        public static void Decompress(string tableFile)
        {
            // Rewrites every file listed in the table into the folder that holds the table,
            // overwriting existing files. Each file is read back through Get.
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder limits deserialization to the two types a mapping table contains.
                formatter.Binder = new MappingTableBinder();

                FileStream fs = new FileStream(tableFile, FileMode.Open, FileAccess.Read);
                GZipStream stream = new GZipStream(fs, CompressionMode.Decompress, true);
                MemoryStream ms = new MemoryStream();
                // The decompressed table is copied one byte at a time into memory before it is
                // deserialized.
                byte[] buffer = new byte[1];
                while (stream.Read(buffer, 0, 1) > 0)
                {
                    ms.WriteByte(buffer[0]);
                }
                ms.Seek(0, SeekOrigin.Begin);
                Hashtable mappingTable = (Hashtable)formatter.Deserialize(ms);

                fs.Close();
                stream.Close();
                ms.Close();

                // The destination is the text before "table.acc". If tableFile lacks that name,
                // IndexOf returns -1 and Substring throws, which is wrapped.
                string destinationFile = tableFile.Substring(0, tableFile.IndexOf("table.acc"));
                foreach (string key in mappingTable.Keys)
                {
                    string filePath = destinationFile + key;
                    // Keys come from the table file. A key containing ".." that resolves outside
                    // the folder is rejected before anything is written.
                    if (!IsInsideFolder(destinationFile, filePath))
                    {
                        throw new ContentDeserializationException("The mapping table references a file outside the content folder: " + key);
                    }

                    // Get applies the hybrid setting, so in hybrid mode a loose file found in
                    // AdditionalContentPath is written instead of the chunk content.
                    ms = Get(filePath);
                    // The path must contain a backslash, otherwise LastIndexOf returns -1 and
                    // Substring throws.
                    string fileDestination = filePath.Substring(0, filePath.LastIndexOf(@"\"));
                    if (!Directory.Exists(fileDestination))
                    {
                        Directory.CreateDirectory(fileDestination);
                    }
                    fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);

                    ms.WriteTo(fs);
                    ms.Close();
                    fs.Close();
                }
            }
            catch (UnauthorizedAccessException uaex)
            {
                throw new ContentDeserializationException("Error while decompressing " + tableFile, uaex);
            }
            catch (SecurityException sex)
            {
                throw new ContentDeserializationException("Error while decompressing " + tableFile, sex);
            }
            catch (ArgumentException aex)
            {
                throw new ContentDeserializationException("Error while decompressing " + tableFile, aex);
            }
            catch (IOException ioex)
            {
                throw new ContentDeserializationException("Error while decompressing " + tableFile, ioex);
            }
            catch (Exception ex)
            {
                throw new ContentDeserializationException("Error while decompressing " + tableFile, ex);
            }
        }

        /// <summary>
        /// Tell whether a path resolves to a location inside the given folder.
        /// </summary>
        /// <param name="folder">Base folder, may be empty or relative.</param>
        /// <param name="path">Path to check.</param>
        /// <returns>True if the path is inside the folder.</returns>
        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator keeps "C:\content" from matching "C:\content2\x".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            // The comparison ignores case, in line with Windows paths.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Return the set of the file from the cache.
        /// </summary>
        /// <param name="filePath">File path of a set of file.</param>
        /// <returns>MemoryStream of a set of file.</returns>
        public static MemoryStream Get(string filePath)
        {
            // Returns the whole file in memory. The content root is worked out from filePath
            // itself, from its \PDA, \D and \COMMON segments.
            try
            {
                string contentPath = filePath;

                // Everything from the last "\PDA" onward is dropped before the root is searched
                // for.
                if (contentPath.LastIndexOf(@"\PDA", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    contentPath = contentPath.Remove(contentPath.LastIndexOf(@"\PDA", StringComparison.OrdinalIgnoreCase));
                }

                string assetPath = contentPath;

                if (assetPath.LastIndexOf(@"\D", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Walks the \D segments from the right. A segment after the last \COMMON that
                    // is not of the form backslash, D, two characters, backslash (as in "\Dxy\")
                    // is cut off and the search repeats.
                    while (assetPath.LastIndexOf(@"\D", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        int lastdashD = assetPath.LastIndexOf(@"\D", StringComparison.OrdinalIgnoreCase);
                        int dashCommon = assetPath.LastIndexOf(@"\COMMON", StringComparison.OrdinalIgnoreCase);

                        if (assetPath.Length > (lastdashD + 4) && assetPath.Substring(lastdashD + 4, 1) != @"\" && lastdashD > dashCommon)
                        {
                            assetPath = assetPath.Remove(lastdashD);
                        }
                        else
                        {
                            // The root ends just after the backslash of the matched \D segment, or
                            // of \COMMON when that comes later in the path.
                            if (lastdashD > dashCommon)
                            {
                                contentPath = contentPath.Substring(0, lastdashD + 1);
                            }
                            else
                            {
                                contentPath = contentPath.Substring(0, dashCommon + 1);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Without any \D, the root ends at the backslash before the last \COMMON. If
                    // there is no \COMMON either, -1 + 1 gives an empty root.
                    contentPath = contentPath.Substring(0, assetPath.LastIndexOf(@"\COMMON", StringComparison.OrdinalIgnoreCase) + 1);
                }

                // The key is built the same way as in Create: relative to the root and in upper
                // case.
                string mappingTableKey = filePath.ToUpperInvariant().Replace(contentPath.ToUpperInvariant(), string.Empty);

                string additionalContentPath = ConfigurationManager.AppSettings["AdditionalContentPath"];
                string compactedContent = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
                // Hybrid mode applies only when both settings are present and the mode is
                // "hybrid". A loose file then takes precedence over the chunked copy.
                if (!string.IsNullOrEmpty(additionalContentPath) && !string.IsNullOrEmpty(compactedContent) && compactedContent.Equals("hybrid", StringComparison.OrdinalIgnoreCase))
                {
                    if (contentPath.EndsWith(@"\") && !additionalContentPath.EndsWith(@"\"))
                    {
                        additionalContentPath += @"\";
                    }
                    // The substituted path is upper case, so the loose lookup relies on a
                    // case-insensitive file system.
                    string filePathFromUncompressedContent = filePath.ToUpperInvariant().Replace(contentPath.ToUpperInvariant(), additionalContentPath);
                    if (File.Exists(filePathFromUncompressedContent))
                    {
                        FileStream fileStream = new FileStream(filePathFromUncompressedContent, FileMode.Open, FileAccess.Read);

                        MemoryStream memoryStreamUncompressed = new MemoryStream();
                        // Setting the length and reading into GetBuffer fills the stream without a
                        // second copy. Position stays at 0.
                        memoryStreamUncompressed.SetLength(fileStream.Length);
                        fileStream.Read(memoryStreamUncompressed.GetBuffer(), 0, (int)fileStream.Length);
                        fileStream.Close();
                        return memoryStreamUncompressed;
                    }
                }

                // The table is loaded once per process, from the contentPath of the first call.
                CompactedFile mappingTableValue = MappingTableCache.Instance.GetTableItem(mappingTableKey, contentPath);

                string path = contentPath + string.Format(CultureInfo.InvariantCulture, "{0:000}.acc", mappingTableValue.FileIndex);

                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[mappingTableValue.Length];
                // The entry's bytes sit at Offset inside chunk FileIndex.
                fs.Seek(mappingTableValue.Offset, SeekOrigin.Begin);
                fs.Read(buffer, 0, mappingTableValue.Length);
                fs.Close();

                if (filePath.EndsWith(".ai", StringComparison.OrdinalIgnoreCase) || filePath.EndsWith(".di", StringComparison.OrdinalIgnoreCase))
                {
                    MemoryStream memoryStreamCompress = new MemoryStream(buffer);
                    GZipStream compressionStream = new GZipStream(memoryStreamCompress, CompressionMode.Decompress, true);
                    // The output buffer is sized from the UncompressedLength recorded by Create.
                    buffer = new byte[mappingTableValue.UncompressedLength];
                    int totalRead = 0;
                    int readCount;
                    while (totalRead < buffer.Length && (readCount = compressionStream.Read(buffer, totalRead, buffer.Length - totalRead)) > 0)
                    {
                        totalRead += readCount;
                    }
                    memoryStreamCompress.Close();
                    compressionStream.Close();
                }

                return new MemoryStream(buffer);
            }
            catch (UnauthorizedAccessException uaex)
            {
                throw new ContentDeserializationException("Error while accessing the content file " + filePath, uaex);
            }
            catch (SecurityException sex)
            {
                throw new ContentDeserializationException("Error while accessing the content file " + filePath, sex);
            }
            catch (ArgumentException aex)
            {
                throw new ContentDeserializationException("Error while accessing the content file " + filePath, aex);
            }
            catch (IOException ioex)
            {
                throw new ContentDeserializationException("Error while accessing the content file " + filePath, ioex);
            }
            catch (Exception ex)
            {
                throw new ContentDeserializationException("Error while accessing the content file " + filePath, ex);
            }
        }
    }
}
