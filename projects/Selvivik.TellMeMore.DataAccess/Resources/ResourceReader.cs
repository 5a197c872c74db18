/*
 * Builds a resource file path from a base path, the ResourcesPath setting, the owner type and the
 * language, then deserializes that file into a ResourceElementCollection. It returns null when the
 * file doesn't exist and wraps any read or deserialization failure in a DataAccessException.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Resources.Types;

namespace Selvivik.TellMeMore.DataAccess.Resources {
	public class ResourceReader {
		public static ResourceElementCollection LoadResources(string path, CacheSearch search, string languageId) {
			ResourceElementCollection resourceCollection = null;
			FileStream fs = null;
			XmlSerializer resourceSerializer = null;
			TextReader resourceFileReader = null;
			string filename = path + ConfigurationManager.AppSettings["ResourcesPath"];
			// With base "C:\Site\Resources\", language fr-FR and name X: Global gives
			// "fr-FR\Global.xml", Teaching gives "fr-FR\X.xml", Host gives
			// "Hosts\X\Host_fr-FR.xml", and Client gives "Clients\X\Client_fr-FR.xml".
			switch (search.Owner) {
				case OwnerType.Global:
					filename += languageId + "\\Global.xml";
					break;
				case OwnerType.Teaching:
					filename = filename + languageId + "\\" + search.Name + ".xml";
					break;
				case OwnerType.Host:
					filename = filename + "Hosts\\" + search.Name + "\\Host_" + languageId + ".xml";
					break;
				case OwnerType.Client:
					filename = filename + "Clients\\" + search.Name + "\\Client_" + languageId + ".xml";
					break;
			}
			try {
				// For any other owner the path stays a directory, File.Exists returns false, and
				// the method returns null.
				if (File.Exists(filename)) {
					fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
					resourceSerializer = new XmlSerializer(typeof(ResourceElementCollection));
					resourceCollection =
						(ResourceElementCollection)
						resourceSerializer.Deserialize(resourceFileReader = new StreamReader(fs));
				}
			} catch (Exception exception) {
				throw new DataAccessException(filename + " was not found or cannot deserialize.", exception);
			} finally {
				resourceSerializer = null;
				if (resourceFileReader != null) {
					resourceFileReader.Close();
					resourceFileReader.Dispose();
				}
				resourceFileReader = null;
				if (fs != null)
					fs.Dispose();
				fs = null;
			}
			return resourceCollection;
		}
	}
}
