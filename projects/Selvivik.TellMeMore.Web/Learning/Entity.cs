/*
 * Holds two serializable data holders for the free-dialogue screens: a copy of one recorded user
 * reply, which the processor keeps in its state between callbacks, and the context data (images,
 * icon, text, audio) of an activity.
 */
using System;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning.FreeDialogue;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.Types;

using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    #region AnswerFreeDialogueItemEntity class
    /// <summary>
    ///     class holdings the item reply answer for history.
    /// </summary>
    [Serializable]
    public class AnswerFreeDialogueItemEntity
    {
        #region Construction methods
        /// <summary>
        /// Copies the five reply fields from item, which must not be null;
        /// ConvertPresentationItemToDialogueItem in the processor performs the reverse copy.
        /// </summary>
        public AnswerFreeDialogueItemEntity(AnswerFreeDialogueItem item)
        {
            this.ItemIndex = item.ItemIndex;
            this.PatternIndex = item.PatternIndex;
            this.Score = item.Score;
            this.SoundDataId = item.SoundDataId;
            // Kept as an int here and cast back to RecoThreshold when converted back, so the two
            // casts must stay matched.
            this.Threshold = (int)item.Threshold;
        }
        #endregion

        #region Properties
        public int ItemIndex { get; set; }
        public int PatternIndex { get; set; }
        public int Score { get; set; }
        public SelvivikId SoundDataId { get; set; }
        public int Threshold { get; set; }
        #endregion
    }
    #endregion

    #region ContextEntity class
    /// <summary>
    ///     Holds the context data of the activity.
    /// </summary>
    [Serializable]
    public class ContextEntity
    {
        public string BackgroundImage { get; set; }
        public string ForegroundImage { get; set; }
        public string Icon { get; set; }
        public string Text { get; set; }
        public string AudioMedium { get; set; }
        public string TextHelpWord { get; set; }
    }
    #endregion
}
