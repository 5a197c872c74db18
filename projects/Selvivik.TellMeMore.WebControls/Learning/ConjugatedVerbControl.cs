/*
 * Renders one verb's conjugations as HTML, with a popup menu for choosing which mood or tense to
 * show; the client script does the filtering. CreateChildControls builds the menu from Moods and
 * collects every "mood_tense" key into TenseIdArray. RenderContents then writes a title, a caption
 * div that the menu anchors to, and a definition list with one span per conjugation whose id is
 * that key. It writes the menu last. Each menu item carries JavaScript that finds the client
 * component through ClientID. ConjugatedVerb and Moods must be filled before child controls are
 * created and the control is rendered.
 */
using System;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.Web.WebControls;
using System.Collections.ObjectModel;
using AjaxControlToolkit;
using System.Globalization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Backing class for the Conjugated Verbs Control.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbControl",
        "Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.ConjugatedVerbControl.Script.ConjugatedVerbControl.js")]
    [ToolboxData("<{0}:ConjugatedVerbControl runat=server></{0}:ConjugatedVerbControl>")]
    public class ConjugatedVerbControl: AjaxScriptControlBase
    {
        #region Private members

        /// <summary>
        /// Stays null until CreateChildControls runs, so PopupMenuId throws a
        /// NullReferenceException if it is read earlier.
        /// </summary>
        private PopupMenu _moodAndTenseList = null;

        #endregion

        #region Private Consts

        /// <summary>
        /// The client script is found through the control's client id ("{1}"); "{0}" is replaced by
        /// the default text and "-1" asks the script for every conjugation.
        /// </summary>
        private const string DefaultItemJSFunction = "$find(\"{1}\").ShowDetailConjugations(\"-1\");$find(\"{1}\").ShowSelectedItemText(\"{0}\");";
        /// <summary>
        /// "{0}" becomes a mood id or a "mood_tense" key, "{1}" the text shown in the drop-down and "{2}"
        /// the control's client id;
        /// a quote in either value would end the JavaScript string early.
        /// </summary>
        private const string TenseItemJSFunction = "$find(\"{2}\").ShowDetailConjugations(\"{0}\");$find(\"{2}\").ShowSelectedItemText(\"{1}\");";

        #endregion

        #region Public properties

        /// <summary>
        /// Instance
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// Moods
        /// </summary>
        public Collection<ConjugationMood> Moods
        {
            get
            {
                return _moods;
            }
        }
        /// <summary>
        /// Initialised here and exposed without a setter, so callers fill this collection through
        /// Moods rather than replacing it.
        /// </summary>
        private Collection<ConjugationMood> _moods = new Collection<ConjugationMood>();

        /// <summary>
        /// Verb.
        /// </summary>
        public Verb Verb { get; set; }

        /// <summary>
        /// Default mood and tense text
        /// </summary>
        public string DefaultMoodAndTenseText { get; set; }

        /// <summary>
        /// Default tense text
        /// </summary>
        public string DefaultTenseText { get; set; }

        /// <summary>
        /// Menu id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropdownMenuId")]
        public string DropDownMenuId
        {
            get
            {
                // Appends the suffix to ClientID: a ClientID of "ctl00_verb" gives "ctl00_verbd".
                // RenderContents writes this id on the caption div, and the popup menu uses it as
                // its anchor.
                return ClientID + ObjectIdPrefix.DropDownMenuId;
            }
        }

        /// <summary>
        /// Popup menu id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("popupMenuId")]
        public string PopupMenuId
        {
            get
            {
                // Reads the menu built in CreateMoodAndTenseList, so this is valid only after
                // child controls exist.
                return _moodAndTenseList.ClientID;
            }
        }

        /// <summary>
        /// Tense id array
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("tenseIdArray")]
        public string TenseIdArray { get; set; }

        /// <summary>
        /// Verb text
        /// </summary>
        public string VerbText { get; set; }

        /// <summary>
        /// Drop menu normal css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuNormalCss")]
        public string DropMenuNormalCss
        {
            get
            {
                // These CSS names are passed to the client script as properties, so they must
                // match the class names used on the caption div.
                return CssClassName.DropMenuNormal;
            }
        }

        /// <summary>
        /// Drop menu rollover css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuRolloverCss")]
        public string DropMenuRolloverCss
        {
            get
            {
                return CssClassName.DropMenuRollover;
            }
        }

        /// <summary>
        /// Drop menu selected css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuSelectedCss")]
        public string DropMenuSelectedCss
        {
            get
            {
                return CssClassName.DropMenuSelected;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Get the mood instance
        /// </summary>
        /// <param name="moodID">Mood id</param>
        /// <returns>Mood instance</returns>
        private ConjugationMood GetConjugationMood(int moodID)
        {
            // When no mood has the id, a new empty ConjugationMood is returned instead of null, so
            // the caller's loop keeps going.
            ConjugationMood mood = new ConjugationMood();
            // This is a linear search, and the first mood with a matching id wins if ids repeat.
            foreach (ConjugationMood oMood in Moods)
            {
                if (oMood.MoodId == moodID)
                {
                    mood = oMood;
                    break;
                }
            }

            return mood;
        }

        /// <summary>
        /// Create MoodAndTense List and set control attribute.
        /// </summary>
        private void CreateMoodAndTenseList()
        {
            // The menu is anchored to the caption div whose id is DropDownMenuId. Its own ID is
            // the one-letter suffix from ObjectIdPrefix.
            _moodAndTenseList = new PopupMenu() { ID = ObjectIdPrefix.MoodAndTenseList, CssClass = CssClassName.PopMenu, RelativeBerthAimClientId = DropDownMenuId };
            // The menu always starts with a default item. Clicking it asks the script for every
            // conjugation ("-1") and puts DefaultMoodAndTenseText back in the caption. That text
            // is read here at creation time, so later changes don't reach the menu.
            PopupMenuItem defaultItem = new PopupMenuItem() { Text = DefaultMoodAndTenseText, CssClass = CssClassName.MenuItem, ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, DefaultItemJSFunction, DefaultMoodAndTenseText, ClientID) };
            _moodAndTenseList.Items.Add(defaultItem);
            if (_moods != null)
            {
                foreach (ConjugationMood oMood in Moods)
                {
                    // A mood item has no click script of its own, so it only opens its tense
                    // sub-items.
                    PopupMenuItem moodItem = new PopupMenuItem() { Text = oMood.Title.Translation, CssClass = CssClassName.MenuItem };
                    _moodAndTenseList.Items.Add(moodItem);
                    bool firstTense = true;
                    foreach (ConjugationTense tense in oMood.Tenses)
                    {
                        // Before a mood's first tense, a sub-item is inserted whose script passes
                        // only the mood id, such as "3", so choosing it selects the whole mood. A
                        // mood with no tenses gets no sub-items at all.
                        if (firstTense)
                        {
                            firstTense = false;
                            PopupMenuItem tenseDefaultItem = new PopupMenuItem()
                            {
                                Text = DefaultTenseText,
                                CssClass = CssClassName.MenuItem,
                                ClientClickedJSFunction = string.Format(
                                        CultureInfo.CurrentUICulture,
                                        TenseItemJSFunction,
                                        tense.MoodId.ToString(CultureInfo.CurrentUICulture),
                                        DefaultTenseText, ClientID)
                            };
                            moodItem.Items.Add(tenseDefaultItem);
                        }
                        PopupMenuItem tenseItem = new PopupMenuItem();
                        // Builds the "mood_tense" key: MoodId 3 and TenseId 2 give "3_2". This has
                        // the same form as the span id that RenderContents writes around each
                        // conjugation.
                        string tenseId = tense.MoodId.ToString(CultureInfo.CurrentUICulture) + "_" + tense.TenseId.ToString(CultureInfo.CurrentUICulture);
                        tenseItem.ClientClickedJSFunction = string.Format(CultureInfo.CurrentUICulture, TenseItemJSFunction, tenseId, tense.Title.Translation, ClientID);
                        tenseItem.Text = tense.Title.Translation;
                        tenseItem.CssClass = CssClassName.MenuItem;
                        moodItem.Items.Add(tenseItem);
                        // Keys pile up with a trailing comma, for example "1_1,1_2,". Any value
                        // set on TenseIdArray beforehand is kept in front of them.
                        TenseIdArray += tenseId + ",";
                    }
                }
            }
            // Adding the menu to Controls gives it a ClientID under this control. It is still
            // rendered by hand at the end of RenderContents.
            Controls.Add(_moodAndTenseList);

            // Drops the trailing comma, so "1_1,1_2," becomes "1_1,1_2". When there are no tenses,
            // the property stays null or empty.
            if (!string.IsNullOrEmpty(TenseIdArray))
            {
                TenseIdArray = TenseIdArray.Substring(0, TenseIdArray.Length - 1);
            }
        }

        #endregion

        #region AjaxControlBase Overrides

        /// <summary>
        /// Specifies the <see cref="HtmlTextWriterTag"/> value that corresponds to this Web server control. This property is used primarily by control developers.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Builds the menu after the base call. Setting ChildControlsCreated afterwards stops
            // EnsureChildControls from building it a second time.
            CreateMoodAndTenseList();
            base.ChildControlsCreated = true;
        }

        /// <summary>
        /// Overridden. Add attributes to render.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Renders the contents of the control to the provided writer. This method is used primarily by control developers.
        /// </summary>
        /// <param name="writer">An HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Makes sure _moodAndTenseList exists before it is rendered at the end of this method.
            EnsureChildControls();
            
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.TitleArea);
            writer.RenderBeginTag(HtmlTextWriterTag.H1);
            writer.Write(VerbText);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ConjugatedVerbControl);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Caption);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.DropMenuNormal);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, DropDownMenuId);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The caption first shows DefaultMoodAndTenseText. The menu anchors to this div
            // through DropDownMenuId.
            writer.Write(DefaultMoodAndTenseText);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Dl);
            // ConjugatedVerb must be set before rendering; if it is null, this line throws.
            Collection<Conjugation> conjugations = this.ConjugatedVerb.Conjugations;
            foreach (Conjugation conjugation in conjugations)
            {
                ConjugationMood mood = GetConjugationMood(conjugation.Tense.MoodId);
                ConjugationTense tense = conjugation.Tense;
                // The span id uses the same "mood_tense" form as the menu keys, for example "3_2".
                // It wraps the dt and dd elements of one conjugation.
                string spanId = tense.MoodId.ToString(CultureInfo.InvariantCulture) + "_" + tense.TenseId.ToString(CultureInfo.InvariantCulture);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, spanId);
                writer.RenderBeginTag(HtmlTextWriterTag.Span);

                writer.RenderBeginTag(HtmlTextWriterTag.Dt);
                writer.Write(mood.Title.Translation);
                //some moods don't have tense, so do check.
                if (!string.IsNullOrEmpty(tense.Title.Translation))
                {
                    // Joins the mood and tense titles with " > ", as in "Indicative > Present",
                    // only when the tense has a title.
                    writer.Write(" > ");
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.ConjugatedVerb);
                    writer.AddAttribute("tenseID", tense.TenseId.ToString(CultureInfo.CurrentUICulture));
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    // The anchor name joins the two ids with no separator, so mood 3 with tense 12
                    // gives "312".
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, tense.MoodId.ToString(CultureInfo.InvariantCulture) + tense.TenseId.ToString(CultureInfo.InvariantCulture));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(tense.Title.Translation);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();

                foreach (ConjugationLine line in conjugation.ConjugationLines)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Conjugation);
                    writer.RenderBeginTag(HtmlTextWriterTag.Dd);
                    // Counts the forms written so far, so "/ " goes before every form except the
                    // first: forms a, b and c come out as "a/ b/ c".
                    int formAdd = 0;
                    foreach (ConjugationForm form in line.Forms)
                    {
                        if (formAdd >= 1)
                        {
                            writer.Write("/ ");
                        }
                        foreach (ConjugationElement element in form.Elements)
                        {
                            // An element gets a wrapping span only when its text type maps to a
                            // CSS class; otherwise its text is written bare.
                            string cssClass = GetConjugationElementStyle(element);
                            if (!String.IsNullOrEmpty(cssClass))
                            {
                                writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
                                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                            }
                            if (element.IsSpaceAfter)
                            {
                                // The &nbsp; keeps the space from collapsing against the next
                                // element, since the elements are written with nothing between
                                // them.
                                writer.Write(element.Text + "&nbsp;");
                            }
                            else
                            {
                                writer.Write(element.Text);
                            }
                            if (!String.IsNullOrEmpty(cssClass))
                            {
                                writer.RenderEndTag();
                            }
                        }
                        formAdd++;
                    }
                    writer.RenderEndTag();
                }

                // Closes the per-conjugation span; the next two closes end the dl element and the
                // "conjugate" div.
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            // The menu is written last, inside the control's outer div, after the whole
            // conjugation list.
            _moodAndTenseList.RenderControl(writer);
        }

        /// <summary>
        /// Get conjugation element text css class
        /// </summary>
        /// <param name="element">Conjugation element</param>
        /// <returns>Css class</returns>
        private string GetConjugationElementStyle(ConjugationElement element)
        {
            string cssClass = null;
            // Only Other and Verb map to classes; every other text type returns null, so no span
            // is written for it.
            switch (element.TextType)
            {
                case ConjugationTextType.Other:
                    cssClass = CssClassName.ConjugatedVerbOther;
                    break;
                case ConjugationTextType.Verb:
                    cssClass = CssClassName.ConjugatedVerb;
                    break;
                default:
                    cssClass = null;
                    break;
            }

            return cssClass;
        }

        /// <summary>
        /// Overridden. Perform actual rendering.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.RenderBase(writer);

        }

        #endregion

        #region Private Consts

        /// <summary>
        /// Css class names.
        /// </summary>
        private struct CssClassName
        {
            public const string ConjugatedVerb = "conjugatedVerb";
            public const string ConjugatedVerbOther = "conjugatedVerbOther";
            public const string ConjugatedVerbControl = "conjugate";
            public const string PopMenu = "conjugatedVerbsPopupMenu";
            public const string MenuItem = "icoItem pronounceIcoItem";
            public const string TitleArea = "conjugatePopUpTitle";
            public const string Caption = "caption";
            public const string Conjugation = "conjugation";
            public const string ConjugateArea = "conjugateArea";
            public const string DropMenuNormal = "styledDropDownList_DefaultNormalState";
            public const string DropMenuRollover = "styledDropDownList_DefaultRolloverState";
            public const string DropMenuSelected = "styledDropDownList_DefaultSelectedState";
        }

        /// <summary>
        /// Server object id prefixes.
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string Conjugations = "a";
            public const string MoodAndTenseList = "l";
            public const string DropDownMenuId = "d";
        }

        #endregion
    }
}
