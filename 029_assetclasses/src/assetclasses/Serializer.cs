using System;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Reads the content objects from their files.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Read a content object from its file, or from the compacted content.
        /// </summary>
        /// <param name="filePath">Path of the content file.</param>
        /// <returns>The content object.</returns>
        public static object DeserializeFromFile(string filePath)
        {
            // As for the media: a missing or "false" SelvivikCompactedContent setting means plain
            // files on disk; "hybrid" prefers a plain file that exists; otherwise the file is read
            // from the compacted content.
            try
            {
                string accessMode = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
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
                    BinaryFormatter formatter = new BinaryFormatter();
                    return formatter.Deserialize(stream);
                }
                finally
                {
                    stream.Close();
                }
            }
            catch (ContentDeserializationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ContentDeserializationException("Error while reading the content file " + filePath, ex);
            }
        }
    }
}
#endregion
