using System;
using System.Collections.Generic;

[assembly: System.Web.UI.WebResource("Selvivik.TellMeMore.WebControls.Learning.Common.TranslationButton.Html.TranslationButton.htm", "text/html")]
namespace Selvivik.TellMeMore.WebControls.Learning
{
  using System;
  using System.Collections.Generic;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using Selvivik.Web;
  using Selvivik.Web.WebControls;
  using AjaxControlToolkit;
  using System.Web.Script.Serialization;

  /// <summary>
  /// TranslationButton. A 'T' button above the text with translation.
  /// </summary>
  [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.TranslationButton", "Selvivik.TellMeMore.WebControls.Learning.Common.TranslationButton.Script.TranslationButton.js")]
  [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.TranslationButton.Html.TranslationButton.htm", "Selvivik.TellMeMore.WebControls")]
  public class TranslationButton : SelvivikButton
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public TranslationButton()
    {
      // Starts empty so that JsonTranslations serializes "{}" instead of null when nothing is set.
      this.Translations = new Dictionary<string, string>();
    }

    #endregion

    #region Client properties

    /// <summary>
    /// Client id of this button.
    /// </summary>
    [ExtenderControlProperty]
    [IDReferenceProperty]
    [ClientPropertyName("id")]
    public string AjaxId
    {
      get
      {
        return this.ClientID;
      }
    }

    /// <summary>
    /// Translations to display, serialized as JSON.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("translations")]
    public string JsonTranslations
    {
      get
      {
        // Computed on every read; with the default serializer the keys become JSON property names.
        var serializer = new JavaScriptSerializer();
        return serializer.Serialize(this.Translations);
      }
    }

    /// <summary>
    /// References to the the toolbar this button extends.
    /// </summary>
    [ExtenderControlProperty]
    [IDReferenceProperty]
    [ClientPropertyName("toolbarId")]
    public string ToolbarId { get; set; }

    #endregion

    /// <summary>
    /// Translation to display
    /// </summary>
    public Dictionary<string, string> Translations { get; set; }

    #region Overriden IControl's Methods

    /// <summary>
    /// Overrides IControl.OnInit
    /// </summary>
    /// <param name="e">EventArgs.</param>
    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
    }

    /// <summary>
    /// Overrides IControl.OnPreRender.
    /// </summary>
    /// <param name="e">EventArgs.</param>
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      // Sends the ExtenderControlProperty values (id, translations, toolbarId) to the client
      // behavior; anything changed after this point does not reach the client.
      this.ScriptManager.RegisterScriptDescriptors(this);
    }

    #endregion
  }
}
