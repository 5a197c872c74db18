/*
 * Keeps a capped, state-stored list of pronunciation attempts and renders each attempt as a
 * PronunciationHistoryItemControl. Panel-wide settings (CSS class, target score, weak-point
 * visibility, header texts, pointer text, maximum count) are read and written through the base
 * class state accessors under fixed keys. AddItem and ClearItem change the cached Items collection
 * and write it back to state. CreateChildControls copies the panel settings onto one child control
 * per item, marks the last item with the target pointer, computes its CSS and adds it to
 * MainContainer.
 */
using System;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.Pronunciation.PronunciationHistoryPanel.Html.PronunciationHistoryPanel.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:PronunciationHistoryPanel ID=\"\" runat=\"server\"> </{0}:PronunciationHistoryPanel>")]
    public class PronunciationHistoryPanel : AjaxScriptControlBase
    {
        /// <summary>
        /// Cache for Items, filled on the first read of the getter. AddItem and ClearItem access it
        /// directly, but only after going through Items, which ensures it is filled.
        /// </summary>
        private Collection<PronunciationHistoryItem> _items;
        /// <summary>
        /// Container that receives the per-item controls built in CreateChildControls.
        /// </summary>
        private readonly PlaceHolder _mainContainer = new PlaceHolder();
        #region Properties

        public override string CssClass
        {
            get
            {
                return GetStateValue("PronunciationHistoryPanelCssclass", String.Empty);
            }
            set
            {
                SetStateValue("PronunciationHistoryPanelCssclass", value);
            }
        }

        /// <summary>
        /// Only values from 1 to 7 are stored; other values leave the previous one unchanged. The
        /// getter falls back to MinScore (1).
        /// </summary>
        public int TargetScore
        {
            get
            {
                return GetStateValue("PronunciationHistoryTargetScore", PronunciationHistoryItemControl.MinScore);
            }
            set
            {
                if (value >= PronunciationHistoryItemControl.MinScore && value <= PronunciationHistoryItemControl.MaxScore)
                {
                    SetStateValue("PronunciationHistoryTargetScore", value);
                }
            }
        }

        /// <summary>
        /// The getter falls back to true. CreateChildControls copies the value to every item
        /// control, and WeakPointTextVisible turns it into an inline style.
        /// </summary>
        public bool IsWeakPointTextVisible
        {
            get
            {
                return GetStateValue("PronunciationIsWeakPointTextVisible", true);
            }
            set
            {
                SetStateValue("PronunciationIsWeakPointTextVisible", value);
            }
        }

        public string HistoryTabText
        {
            get
            {
                return GetStateValue("PronunciationHistoryPanelHistoryTabText", String.Empty);
            }
            set
            {
                SetStateValue("PronunciationHistoryPanelHistoryTabText", value);
            }
        }

        public string HeaderColumn1Text
        {
            get
            {
                return GetStateValue("PronunciationHistoryPanelHeaderColumn1Text", String.Empty);
            }
            set
            {
                SetStateValue("PronunciationHistoryPanelHeaderColumn1Text", value);
            }
        }

        public string HeaderColumn2Text
        {
            get
            {
                return GetStateValue("PronunciationHistoryPanelHeaderColumn2Text", String.Empty);
            }
            set
            {
                SetStateValue("PronunciationHistoryPanelHeaderColumn2Text", value);
            }
        }

        public string HeaderColumn3Text
        {
            get
            {
                return GetStateValue("PronunciationHistoryPanelHeaderColumn3Text", String.Empty);
            }
            set
            {
                SetStateValue("PronunciationHistoryPanelHeaderColumn3Text", value);
            }
        }

        /// <summary>
        /// Cached in _items after the first read. The setter stores the value in state and also
        /// replaces the cache. AddItem and ClearItem change the cached instance and then store it
        /// back.
        /// </summary>
        public Collection<PronunciationHistoryItem> Items 
        {
            get
            {
                if (_items == null)
                {
                    _items = GetStateValue("PronunciationHistoryItems",
                    new Collection<PronunciationHistoryItem>());
                }

                return _items;
            }
            set
            {
                _items = value;
                SetStateValue("PronunciationHistoryItems", value);
            }
        }

        /// <summary>
        /// The getter falls back to 100. AddItem enforces the limit.
        /// </summary>
        public int MaxItemCount
        {
            get
            {
                return GetStateValue("PronunciationHistoryMaxItemCount", 100);
            }
            set
            {
                SetStateValue("PronunciationHistoryMaxItemCount", value);
            }
        }

        public string TargetPointerText
        {
            get
            {
                return GetStateValue("TargetPointerText", string.Empty);
            }
            set
            {
                SetStateValue("TargetPointerText", value);
            }
        }
     
        /// <summary>
        /// Localized column labels; they are not stored in state.
        /// </summary>
        public string Score
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_SCORE");
            }
        }

        public string Faiblesse
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_PRONONCIATION_WORD_TO_IMPROVE");
            }
        }

        protected PlaceHolder MainContainer
        {
            get
            {
                return _mainContainer;
            }
        }

        protected string WeakPointTextVisible
        {
            get
            {
                if (!IsWeakPointTextVisible)
                {
                    return "display:none;";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends the item and, if that pushes the count past MaxItemCount, drops the oldest entry
        /// at index 0. For example, with the limit at 100, the 101st add removes the first item and
        /// leaves 100. Only one entry is removed per call.
        /// </summary>
        public void AddItem(PronunciationHistoryItem item) 
        {
            Items.Add(item);
            if (_items.Count > this.MaxItemCount)
            {
                _items.RemoveAt(0);
            }
            // Writes the changed collection back to state through the setter. Without this, the
            // change would live only in the cache.
            Items = _items;
        }

        /// <summary>
        /// Empties the cached list and stores the now-empty collection back.
        /// </summary>
        public void ClearItem()
        {
            Items.Clear();
            Items = _items;
        }

        protected override void CreateChildControls()
        {
            // Panel settings are read once into locals and then copied to every child control.
            string cssClass = this.CssClass;
            string targetPointerText = this.TargetPointerText;
            int targetScore = this.TargetScore;
            bool isWeakPointTextVisible = this.IsWeakPointTextVisible;

            foreach (PronunciationHistoryItem item in Items)
            {
                PronunciationHistoryItemControl phic = new PronunciationHistoryItemControl();
                phic.Score = item.Score;
                phic.WeakPointText = item.WeakPointText;
                phic.HistoryIndex = item.HistoryIndex;
                phic.TargetScore = targetScore;
                phic.TargetPointerText = targetPointerText;
                phic.IsWeakPointTextVisible = isWeakPointTextVisible;
                phic.CssClass = cssClass;

                // Only the last item in the list shows the target pointer; the others keep the
                // default hidden pointer.
                if (Items.IndexOf(item) == (Items.Count - 1))
                {
                    phic.IsTargetPointerVisible = true;
                }

                // Must run after Score and TargetScore are set on the child, because it derives
                // all slot classes from them.
                phic.InitCssClass();
                MainContainer.Controls.Add(phic); 
            }
        }
        #endregion
    }
}
