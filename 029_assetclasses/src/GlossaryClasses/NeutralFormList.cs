using System;
using System.Collections;

#region Selvivik.EditorialContent.Exploitation.GlossaryClasses
namespace Selvivik.EditorialContent.Exploitation.GlossaryClasses
{
    /// <summary>
    /// Neutral forms of a glossary.
    /// </summary>
    [Serializable]
    public class NeutralFormList
    {
        // Fields
        private Hashtable _neutralFormCollection;
        private Hashtable _reversedList;

        /// <summary>
        /// NeutralForm per id.
        /// </summary>
        public Hashtable NeutralFormCollection
        {
            get { return _neutralFormCollection; }
        }

        /// <summary>
        /// Neutral form id per sound id.
        /// </summary>
        public Hashtable ReversedList
        {
            get { return _reversedList; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public NeutralFormList()
        {
            _neutralFormCollection = new Hashtable();
            _reversedList = new Hashtable();
        }
    }
}
#endregion
