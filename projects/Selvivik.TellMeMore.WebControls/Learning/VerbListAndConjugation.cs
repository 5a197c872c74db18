/*
 * Renders a verb search result as a server control: a count line, a striped list of verbs, a
 * caption with a drop-down trigger, the conjugation tables of one ConjugatedVerb, and a popup menu
 * of moods and tenses. CreateChildControls builds the popup menu from Moods and collects every
 * "mood_tense" id in TenseIdArray; RenderContents then writes the markup, collects the verb item
 * ids in VerbItemIdArray and renders the menu last. Most public properties hand element ids and
 * CSS class names to the client component, so the ids written into the markup and the ids exposed
 * to the client come from the same getters. Moods must be filled before child controls are
 * created.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.Utility;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:VerbListAndCongjugations runat=server></{0}:VerbListAndCongjugations>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.VerbListAndCongjugations", "Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.VerbListAndCongjugations.Script.VerbListAndCongjugations.js")]
    // its moods and tenses menu shows the tenses through the one verb's script (ConjugatedVerbTenses)
    [RequiredScript(typeof(ConjugatedVerbControl))]
    public class VerbListAndConjugation : AjaxScriptControlBase
    {
        #region Javascript functions

        /// <summary>
        /// Both menu scripts call into the client component found by its client id ("{1}", "{2}" in
        /// the tense item); "{0}" becomes the text shown as the current selection.
        /// </summary>
        private const string DefaultItemJSFunction =
            "$find(\"{1}\").ShowDetailConjugations(\"-1\");$find(\"{1}\").ShowSelectedItemText(\"{0}\");";

        /// <summary>
        /// "{0}" is either a bare mood id, which picks a whole mood, or "mood_tense", which picks
        /// one tense; "{1}" is the text shown as the current selection, "{2}" the client id.
        /// </summary>
        private const string TenseItemJSFunction =
            "$find(\"{2}\").ShowDetailConjugations(\"{0}\");$find(\"{2}\").ShowSelectedItemText(\"{1}\");";

        #endregion

        #region Private fields

        /// <summary>
        /// Created in CreateChildControls; PopupMenuId and the end of RenderContents both read it,
        /// so they need child controls to exist first.
        /// </summary>
        private PopupMenu _moodAndTenseList;
        private Collection<ConjugationMood> _moods = new Collection<ConjugationMood>();
        private Collection<Verb> _verbs = new Collection<Verb>();

        #endregion

        #region Properties

        /// <summary>
        /// Source of the conjugation tables; when null, RenderContents writes the caption and
        /// drop-down but no tables.
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// Read-only reference; callers fill the returned collection itself before rendering.
        /// </summary>
        public Collection<Verb> Verbs
        {
            get { return _verbs; }
        }

        /// <summary>
        /// Each mood becomes a parent item of the popup menu, and the moods are also searched by id
        /// to title each rendered conjugation.
        /// </summary>
        public Collection<ConjugationMood> Moods
        {
            get { return _moods; }
        }

        /// <summary>
        /// Format string whose "{0}" receives the verb count, e.g. "{0} verbs" with three verbs
        /// renders "3 verbs".
        /// </summary>
        [ClientPropertyName("searchResultText")]
        [ExtenderControlProperty]
        public string SearchResultText { get; set; }


        /// <summary>
        /// Shown both as the first popup menu item and as the initial text of the drop-down div.
        /// </summary>
        [ClientPropertyName("defaultMoodAndTenseText")]
        [ExtenderControlProperty]
        public string DefaultMoodAndTenseText { get; set; }


        /// <summary>
        /// Server-side only: the label of the extra first child item added under each mood that
        /// picks the whole mood.
        /// </summary>
        public string DefaultTenseText { get; set; }

        [ClientPropertyName("conjugatedVerbsControlId")]
        [ExtenderControlProperty]
        public string ConjugatedVerbsControlId { get; set; }

        [ClientPropertyName("dropdownMenuId")]
        [ExtenderControlProperty]
        public string DropDownMenuId
        {
            get
            {
                return ClientID + "d";
            }
        }

        [ClientPropertyName("searchResultTextFirstId")]
        [ExtenderControlProperty]
        public string SearchResultTextFirstId
        {
            get
            {
                return ClientID + "f";
            }
        }

        [ClientPropertyName("searchResultTextSecondId")]
        [ExtenderControlProperty]
        public string SearchResultTextSecondId
        {
            get
            {
                return ClientID + "s";
            }
        }

        [ClientPropertyName("currentSelectVerbId")]
        [ExtenderControlProperty]
        public string CurrentSelectVerbId
        {
            get
            {
                return ClientID + "c";
            }
        }

        [ClientPropertyName("verbItemIdArray")]
        [ExtenderControlProperty]
        public string VerbItemIdArray { get; set; }


        [ClientPropertyName("conjugationsId")]
        [ExtenderControlProperty]
        public string ConjugationsId
        {
            get
            {
                return ClientID + "a";
            }
        }

        /// <summary>
        /// Unlike the letter-suffixed ids, this comes from the child PopupMenu, whose ID is "l".
        /// </summary>
        [ClientPropertyName("popupMenuId")]
        [ExtenderControlProperty]
        public string PopupMenuId
        {
            get
            {

                return _moodAndTenseList.ClientID;
            }
        }

        [ClientPropertyName("tenseIdArray")]
        [ExtenderControlProperty]
        public string TenseIdArray { get; set; }

        [ClientPropertyName("verbItemSelectedCss")]
        [ExtenderControlProperty]
        public string VerbItemSelectedCss
        {
            get
            {
                return CssClassName.VerbItemSelected;
            }
        }

        [ClientPropertyName("verbItemAlternativeCss")]
        [ExtenderControlProperty]
        public string VerbItemAlternativeCss
        {
            get
            {
                return CssClassName.VerbItemAlternative;
            }
        }

        [ClientPropertyName("verbListId")]
        [ExtenderControlProperty]
        public string VerbListId
        {
            get
            {
                return ClientID + "h";
            }
        }

        [ClientPropertyName("dropMenuNormalCss")]
        [ExtenderControlProperty]
        public string DropMenuNormalCss
        {
            get
            {
                return CssClassName.DropMenuNormal;
            }
        }

        [ClientPropertyName("dropMenuRolloverCss")]
        [ExtenderControlProperty]
        public string DropMenuRolloverCss
        {
            get
            {
                return CssClassName.DropMenuRollover;
            }
        }

        [ClientPropertyName("dropMenuSelectedCss")]
        [ExtenderControlProperty]
        public string DropMenuSelectedCss
        {
            get
            {
                return CssClassName.DropMenuSelected;
            }
        }

        [ClientPropertyName("colonText")]
        [ExtenderControlProperty]
        public string ColonText { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Linear search of Moods by id; when none matches, a fresh ConjugationMood is returned
        /// instead of null, and the first match wins if ids repeat.
        /// </summary>
        private ConjugationMood GetConjugationMood(int moodID)
        {
            ConjugationMood conjugationMood = new ConjugationMood();
            foreach (ConjugationMood item in Moods)
            {
                if (item.MoodId == moodID)
                {
                    conjugationMood = item;
                    break;
                }
            }
            return conjugationMood;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Controls are disposed by the runtime.")]
        private void CreateMoodAndTenseList()
        {
            // RelativeBerthAimClientId is set to the id of the drop-down div that RenderContents
            // writes.
            _moodAndTenseList = new PopupMenu {ID = "l", CssClass = CssClassName.PopMenu, RelativeBerthAimClientId = DropDownMenuId};
            PopupMenuItem popupMenuItemDefault = new PopupMenuItem { Text = DefaultMoodAndTenseText, CssClass = CssClassName.MenuItem};
            // The default item passes "-1" as the selection, which stands apart from every "mood"
            // or "mood_tense" value built below.
            popupMenuItemDefault.ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, DefaultItemJSFunction, DefaultMoodAndTenseText, ClientID);
            _moodAndTenseList.Items.Add(popupMenuItemDefault);

            if (_moods != null)
            {
                foreach (ConjugationMood item in Moods)
                {
                    // A mood with no tenses gets a parent item with no children, since the inner
                    // loop adds nothing.
                    PopupMenuItem parentPopupMenuItem = new PopupMenuItem { Text = item.Title.Translation, CssClass = CssClassName.MenuItem};
                    _moodAndTenseList.Items.Add(parentPopupMenuItem);

                    // Makes only the first tense of each mood add the whole-mood item, so it
                    // appears once and ahead of that mood's tenses.
                    bool isCreateTenseText = true;
                    foreach (ConjugationTense tense in item.Tenses)
                    {
                        PopupMenuItem childPopupMenuItemDefault;
                        if (isCreateTenseText)
                        {
                            isCreateTenseText = false;
                            childPopupMenuItemDefault = new PopupMenuItem { Text = DefaultTenseText, CssClass = CssClassName.MenuItem};
                            // Uses the first tense's MoodId as a bare id, e.g. "2", so clicking it
                            // selects every tense of mood 2.
                            childPopupMenuItemDefault.ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, TenseItemJSFunction, tense.MoodId.ToString(CultureInfo.CurrentUICulture), DefaultTenseText, ClientID);
                            parentPopupMenuItem.Items.Add(childPopupMenuItemDefault);
                        }

                        PopupMenuItem childPopupMenuItem = new PopupMenuItem();
                        // Joins mood and tense ids with "_", e.g. mood 2 tense 5 gives "2_5", the
                        // same form RenderContents uses for the span ids of the tables.
                        string tenseID = tense.MoodId.ToString(CultureInfo.CurrentUICulture) + "_" + tense.TenseId.ToString(CultureInfo.CurrentUICulture);
                        childPopupMenuItem.ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, TenseItemJSFunction, tenseID, tense.Title.Translation, ClientID); 
                        childPopupMenuItem.Text = tense.Title.Translation;
                        childPopupMenuItem.CssClass = CssClassName.MenuItem;
                        parentPopupMenuItem.Items.Add(childPopupMenuItem);

                        // Each tense adds its id plus a comma; the trailing comma is trimmed after
                        // the loops.
                        TenseIdArray += tenseID + ",";
                    }
                }
            }

            // Added only after all items are in place, so the menu joins the control tree already
            // complete.
            Controls.Add(_moodAndTenseList);

            // Removes the last comma, e.g. "1_1,1_2," becomes "1_1,1_2"; an empty or null value is
            // left as it is.
            if (!string.IsNullOrEmpty(TenseIdArray))
            {
                TenseIdArray = TenseIdArray.Substring(0, TenseIdArray.Length - 1);
            }
        }

        #endregion
        #region Base class overrides

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            CreateMoodAndTenseList();
            
            // Marks creation done so a later EnsureChildControls does not build the menu a second
            // time.
            ChildControlsCreated = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Builds the popup menu before rendering if nothing else has triggered it yet.
            this.EnsureChildControls();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // RenderContents reads _moodAndTenseList at its end, so the child controls must exist
            // here even if OnPreRender did not run.
            this.EnsureChildControls();

            // Search info block: the first span holds the formatted count, the second is written
            // empty for the client to fill.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.SearchInfo);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, SearchResultTextFirstId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.SearchResultTextFirst);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            if (Verbs != null)
            {
                // The count text appears only when Verbs is not null.
                writer.Write(string.Format(CultureInfo.CurrentUICulture, SearchResultText, Verbs.Count.ToString()));
            }

            writer.RenderEndTag();


            writer.AddAttribute(HtmlTextWriterAttribute.Id, SearchResultTextSecondId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.SearchResultTextSecond);

            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write("");
            writer.RenderEndTag();

            writer.RenderEndTag();


            // Verb list: one li per verb, each with an id of ClientID + "v" + index and a
            // VerbValue attribute holding the verb id.
            if (this.Verbs != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ItemList);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.VerbListId);
                writer.RenderBeginTag(HtmlTextWriterTag.Ul);
                for (int i = 0; i < this.Verbs.Count; i++)
                {
                    // Zero-based even indexes get the "odd" class and IsAlternative "1", so the
                    // first, third, fifth items are striped; IsAlternative lets the client restore
                    // the stripe after deselecting an item.
                    if (i % 2 == 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.VerbItemAlternative);
                        writer.AddAttribute("IsAlternative", "1");
                    }
                    else
                    {
                        writer.AddAttribute("IsAlternative", "0");
                    }
                    writer.AddAttribute("VerbValue", this.Verbs[i].Id.ToString());
                    string objectId = this.ClientID + ObjectIdPrefix.VerbItem + i.ToString(CultureInfo.CurrentUICulture);
                    // Appends one id per verb with a trailing comma, e.g. three verbs give
                    // "ctl1v0,ctl1v1,ctl1v2," before the trim below.
                    this.VerbItemIdArray += objectId + ",";
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, objectId);
                    writer.RenderBeginTag(HtmlTextWriterTag.Li);
                    writer.Write(" - " + this.Verbs[i].Text);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                writer.RenderEndTag();
                // Trims the final comma, e.g. "ctl1v0,ctl1v1,ctl1v2," becomes
                // "ctl1v0,ctl1v1,ctl1v2".
                if (!string.IsNullOrEmpty(VerbItemIdArray))
                {
                    VerbItemIdArray = VerbItemIdArray.Substring(0, VerbItemIdArray.Length - 1);
                }
            }

            // Conjugation area: a caption div holding an empty h2 for the selected verb and the
            // drop-down div, followed by the dl of tables.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Conjugate);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Caption);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, CurrentSelectVerbId);
            writer.RenderBeginTag(HtmlTextWriterTag.H2);
            writer.Write("");
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, DropDownMenuId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.DropMenuNormal);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The drop-down starts out showing the default selection label, the same text as the
            // first popup menu item.
            writer.Write(DefaultMoodAndTenseText);
            writer.RenderEndTag();
            writer.RenderEndTag();

            if (this.ConjugatedVerb != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ConjugationsId);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Conjugations);
                writer.RenderBeginTag(HtmlTextWriterTag.Dl);
                Collection<Conjugation> conjugations = this.ConjugatedVerb.Conjugations;
                foreach (Conjugation conjugation in conjugations)
                {
                    // Titles the table with the mood found in Moods by the tense's MoodId, or with
                    // a blank mood when none matches.
                    ConjugationMood mood = this.GetConjugationMood(conjugation.Tense.MoodId);
                    ConjugationTense tense = conjugation.Tense;
                    // Invariant-culture digits form the same "mood_tense" id as in the menu, e.g.
                    // "2_5", so the client can show or hide this span by the id it receives from a
                    // menu click.
                    string tenseId = tense.MoodId.ToString(CultureInfo.InvariantCulture) + "_" + tense.TenseId.ToString(CultureInfo.InvariantCulture);
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, tenseId);
                    // Each conjugation's dt and dd lines are wrapped in one span carrying that id.
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.RenderBeginTag(HtmlTextWriterTag.Dt);
                    writer.Write(mood.Title.Translation);
                    // The "mood > tense" suffix is written only when the tense has a translated
                    // title; otherwise the dt shows the mood title alone.
                    if (!string.IsNullOrEmpty(tense.Title.Translation))
                    {
                        writer.Write(" > ");
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ConjugatedVerb);

                        writer.AddAttribute("tenseID", tenseId);
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.Write(tense.Title.Translation);
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();

                    // One dd per conjugation line; its forms are written one after another in that
                    // dd.
                    foreach (ConjugationLine conjugationLine in conjugation.ConjugationLines)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Dd);
                        int index = 0;
                        foreach (ConjugationForm form in conjugationLine.Forms)
                        {
                            // Writes "/ " before every form except the first, e.g. forms "a" and
                            // "b" give "a/ b".
                            if (index >= 1)
                            {
                                writer.Write("/ ");
                            }
                            foreach (ConjugationElement element in form.Elements)
                            {
                                // Only Other and Student elements are wrapped in a styled span;
                                // Potential and any other type are written bare.
                                string className = GetConjugationElementStyle(element);
                                if (!string.IsNullOrEmpty(className))
                                {
                                    writer.AddAttribute(HtmlTextWriterAttribute.Class, className);
                                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                                }
                                if (element.IsSpaceAfter)
                                {
                                    // A non-breaking space keeps an element and the following
                                    // element on one line while still separating them.
                                    writer.Write(element.Text + "&nbsp;");
                                }
                                else
                                {
                                    writer.Write(element.Text);
                                }
                                if (!string.IsNullOrEmpty(className))
                                {
                                    writer.RenderEndTag();
                                }
                            }
                            index++;
                        }
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            // Closes the conjugation area; the empty "clear" div after it ends the floated layout
            // before the popup menu markup.
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Clear);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            // The menu is rendered explicitly here, after all other markup.
            _moodAndTenseList.RenderControl(writer);
        }

        /// <summary>
        /// Maps an element's text type to a CSS class, returning null for Potential and for any
        /// unlisted type.
        /// </summary>
        private string GetConjugationElementStyle(ConjugationElement element)
        {
            string className = null;
            switch (element.TextType)
            {
                case ConjugationTextType.Other:
                    className = CssClassName.ConjugatedVerbOther;
                    break;
                case ConjugationTextType.Student:
                    className = CssClassName.ConjugatedVerb;
                    break;
                case ConjugationTextType.Potential:
                default:
                    className = null;
                    break;
            }
            return className;
        }

        /// <summary>
        /// Routes rendering through RenderBase instead of the default WebControl rendering.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.RenderBase(writer);
        }

        /// <summary>
        /// CSS class names shared by the markup and the client properties, e.g. VerbItemAlternative
        /// "odd" is both written on the list and handed to the client.
        /// </summary>
        private struct CssClassName
        {
            public const string SearchInfo = "searchInfo";
            public const string Conjugate = "conjugate";
            public const string Caption = "caption";
            
            public const string DropMenuNormal = "styledDropDownList_DefaultNormalState";
            public const string DropMenuRollover = "styledDropDownList_DefaultRolloverState";
            public const string DropMenuSelected = "styledDropDownList_DefaultSelectedState";

            public const string ConjugatedVerb = "conjugatedVerb";
            public const string ConjugatedVerbOther = "conjugatedVerbOther";

            public const string ItemList = "itemList";
            public const string Navigation = "navigation";
            public const string SelectArea = "selectArea";

            public const string SearchResultTextFirst = "searchResultTextFirst";
            public const string SearchResultTextSecond = "searchResultTextSecond";

            public const string MoodList = "moodList";
            public const string Conjugations = "conjugations";

            public const string PopMenu = "conjugatedVerbsPopupMenu";
            /// <summary>
            /// Holds two class names separated by a space, so each menu item gets both classes.
            /// </summary>
            public const string MenuItem = "icoItem pronounceIcoItem";

            public const string VerbItemSelected = "selected";
            public const string VerbItemAlternative = "odd";

            public const string Clear = "clear";
        }

        /// <summary>
        /// Letters appended to ClientID for child element ids; VerbItem "v" builds the list item
        /// ids, and the other letters match those hard-coded in the id getters.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string Menu = "m";
            public const string VerbItem = "v";
            
            public const string VerbListId = "h";
            public const string MoodAndTenseList = "l";
            public const string DropDownMenuId = "d";
            public const string SearchResultTextFirst = "f";
            public const string SearchResultTextSecond = "s";
            public const string CurrentSelectVerb = "c";
            public const string Conjugations = "a";
        }
        #endregion

    }
}
