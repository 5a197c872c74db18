using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
  #region Enum

  /// <summary>
  /// Word modes that can manage the WordHelpExtender
  /// </summary>
  public enum WordModes
  {
    /// <summary>
    /// Help (NoFlyingText & Translation) 
    /// </summary>
    Composite = 1,
    /// <summary>
    /// Help on words without flying text.
    /// </summary>
    NoFlyingText = 2,
    /// <summary>
    /// Translation of the words on mouse move.
    /// </summary>
    Translation = 3,
    /// <summary>
    /// Help only on the words leading to a grammar explanation.
    /// </summary>
    GrammarExplanation = 4
  }
  #endregion

  /// <summary>
  /// Provides help on words (translation, listening, pronunciation, conjugation, grammar explanations).
  /// </summary>
  [Designer(typeof(WordHelpExtenderDesigner))]
  [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.WordHelpBehavior", "Selvivik.TellMeMore.WebControls.Learning.Common.WordHelp.WordHelpExtender.Script.WordHelpBehavior.js")]
  [TargetControlType(typeof(Control))]
  public class WordHelpExtender : AjaxExtenderControlBase
  {
    #region Properties

    #region Ajax Properties

    #region Non Ajax Properties

    /// <summary>
    /// Word help modes
    /// </summary>
    public WordModes Modes { get; set; }

    /// <summary>
    /// Word help modes for Ajax side.
    /// </summary>
    [ClientPropertyName("mode")]
    [ExtenderControlProperty]
    public int ClientMode
    {
      get
      {
        // The client gets the enum's number, for example Translation is sent as 3, so the enum
        // values must stay in step with the client script.
        return (int)this.Modes;
      }
    }
    #endregion ClientProperty

    /// <summary>
    /// Separator between two elements of the same type
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("separator")]
    public string Separator { get; set; }

    /// <summary>
    /// Css class of menu displayed on right click
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("cssMenu")]
    public string CssMenu { get; set; }

    /// <summary>
    /// Css class of text with help on it
    /// </summary>
    [ClientPropertyName("cssWordWithHelp")]
    [ExtenderControlProperty]
    public string CssWordWithHelp { get; set; }

    /// <summary>
    /// Word with translation help in translation mode, css class of an active word with translation.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("cssWordWithHelpInMode")]
    public string CssWordWithHelpInMode { get; set; }

    /// <summary>
    /// Listen text.
    /// </summary>
    [ClientPropertyName("listenText")]
    [ExtenderControlProperty]
    public string ListenText { get; set; }

    /// <summary>
    /// Pronounce text.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("pronounceText")]
    public string PronounceText { get; set; }

    /// <summary>
    /// Conjugate text.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("conjugateText")]
    public string ConjugateText { get; set; }

    /// <summary>
    /// Grammar links text.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("grammarLinksText")]
    public string GrammarLinksText { get; set; }

    /// <summary>
    /// the dependancy
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("activityExtenderId")]
    [IDReferenceProperty]
    public string ActivityExtenderId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [disable contextual help on word].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [disable contextual help on word]; otherwise, <c>false</c>.
    /// </value>
    [ClientPropertyName("disableContextualHelpOnWord")]
    [ExtenderControlProperty]
    public bool DisableContextualHelpOnWord { get; set; }
    #endregion
    #endregion

    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public WordHelpExtender()
    {
      this.Modes = WordModes.Composite;
      // The labels come from localized resources when the extender is constructed, so they use the
      // culture active at that time unless overwritten later.
      this.Separator = LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
      this.CssMenu = "helpOnWords";
      this.CssWordWithHelp = "wordWithHelp";
      this.CssWordWithHelpInMode = "wordHighlight";
      this.ListenText = LocalizationUtility.GetResourceString("STR_HELP_LISTEN"); // Listen to word
      this.PronounceText = LocalizationUtility.GetResourceString("STR_HELP_PRONOUNCE"); // Pronounce word
      this.ConjugateText = LocalizationUtility.GetResourceString("STR_CONJUGAISON"); // Conjugation
      this.GrammarLinksText = LocalizationUtility.GetResourceString("STR_GRAMMAR_EXPLANATIONS_LINKED_TO_WORD"); // All grammar comments linked to this text
    }
    #endregion

    #region Functions

    /// <summary>
    /// Draw server html control
    /// </summary>
    /// <param name="writer">HtmlTextWriter</param>
    protected override void Render(HtmlTextWriter writer)
    {
      base.Render(writer);
    }
    #region Overriden IControl's methods

    /// <summary>
    /// Overrides IControl.OnLoad
    /// </summary>
    /// <param name="e">EventArgs.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    /// <summary>
    /// Overrides IControl.OnPreRender.
    /// </summary>
    /// <param name="e">EventArgs.</param>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      // Unlike TranslationButton, this looks up the ScriptManager of the page, so it needs a page
      // that has a ScriptManager.
      ScriptManager.GetCurrent(this.Page).RegisterScriptDescriptors(this);
    }

    #endregion
    #endregion
  }

  /// <summary>
  /// the Word designer
  /// </summary>
  [TargetControlType(typeof(ExtenderControl))]
  public class WordHelpExtenderDesigner : ControlDesigner
  {
  }
}
