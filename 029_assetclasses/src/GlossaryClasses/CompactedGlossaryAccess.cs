using System;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Reads the sounds and translations of a glossary from its data file (glossary.acc).
    /// </summary>
    public static class CompactedGlossaryAccess
    {
        /// <summary>
        /// Name of the data file of a glossary.
        /// </summary>
        private const string GlossaryFile = "glossary.acc";

        /// <summary>
        /// Read the sound stored at the given place of the glossary data.
        /// </summary>
        /// <param name="begin">Offset of the sound (NeutralForm.SoundBegin).</param>
        /// <param name="size">Size of the sound (NeutralForm.SoundSize).</param>
        /// <param name="glossaryPath">Folder of the glossary, ending with a backslash.</param>
        /// <param name="contentPath">Root of the content.</param>
        /// <returns>The sound.</returns>
        public static Sound GetSound(int begin, int size, string glossaryPath, string contentPath)
        {
            return (Sound)Read(begin, size, glossaryPath, contentPath);
        }

        /// <summary>
        /// Read the translations stored at the given place of the glossary data.
        /// </summary>
        /// <param name="begin">Offset of the translations (NeutralForm.TranslationBegin).</param>
        /// <param name="size">Size of the translations (NeutralForm.TranslationSize).</param>
        /// <param name="glossaryPath">Folder of the glossary, ending with a backslash.</param>
        /// <param name="contentPath">Root of the content.</param>
        /// <returns>The translations.</returns>
        public static TranslationDictionary GetTranslation(int begin, int size, string glossaryPath, string contentPath)
        {
            return (TranslationDictionary)Read(begin, size, glossaryPath, contentPath);
        }

        /// <summary>
        /// Deserialize the object stored from begin for size bytes in the glossary data file.
        /// </summary>
        private static object Read(int begin, int size, string glossaryPath, string contentPath)
        {
            string filePath = glossaryPath + GlossaryFile;
            try
            {
                // glossary.acc is packed in the compacted content like any other file; the same
                // setting as for the other content files decides where it is read from.
                string accessMode = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
                byte[] buffer = new byte[size];
                Stream stream;
                if (string.IsNullOrEmpty(accessMode) || accessMode.Equals("false", StringComparison.OrdinalIgnoreCase) ||
                    (accessMode.Equals("hybrid", StringComparison.OrdinalIgnoreCase) && File.Exists(filePath)))
                {
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    stream = CompactedContentAccess.Get(filePath);
                }
                try
                {
                    stream.Seek(begin, SeekOrigin.Begin);
                    int read = 0;
                    while (read < size)
                    {
                        int count = stream.Read(buffer, read, size - read);
                        if (count == 0)
                        {
                            throw new ContentDeserializationException("The glossary data ends before the requested item: " + filePath);
                        }
                        read += count;
                    }
                }
                finally
                {
                    stream.Close();
                }
                BinaryFormatter formatter = new BinaryFormatter();
                return formatter.Deserialize(new MemoryStream(buffer));
            }
            catch (ContentDeserializationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ContentDeserializationException("Error while reading the glossary data " + filePath, ex);
            }
        }
    }
}
#endregion
