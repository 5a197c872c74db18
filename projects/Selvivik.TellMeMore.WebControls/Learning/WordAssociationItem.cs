/*
 * A drag-and-drop word-association item that turns its answer state into two CSS classes just
 * before rendering. OnPreRender picks UserAnswerCss and CssClass from State, then runs the base
 * pre-render. DestinationIndex is sent to the client as destinationIndex.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.Utility;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	[ClientScriptResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociationItemBehavior",
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationItem.Script.WordAssociationItemBehavior.js"
	)]
	[PartialSerializable("Selvivik.TellMeMore.WebControls.dll")]
    [ToolboxData("<{0}:WordAssociationItem runat=server></{0}:WordAssociationItem>")]
    [HtmlTemplateResource(
		"Selvivik.TellMeMore.WebControls.Learning.WordAssociation.WordAssociationItem.Html.WordAssociationItem.htm",
		"Selvivik.TellMeMore.WebControls"
	)]
	public class WordAssociationItem : DragAndDropItem
	{
		/// <summary>
		/// Defaults to -1 and is sent to the client as is until a value is assigned.
		/// </summary>
		private int _destinationIndex = -1;
		/// <summary>
		/// Initialised to the shadow class. OnPreRender keeps that class for Initial and Bad and
		/// replaces it for the other listed states.
		/// </summary>
		private string _userAnswerCss = CSSCLASS_COMPUTER_USER_ANSWER_AREA;

		private const string CSSCLASS_COMPUTER_USER_ANSWER_AREA = "answerAreaShadow";
        private const string CSSCLASS_CORRECT_USER_ANSWER = "answerDrop"; 
        private const string CSSCLASS_USER_ANSWER = "answerDrag";

        private const string CSSCLASS_USER_ANSWER_ITEM_INITIAL = "initial";
        private const string CSSCLASS_USER_ANSWER_ITEM_DIRTY = "dirty";
        private const string CSSCLASS_USER_ANSWER_ITEM_BAD = "bad";
        private const string CSSCLASS_USER_ANSWER_ITEM_GOOD = "good";
        private const string CSSCLASS_USER_ANSWER_ITEM_FINISHED = "finished";

		[PartialSerializable, ExtenderControlProperty, ClientPropertyName("destinationIndex")]
		public int DestinationIndex
		{
			get
			{
				return _destinationIndex;
			}
			set
			{
				_destinationIndex = value;
			}
		}

        public string UserAnswerCss
        {
            get
            {
                return _userAnswerCss;
            }
            set
            {
                _userAnswerCss = value;
            }
		}

        protected override void OnPreRender(EventArgs e)
        {
            // Initial gives answerAreaShadow/initial, Solution gives answerDrop/dirty, Bad gives
            // answerAreaShadow/bad, Good gives answerDrag/good, and Finished gives
            // answerDrag/finished. Any other state leaves both classes as they were.
            switch ((StateType)State)
            {
                case StateType.Initial:
                    UserAnswerCss = CSSCLASS_COMPUTER_USER_ANSWER_AREA;
                    CssClass = CSSCLASS_USER_ANSWER_ITEM_INITIAL;
                    break;
                case StateType.Solution:
                    UserAnswerCss = CSSCLASS_CORRECT_USER_ANSWER;
                    CssClass = CSSCLASS_USER_ANSWER_ITEM_DIRTY;
                    break;
				case StateType.Bad:
					UserAnswerCss = CSSCLASS_COMPUTER_USER_ANSWER_AREA;
					CssClass = CSSCLASS_USER_ANSWER_ITEM_BAD;
					break;
				case StateType.Good:
                    UserAnswerCss = CSSCLASS_USER_ANSWER;
					CssClass = CSSCLASS_USER_ANSWER_ITEM_GOOD;
					break;
				case StateType.Finished:
                    UserAnswerCss = CSSCLASS_USER_ANSWER;
					CssClass = CSSCLASS_USER_ANSWER_ITEM_FINISHED;
					break;
			}

			// Runs after the classes are set, so the base pre-render sees the classes for the
			// current state.
			base.OnPreRender(e);
		}
	}
}
