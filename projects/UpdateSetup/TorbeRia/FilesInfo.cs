using System;
using System.Collections.Generic;

using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace TorbeRia
{
    public class FilesInfo
    {
        // Limite la désérialisation aux seuls types attendus dans le fichier d'infos
        private sealed class CabFilesBinder : SerializationBinder
        {
            /// <summary>
            /// Only these index types may be bound; any other type named in the stream makes
            /// deserialization throw before an object is built.
            /// </summary>
            private static readonly Type[] AllowedTypes = new Type[]
            {
                typeof(CabFiles),
                typeof(CabFileInfo),
                typeof(CabFileInfo[]),
                typeof(Collection<CabFileInfo>),
                typeof(List<CabFileInfo>)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Unresolvable names return null instead of throwing here, so they reach the same
                // rejection as unlisted types.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null)
                {
                    foreach (Type allowed in AllowedTypes)
                    {
                        if (allowed == type)
                            return type;
                    }
                }
                throw new SerializationException("Type non autorisé : " + typeName);
            }
        }

        public static bool SaveFilesInfos(CabFiles cf, string strFilesInfo)
        {
            try
            {
                // FileMode.Create truncates an existing index file.
                Stream fileStreamPath = File.Open(strFilesInfo, FileMode.Create, FileAccess.ReadWrite);
                BinaryFormatter formData = new BinaryFormatter();
                formData.Serialize(fileStreamPath, cf);
                // If Serialize throws, this Close is skipped and the file handle stays open until
                // finalization.
                fileStreamPath.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public static CabFiles LoadFilesContent(string strFilesInfo)
        {
            CabFiles cf = null;
            try
            {
                Stream fileStreamPath = File.Open(strFilesInfo, FileMode.Open, FileAccess.Read);
                BinaryFormatter formData = new BinaryFormatter();
                // The binder is set only on load; saving writes whatever types CabFiles holds.
                formData.Binder = new CabFilesBinder();
                cf = (CabFiles)formData.Deserialize(fileStreamPath);
                fileStreamPath.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return cf;
        }

        //Recherche récursive de tous les fichiers en comptant le nombre
        public static void FindDirectoryFilesNumber(string strRootFolder, string strRoot, ref int iNbFiles)
        {
            DirectoryInfo root = new DirectoryInfo(strRoot);
            FileInfo[] files = root.GetFiles("*.*");
            for (int index = 0; index < files.Length; index++)
            {
                iNbFiles++;
            }
            DirectoryInfo[] folders = root.GetDirectories();
            for (int index = 0; index < folders.Length; index++)
            {
                // Subfolder paths are built by appending a backslash, so strRoot must already end
                // with one.
                FindDirectoryFilesNumber(strRootFolder, strRoot + folders[index].Name
                    + @"\", ref iNbFiles);
            }
        }

        //Recherche récursive de tous les fichiers
        public static void FindDirectory(ref BackgroundWorker worker, string strRootFolder, string strRoot, ref FileStream outFile, ref CabFiles cf, ref long i64TotalBytes, ref int iIndex, int iNbFiles)
        {
            DirectoryInfo root = new DirectoryInfo(strRoot);
            FileInfo[] files = root.GetFiles("*.*");

            try
            {
                //On boucle sur tous les fichiers du répertoire sans manipuler
                for (int index = 0; index < files.Length; index++)
                {
                    iIndex++;
                    // iNbFiles of zero throws DivideByZeroException; with 1,000 files the 250th
                    // file reports 25.
                    worker.ReportProgress((iIndex * 100 / iNbFiles));
                    // This concatenates root's text with the name and no separator, so it relies
                    // on strRoot ending in a backslash.
                    string strFilePath = root + files[index].Name;
                    FileStream inFile = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                    // Read file in 32MB buffers. (Arbitrary)
                    int i32TotalBuffer = 32000000;
                    // A 70,000,000-byte file gives 2 full chunks plus a remainder, so 3; an empty
                    // file gives 0 chunks and no index entry.
                    int numBuffers = (int)(inFile.Length / i32TotalBuffer);

                    if (inFile.Length % (i32TotalBuffer) != 0)
                        numBuffers++;

                    //Pour chaque buffer, on compresse et on envoie dans le fichier
                    for (int indexBuffer = 0; indexBuffer < numBuffers; indexBuffer++)
                    {
                        int i32BufferCount = i32TotalBuffer;
                        int i32DecompressedBufferCount = i32TotalBuffer;
                        // The long cast keeps the product from overflowing int once the chunk
                        // index reaches 68.
                        if ((long)(indexBuffer + 1) * i32TotalBuffer > inFile.Length)
                        {
                            // Last buffer, just use the rest
                            i32BufferCount = (int)(inFile.Length - (long)indexBuffer * i32TotalBuffer);
                            i32DecompressedBufferCount = i32BufferCount;
                        }

                        //On utilise MemoryStream pour pouvoir compresser le fichier
                        MemoryStream zipStream = new MemoryStream();
                        //On utilise directement la classe GZipStream sur la MemoryStream
                        GZipStream compressedzipStream = new GZipStream(zipStream, CompressionMode.Compress, true);

                        // Read may return fewer bytes than asked, so reading repeats until the
                        // whole chunk is consumed.
                        while (i32DecompressedBufferCount > 0)
                        {
                            byte[] thisBuffer = new byte[i32DecompressedBufferCount];
                            int i32DecompressedSize = inFile.Read(thisBuffer, 0, i32DecompressedBufferCount);
                            // Compress
                            compressedzipStream.Write(thisBuffer, 0, i32DecompressedSize);
                            i32DecompressedBufferCount -= i32DecompressedSize;
                        }

                        // Closing flushes the gzip trailer; leaveOpen true keeps zipStream usable
                        // so its length and bytes can be read.
                        compressedzipStream.Close();
                        i32DecompressedBufferCount = (int)zipStream.Length;

                        //On stocke les infos du fichier dans la classe
                        CabFileInfo cfi = new CabFileInfo();
                        cfi._FileName = files[index].Name;
                        // Only the leading root folder and the trailing file name are removed, so
                        // the folder path in between is kept as is.
                        cfi._RelativePath = strFilePath.StartsWith(strRootFolder, StringComparison.Ordinal) ? strFilePath.Substring(strRootFolder.Length) : strFilePath;
                        cfi._RelativePath = cfi._RelativePath.Substring(0, cfi._RelativePath.Length - files[index].Name.Length);
                        // Offsets are cumulative across the whole recursion because i64TotalBytes
                        // is passed by ref.
                        cfi._FileBegin = i64TotalBytes;
                        cfi._CompressedFileLength = i32DecompressedBufferCount;
                        cfi._OriginalFileLength = i32BufferCount;

                        //On ajoute le fichier compressé à la liste complète
                        cf._CabFileInfoArray.Add(cfi);

                        //On incrémente le nombre total d'octets contenu dans le fichier compressé cab
                        i64TotalBytes += cfi._CompressedFileLength;

                        //On écrit dans le fichier compressé le buffer
                        zipStream.Seek(0, SeekOrigin.Begin);
                        // The compressed byte count is spent down as the chunk is copied, so it
                        // must be stored in the entry first.
                        while (i32DecompressedBufferCount > 0)
                        {
                            byte[] thisBuffer = new byte[i32DecompressedBufferCount];
                            int i32DecompressedSize = zipStream.Read(thisBuffer, 0, i32DecompressedBufferCount);
                            outFile.Write(thisBuffer, 0, i32DecompressedSize);
                            i32DecompressedBufferCount -= i32DecompressedSize;
                        }

                        //On ferme la mémoire tampon de compression
                        zipStream.Close();
                    }

                    //On ferme le fichier qu'on vient de stocker dans le fichier compressé.
                    inFile.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //On va visiter et écrire dans notre fichier cab tous les fichiers habitant ce répertoire récursivement.
            DirectoryInfo[] folders = root.GetDirectories();
            // Files of a folder are packed before its subfolders, so bundle order is depth-first.
            for (int index = 0; index < folders.Length; index++)
            {
                FindDirectory(ref worker, strRootFolder, strRoot + folders[index].Name
                    + @"\", ref outFile, ref cf, ref i64TotalBytes, ref iIndex, iNbFiles);
            }
        }
    }
}
