using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlaying
{
    /// <summary>
    /// TMM SubActivityRolePlaying
    /// SubActivity type RolePlaying for exercise
    /// </summary>
    /// <remarks>
    /// Contains:
    ///   -index of the recoItem
    ///   -index of the script paragraph
    ///   -locutions separators<br/>
    /// </remarks>
    public class SubActivityRolePlaying : SubActivity
    {
        /// <summary>
        /// the index of the recoItem compare to the paragraph selected
        /// </summary>
        private int _recoItemIndex;
        /// <summary>
        /// The position of the reco item within the paragraph that ScriptParagraphIndex selects.
        /// Both values default to 0.
        /// </summary>
        public int RecoItemIndex
        {
            get { return _recoItemIndex; }
            set { _recoItemIndex = value; }
        }
        /// <summary>
        /// the position of the ScriptParagraphUtilIndex compare to all
        /// paragraphs
        /// </summary>
        private int _scriptParagraphIndex;
        /// <summary>
        /// This is a position in the activity's ScriptParagraphs collection.
        /// </summary>
        public int ScriptParagraphIndex
        {
            get { return _scriptParagraphIndex; }
            set { _scriptParagraphIndex = value; }
        }
        /// <summary>
        /// Separates locutions in the script text. The localized form is the one used for the
        /// translated text.
        /// </summary>
        private string _locutionsSeparator;
        [DataMember]
        public string LocutionsSeparator
        {
            get { return _locutionsSeparator; }
            set { _locutionsSeparator = value; }
        }
        private string _localizedLocutionsSeparator;
        [DataMember]
        public string LocalizedLocutionsSeparator
        {
            get { return _localizedLocutionsSeparator; }
            set { _localizedLocutionsSeparator = value; }
        }

    }
}
