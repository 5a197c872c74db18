/*
 * Defines the serializable objects that the free-dialogue processor returns to the page.
 * DialogueItem is one step of the dialogue, carrying the computer lines (ActorReplyResource), the
 * vocabulary and the suggestions. ScriptItem is one line of the transcript built for getScript.
 * PreviousInfo is kept in processor state to detect when the same item is presented twice in a
 * row. Each collection's order and each Index are set by the processor as it builds the objects.
 */
using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning.FreeDialogue;

namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
    #region DialogueItem class
    /// <summary>
    /// This class holds the data of the Free dialogue presentation.
    /// </summary>
    [Serializable]
    public class DialogueItem
    {
         /// <summary>
        /// Gets or sets the sub activity index.
        /// </summary>
        public int SubActivityIndex { get; set; }

        /// <summary>
        /// Gets or sets the dialogue item index.
        /// </summary>
        public int DialogueItemIndex { get; set; }

        /// <summary>
        /// Gets or sets the pattern index.
        /// </summary>
        public int PatternIndex { get; set; }

        /// <summary>
        /// Gets or sets the questions.
        /// </summary>
        public Collection<ActorReplyResource> Questions { get; set; }

        /// <summary>
        /// gets or sets the vocabulary.
        /// </summary>
        public string Vocabulary { get; set; }

        /// <summary>
        /// Gets or sets the collection of suggestions.
        /// </summary>
        public Collection<SuggestionItem> Suggestions { get; set; }

        /// <summary>
        /// Set to true by the processor when UserReplyCount reaches LimitReplyCount; it stays false
        /// for the end item built for (-2, -2).
        /// </summary>
        public bool HasSuggestionByMachineCheck { get; set; }
    }
    #endregion

    #region ActorReplyResource class
    /// <summary>
    /// One displayed computer line; the processor fills actor, picture, audio and HTML text from an
    /// ActorReply, while the closing marker from GetEndAnswer carries only Index and
    /// IsTheLastSentence.
    /// </summary>
    [Serializable]
    public class ActorReplyResource
    {
        #region Properties
        public string BackgroundImage { get; set; }
        public string AudioMedium { get; set; }
        public string MessageText { get; set; }
        public string MessageHelpWord { get; set; }

        public string ActorFirstName { get; set; }
        public string ActorLastName { get; set; }
        public string ActorRole { get; set; }
        public string ActorPicture { get; set; }
        /// <summary>
        /// Integer value of the ActorType enum, for example the OverSender value used for narrator
        /// lines.
        /// </summary>
        public int ActorType { get; set; }
        /// <summary>
        /// Display position within DialogueItem.Questions; the processor numbers the lines
        /// consecutively from 0 across the previous answer's lines and the item's questions.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// True only on the closing marker that ends the dialogue.
        /// </summary>
        public bool IsTheLastSentence { get; set; }
        #endregion
    }
    #endregion


    /// <summary>
    /// The sub-activity and item last presented; the processor compares them with the next request
    /// to tell a repeated item from a new one.
    /// </summary>
    [Serializable]
    public class PreviousInfo
    {
        #region properties
        public int PreviousSubActivityIndex
        {
            get { return _previousSubActivityIndex; }
            set { _previousSubActivityIndex = value; }
        }

        public int PreviousSubItemIndex
        {
            get { return _previousSubItemIndex; }
            set { _previousSubItemIndex = value; }
        }
        #endregion

        /// <summary>
        /// Both start at -1, the value a fresh PreviousInfo holds before any item has been
        /// presented; the processor replaces the whole object after each presentation.
        /// </summary>
        public int _previousSubActivityIndex = -1;
        public int _previousSubItemIndex = -1;
    }

    #region ScriptItem class   
    /// <summary>
    /// This class holds the script item data.
    /// </summary>
    [Serializable]
    public class ScriptItem
    {
        #region ScriptItem methods
        /// <summary>
        /// Gets or sets the item type.
        /// </summary>
        public string ItemType { get; set; }

        /// <summary>
        /// Gets or sets the curves.
        /// </summary>
        public string[] Curves { get; set; }

        /// <summary>
        /// Gets or sets the sound data id.
        /// </summary>
        public string SoundDataId { get; set; }

        /// <summary>
        /// Gets or sets the audio media.
        /// </summary>
        public string AudioUrl { get; set; }

        /// <summary>
        /// Gets or sets the image url.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the help word for text.
        /// </summary>
        public string HelpWordText { get; set; }

        /// <summary>
        /// Gets or sets the history id.
        /// </summary>
        public int HistoryId
        {
            get { return _historyId; }
            set { _historyId = value; }
        }

        /// <summary>
        /// HistoryId reads -1 until a value is assigned.
        /// </summary>
        private int _historyId = -1;
        #endregion
    }
    #endregion

    #region SuggestionItem class
    /// <summary>
    /// Hoders the suggestion data.
    /// </summary>
    [Serializable]
    public class SuggestionItem
    {
        #region Sugestion properties
        /// <summary>
        /// Gets or sets the medium resource.
        /// </summary>
        public string MediumResouce { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
        #endregion
    }
    #endregion

}
