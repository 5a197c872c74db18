using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using System.Web.UI.HtmlControls;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.WebControls.Learning
{
   /// <summary>
  /// Class of the conjugated verb control.
  /// </summary>
  [ToolboxData("<{0}:ConjugatedVerbsControls runat=server></{0}:ConjugatedVerbsControls>")]
  [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControl", "Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.ConjugatedVerbsControl.Script.ConjugatedVerbsControls.js")]
  public class ConjugatedVerbsControls : AjaxScriptControlBase
  {
    #region Fields

    /// <summary>
    /// The content search and level control.
    /// </summary>
    private SearchTextAndLevelList _searchTextAndLevelList;
    /// <summary>
    /// The verb list and conjugation control.
    /// </summary>
    private VerbListAndConjugation _verbListAndConjugations;
    /// <summary>
    /// The collection of moods.
    /// </summary>
    private Collection<ConjugationMood> _moods = new Collection<ConjugationMood>();
    /// <summary>
    /// The collection of verbs.
    /// </summary>
    private Collection<Verb> _verbs = new Collection<Verb>();
    /// <summary>
    /// The collection of levels.
    /// </summary>
    private Collection<string> _levels = new Collection<string>();
    
    /// <summary>
    /// to localize the control.
    /// </summary>
    private Collection<string> _translations = new Collection<string>();

    #endregion

    #region Nested types

    /// <summary>
    /// Static class that sets css names.
    /// </summary>
    private struct CssClassName
    {
      /// <summary>
      /// The css class for the item title in focus in a item list.
      /// </summary>
      public const string ItemFocus = "ItemFocus";
    }

    /// <summary>
    /// For sending information to client about object
    /// </summary>
    private struct ObjectIdPrefix
    {
      /// <summary>
      /// Prefix of search text and level list
      /// </summary>
      public const string SearchTextAndLevelList = "s";
      /// <summary>
      /// Prefix of verb list and conjugations
      /// </summary>
      public const string VerbListAndCongjugations = "v";
      /// <summary>
      /// Prefix of mood and tense list
      /// </summary>
      public const string MoodAndTenseList = "m";
    }

    #endregion

    #region Properties


    /// <summary>
    /// The conjugated verb.
    /// </summary>
    /// <value>The conjugated verb.</value>
    public ConjugatedVerb ConjugatedVerb { get; set; }

    /// <summary>
    /// Collection of mood where the user can search for a conjugation.
    /// </summary>
    public Collection<ConjugationMood> Moods
    {
      get { return _moods; }
    }

    /// <summary>
    /// Collection of verb.
    /// </summary>
    public Collection<Verb> Verbs
    {
      get { return _verbs; }
    }

    /// <summary>
    /// The search result text.
    /// </summary>
    /// <value>The search result text.</value>
    public string SearchResultText { get; set; }

    /// <summary>
    /// The default mood and tense text.
    /// </summary>
    /// <value>The default mood and tense text.</value>
    public string DefaultMoodAndTenseText { get; set; }

    /// <summary>
    /// The default tense text.
    /// </summary>
    /// <value>The default tense text.</value>
    public string DefaultTenseText { get; set; }

    /// <summary>
    /// The default input value.
    /// </summary>
    /// <value>The default input value.</value>
    public string DefaultInputValue { get; set; }

    /// <summary>
    /// Button text.
    /// </summary>
    /// <value>The search button text.</value>
    public string SearchButtonText { get; set; }

    /// <summary>
    /// The level text.
    /// </summary>
    /// <value>The level text.</value>
    public string LevelText { get; set; }

    /// <summary>
    /// Collection of levels where the user can search for a conjugation.
    /// </summary>
    public Collection<string> Levels
    {
      get { return _levels; }
    }

    /// <summary>
    /// Collection of translations.
    /// </summary>
    public Collection<string> Translations
    {
      get { return _translations; }
    }

    /// <summary>
    /// Client id of the search text and level list control.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("searchTextAndLevelListId")]
    public string SearchTextAndLevelListId
    {
      get
      {
        // The child controls may not exist yet when the descriptors are read, so they are built
        // here before their ClientID is read.
        this.EnsureChildControls();

        return _searchTextAndLevelList.ClientID;
      }
    }

    /// <summary>
    /// Client id of the verb list and conjugation control.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("verbListAndCongjugationsId")]
    public string VerbListAndConjugationsId
    {
      get
      {
        this.EnsureChildControls();

        return _verbListAndConjugations.ClientID;
      }
    }

    /// <summary>
    /// The default level text.
    /// </summary>
    /// <value>The default level text.</value>
    public string DefaultLevelText { get; set; }
    
    /// <summary>
    /// The colon text.
    /// </summary>
    /// <value>The colon text.</value>
    public string ColonText { get; set; }

    /// <summary>
    /// Gets the HTML tag.
    /// </summary>
    /// <value></value>
    protected override HtmlTextWriterTag TagKey
    {
      get
      {
        return HtmlTextWriterTag.Div;
      }
    }

    #region Events

    /// <summary>
    /// Override function defining the contents of a Composite control.
    /// </summary>
    protected override void CreateChildControls()
    {
      // Every value is copied into the children at creation time, so properties set after this
      // point do not reach them.
      base.CreateChildControls();

      //The content search and level control.
      this._searchTextAndLevelList = new SearchTextAndLevelList();
      // These short IDs become part of the children's client IDs; they match the "s" and "m"
      // prefixes in ObjectIdPrefix.
      this._searchTextAndLevelList.ID = "s";
      this._searchTextAndLevelList.DefaultInputValue = this.DefaultInputValue;
      this._searchTextAndLevelList.SearchButtonText = this.SearchButtonText;
      this._searchTextAndLevelList.LevelText = this.LevelText;
      this._searchTextAndLevelList.DefaultLevelText = this.DefaultLevelText;

      // The items are copied one by one because the child's Levels collection can be read but not
      // replaced.
      foreach (string itemTranslation in this.Levels)
      {
        this._searchTextAndLevelList.Levels.Add(itemTranslation);
      }

      Controls.Add(this._searchTextAndLevelList);

      //The verb list and conjugation control.
      this._verbListAndConjugations = new VerbListAndConjugation();
      this._verbListAndConjugations.ID = "m";
      this._verbListAndConjugations.ColonText = this.ColonText;

      // This copies the Verbs collection one item at a time into the child.
      foreach (Verb verb in this.Verbs)
      {
        this._verbListAndConjugations.Verbs.Add(verb);
      }

      this._verbListAndConjugations.ConjugatedVerb = this.ConjugatedVerb;

      foreach (ConjugationMood mood in this.Moods)
      {
        this._verbListAndConjugations.Moods.Add(mood);
      }

      this._verbListAndConjugations.SearchResultText = this.SearchResultText;
      this._verbListAndConjugations.DefaultMoodAndTenseText = this.DefaultMoodAndTenseText;
      this._verbListAndConjugations.DefaultTenseText = this.DefaultTenseText;
      // This gives the child this control's client id, which can be used to find the parent on the
      // client.
      this._verbListAndConjugations.ConjugatedVerbsControlId = ClientID;
      
      Controls.Add(this._verbListAndConjugations);

      // Set explicitly so that EnsureChildControls does not build the children a second time.
      ChildControlsCreated = true;
    }

    /// <summary>
    /// Draw the child controls.
    /// </summary>
    /// <param name="writer">The writer to write to.</param>
    protected override void RenderContents(HtmlTextWriter writer)
    {
      this._searchTextAndLevelList.RenderControl(writer);
      this._verbListAndConjugations.RenderControl(writer);
    }

    /// <summary>
    /// Draw the parameters and the control.
    /// </summary>
    /// <param name="writer">The writer to write to.</param>
    protected override void Render(HtmlTextWriter writer)
    {
      // RenderBase is used in place of base.Render, so the base class's render steps are used and
      // RenderContents writes the two children.
      base.RenderBase(writer);
    }


    #endregion

    #endregion
  }
}
