/*
 * Parameters that open the free-mode glossary on one level and one topic of a course language.
 * Both ids start as SelvivikId.Empty and the language starts as an empty string.
 */
using System.Runtime.Serialization;
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// Activity parameter that opens the free-mode glossary on the words of one level and topic.
    /// </summary>
    [Serializable]
    public class LevelAndTopic : ActivityParameters
    {
        private string _courseLanguage;
        private SelvivikId _level;
        private SelvivikId _topic;

        public string CourseLanguage
        {
            get { return _courseLanguage; }
            set { _courseLanguage = value; }
        }

        public SelvivikId Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public SelvivikId Topic
        {
            get { return _topic; }
            set { _topic = value; }
        }

        public LevelAndTopic()
        {
            _courseLanguage = string.Empty;
            _level = SelvivikId.Empty;
            _topic = SelvivikId.Empty;
        }
    }
}
