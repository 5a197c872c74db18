/*
 * Pairs a LibraryLevel with the name shown for it, as used in the level list of
 * ActivityConjugatedVerbs.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A library level with the localized name shown for it.
    /// </summary>
    [DataContract]
    public class LibraryLevelName
    {
        private LibraryLevel _libraryLevel;

        private string _levelName;

        [DataMember]
        public LibraryLevel LibraryLevel
        {
            get { return _libraryLevel; }
            set { _libraryLevel = value; }
        }

        [DataMember]
        public string LevelName
        {
            get { return _levelName; }
            set { _levelName = value; }
        }

        /// <summary>
        /// This is the only constructor, so callers must supply both values; levelName is stored
        /// exactly as given, including null.
        /// </summary>
        public LibraryLevelName(LibraryLevel libraryLevel, string levelName)
        {
            _libraryLevel = libraryLevel;
            _levelName = levelName;
        }
    }
}
