/*
 * Parameters that open the free-mode glossary on an explicit list of word ids for one course
 * language. Words starts as an empty collection and CourseLanguage as an empty string.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// Activity parameter that opens the free-mode glossary on a given list of words.
    /// </summary>
    [Serializable]
    public class ListOfWords : ActivityParameters
    {
        private string _courseLanguage;
        private Collection<SelvivikId> _words;

        public string CourseLanguage
        {
            get { return _courseLanguage; }
            set { _courseLanguage = value; }
        }

        public Collection<SelvivikId> Words
        {
            get { return _words; }
            set { _words = value; }
        }

        public ListOfWords()
        {
            _courseLanguage = string.Empty;
            _words = new Collection<SelvivikId>();
        }
    }
}
