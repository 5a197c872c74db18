/*
 * Renders a list of answer choices as server-built HTML for a client script behavior, and tracks
 * which answer is selected across postbacks. Items live in a collection that is stored in
 * ObjectState during PreRender and restored in OnLoad when EnableCache is on. The selected value
 * arrives either from the posted radio group in OnLoad or from the event argument in
 * RaisePostBackEvent. At render time GetAnswersHtml walks the items and fills one shared argument
 * array for each visible item, then formats it into one of three templates, optionally followed by
 * a computer-answer block. GroupName is kept in control state so that the form key read in OnLoad
 * matches the radio name written at render time.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using System.Web;

using AjaxControlToolkit;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;

using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning {
  /// <summary>
  /// Pairs the control with a client-side type and an embedded script, and the ClientPropertyName
  /// values below are the names that script receives.
  /// </summary>
  [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox", "Selvivik.TellMeMore.WebControls.Learning.Dialogue.AnswerListBox.Script.AnswerListBox.js")]
  [ToolboxData("<{0}:AnswerListBox runat=server></{0}:AnswerListBox>")]
  public class AnswerListBox : AjaxScriptControlBase {
    /// <summary>
    /// Placeholders: {0} button text, {1} class list, {2} extra attributes, {3} tooltip text, {4}
    /// tooltip class, and the anchor carries isaudio="true".
    /// </summary>
    private const string AudioButtonForamt = "<a class='{1}' href='javascript:' hidefocus=’true‘ {2}  tooltiptext='{3}' tooltipclass='{4}' isaudio=\"true\"><span>{0}&nbsp;</span></a>";
    /// <summary>
    /// {0} is the class list, or just "hide" when the menu icon is off, and {1} holds extra
    /// attributes.
    /// </summary>
    private const string AudioMenuButtonForamt = "<a class='{0}' isaudio=\"true\" href='javascript:' {1}><span>&nbsp;</span></a>";
    /// <summary>
    /// Wraps one text piece: {0} the text, {1} a full class attribute, {2} the locution id paired
    /// with that piece by position.
    /// </summary>
    private const string TextForamt = "<span {1} locutionid='{2}'>{0}</span>";
    /// <summary>
    /// Starts hidden and {1} holds the translation, HTML-encoded with apostrophes turned into
    /// &amp;#39; so it fits the single-quoted trans attribute.
    /// </summary>
    private const string FlagButtonFormat = "<a href='javascript:' style=\"display:none;\" >&nbsp;<span class='{0}' trans='{1}'>&nbsp;</span></a>";
    // use raw html template string to make the html looks clear.
    private const string ItemWithRadioFormat = @"
<div  id='{4}' class='{17}' withradio='true' value='{9}'>
    <div class='{18}'>{0}{1}</div>
    <div {5} class='r_b' audios='{7}' trans='{8}' value='{9}' locutionscount='{15}'>
        <div class='l_b'>
            <div class='r_t'>
                <div class='l_t'>
                    <b><input type='radio' id='{10}_r' name='{11}' value='{9}' {12} class='{13}' {16}/></b>
                    <b istext='true'><label class='{14}' for='{10}_r'>{2}</label></b>
                    {3}
                </div>
            </div>
        </div>
    </div>
    <div answerrep='true' style='display:none'>{19}</div>
</div>
";

    /// <summary>
    /// Used by default because ShowRadioButton starts false; same placeholder indexes as the radio
    /// template, but with no input, so this layout posts nothing under GroupName.
    /// </summary>
    private const string ItemWithoutRadioFormat = @"
<div id='{4}' class='{17}' withradio='false' value='{9}'>
    <div {5} class='r_b' audios='{7}' trans='{8}' value='{9}' locutionscount='{15}'>
        <div class='l_b'>
            <div class='r_t'>
                <div class='l_t'>
                    <div class='{18}'>{0}{1}</div>
                    <b style='display:none;'></b>
                    <b istext='true'><label class='{14}'>{2}</label></b>
                    {3}
                </div>
            </div>
        </div>
    </div>
    <div answerrep='true' style='display:none'>{19}</div>
</div>
";

    /// <summary>
    /// Chosen only when ShowSelectedItemOnly is on, and reads just {4} id, {5} style, {14} label
    /// class and {2} text from the shared arguments.
    /// </summary>
    private const string ItemSelectedFormat = @"
        <div id='{4}' {5} class='r_b'>
            <div class='l_b'>
                <div class='r_t'>
                    <div class='l_t'>
                        <b></b>
                        <b><label class='{14}'>{2}</label></b>
                    </div>
                </div>
            </div>
        </div>
        ";

    /// <summary>
    /// Size of the shared args array; GetAnswersHtml writes slots 0 to 19 and the templates read
    /// them by these indexes.
    /// </summary>
    private const int ItemArgumentsLength = 21;

    // Fields of the css classes given with SetCssClass(field, cssClass).
    public const int AnswerAreaCssClass = (int)AnswerListBoxPanelFieldType.Control;
    public const int WordItemCssClass = (int)AnswerListBoxPanelFieldType.Item;
    public const int WordButtonCssClass = (int)AnswerListBoxPanelFieldType.RadioButton;
    public const int WordTextCssClass = (int)AnswerListBoxPanelFieldType.ItemText;
    public const int WordTextFocusedCssClass = (int)AnswerListBoxPanelFieldType.ItemTextFocused;
    public const int AudioButtonCssClass = (int)AnswerListBoxPanelFieldType.AudioButton;
    public const int AudioMenuButtonCssClass = (int)AnswerListBoxPanelFieldType.AudioMenuButton;
    public const int AudioMenuCssClass = (int)AnswerListBoxPanelFieldType.AudioMenu;

    /// <summary>
    /// Backing field; when true, only the first text piece of an item gets the highlight class and
    /// the rest get the disabled class.
    /// </summary>
    private bool _isForActivityWithReco = false;

    #region " Constructor "

    /// <summary>
    /// The control renders as a div, and any Boolean option not set here, such as ShowRadioButton
    /// or ShowComputerAnswer, starts false.
    /// </summary>
    public AnswerListBox()
      : base(HtmlTextWriterTag.Div) {
      // This name is both the radio name attribute and the Request.Form key read in OnLoad, so
      // both must stay the same.
      this.GroupName = "TmmAnswerGroup";
      this.EnableCache = true;
      this.SelectedType = AnswerListItemStateType.Initial;//normal
      this.SelectedItemClientId = "ea_selectedItem";//answer
      this.ComputerAnswerClientId = "ec_computerAnswer";
      this.ItemAudioText = string.Empty;
      this.ShowAudioButton = true;
      this.ShowAudioMenuIcon = true;
      this.ShowText = true;
      this.MarkSelectedItem = true;
      this.IsAnswerFocusedWhenPlaying = true;
      this.EnableItemPostBack = true;
      this.ItemEnabled = true;
      this.AudioSelectedNeeded = false;
    }

    #endregion

    #region " Properties "
    
    /// <summary>
    /// This reference can be replaced by the cached collection in OnLoad, or by a new one in
    /// ClearItems.
    /// </summary>
    private Collection<AnswerListItem> _items = new Collection<AnswerListItem>();
    public Collection<AnswerListItem> Items {
      get { return this._items; }
    }

    public int Count {
      get { return this._items.Count; }
    }

    public AnswerListItem this[int index] {
      get { return this._items[index]; }
      set { this._items[index] = value; }
    }

    /// <summary>
    /// Linear search on Value: the getter returns the first match or null, and the setter replaces
    /// only the first match and does nothing when no item matches.
    /// </summary>
    public AnswerListItem this[string itemValue] {
      get {
        foreach(AnswerListItem item in _items) {
          if(item.Value == itemValue) {
            return item;
          }
        }
        return null;
      }
      set {
        for(int i = 0; i < _items.Count; i++) {
          if(_items[i].Value == itemValue) {
            _items[i] = value;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Key into the Events handler list for the Selected event.
    /// </summary>
    private static object EventSelected = new object();

    [ExtenderControlProperty()]
    [ClientPropertyName("groupName")]
    public string GroupName {get; set;}

    /// <summary>
    /// state value.
    /// </summary>
    public string SelectedValue {
      // Defaults to null; it is set from the posted radio group in OnLoad and from the postback
      // argument, and ClearItems resets it.
      get {
        return this.GetStateValue<string>("SelectedValue", null);
      }
      set {
        this.SetStateValue<string>("SelectedValue", value);
      }
    }

    /// <summary>
    /// Recomputed on every access by scanning for the first item whose Value equals SelectedValue,
    /// and an item with a null Value matches while SelectedValue is null; the setter stores only
    /// the item's Value.
    /// </summary>
    public AnswerListItem SelectedItem {
      get {
        foreach(AnswerListItem item in _items) {
          if(item.Value == SelectedValue) {
            return item;
          }
        }
        return null;
      }
      set {
        SelectedValue = value.Value;
      }
    }

    /// <summary>
    /// Compared with each item's Index during rendering: the matching item gets a hidden
    /// computer-answer block and supplies NextQuestionIndex.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("goodAnswerIndex")]
    public int GoodAnswerIndex {get; set;}

    /// <summary>
    /// Overwritten by GetAnswersHtml from the good-answer item, so it reflects the items only after
    /// rendering has run.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("nextQuestionIndex")]
    public int NextQuestionIndex {get; set;}

    public bool EnableCache {get; set;}

    /// <summary>
    /// State given to the selected item while MarkSelectedItem is on; it feeds the per-state item
    /// CSS class.
    /// </summary>
    public AnswerListItemStateType SelectedType {get; set;}

    // result answer item
    [ExtenderControlProperty]
    [ClientPropertyName("selectedItemId")]
    public string SelectedItemClientId {get; set;}

    // ec_computerAnswer
    [ExtenderControlProperty]
    [ClientPropertyName("computerAnswerItemId")]
    public string ComputerAnswerClientId {get; set;}

    /// <summary>
    /// Text placed inside each audio button's span; empty by default.
    /// </summary>
    public string ItemAudioText {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("audioBehaviorId")]
    public string AudioPlayerExtenderBehaviorId {get; set;}

    /// <summary>
    /// When false, items use ItemWithoutRadioFormat and no radio inputs are rendered.
    /// </summary>
    public bool ShowRadioButton {get; set;}
    public bool ShowAudioButton {get; set;}
    public bool ShowAudioMenuIcon {get; set;}
    public bool ShowText {get; set;}
    public bool ShowComputerAnswer {get; set;}
    /// <summary>
    /// Kept in state under the key "Tanslation"; it turns on the flag button markup and the trans
    /// attribute for each item.
    /// </summary>
    public bool ShowTranslation {
      get {
        return this.GetStateValue<bool>("Tanslation", false);
      }
      set {
        this.SetStateValue<bool>("Tanslation", value);
      }
    }
    
    /// <summary>
    /// When true, unselected items and their computer-answer blocks are skipped, and the selected
    /// one uses fixed client ids.
    /// </summary>
    public bool ShowSelectedItemOnly {get; set;}

    public bool MarkSelectedItem {get; set;}

    /// <summary>
    /// When true, shown items that are not selected get the NotSelected state, and otherwise they
    /// keep whatever State they already had.
    /// </summary>
    public bool MarkUnselectedItems {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("blurSelectedItem")]
    public bool RemoveMarkOfSelectedItemWhenBlurred {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("isAnswerFocusedWhenPlaying")]
    public bool IsAnswerFocusedWhenPlaying {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("enableItemPostBack")]
    public bool EnableItemPostBack {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("uniqueId")]
    public string ClientUniqueId {
      // Gives the client script the server UniqueID.
      get { return this.UniqueID; }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("separator")]
    public string ClientSeparator {
      // Fixed "*", the same character used to split an item's LocutionId during rendering.
      get { return "*"; }
    }

    /// <summary>
    /// Inserted between text pieces of an answer; a null value appends nothing.
    /// </summary>
    [ExtenderControlProperty]
    [ClientPropertyName("locutionsSeparator")]
    public string LocutionsSeparator {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("cssAudioMenu")]
    public string CssAudioMenu {
      // These CSS getters read the same per-field class table that rendering uses, so client and
      // server agree on class names.
      get { return this.GetCssClass((int)AnswerListBoxPanelFieldType.AudioMenu); }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("cssUserAnswerItem")]
    public string CssUserAnswerItem {
      get { return this.GetCssClass((int)AnswerListBoxPanelFieldType.Item); }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("cssUserAnswerText")]
    public string CssUserAnswerText {
      get { return this.GetCssClass((int)AnswerListBoxPanelFieldType.ItemText); }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("cssUserAnswerTextFocused")]
    public string CssUserAnswerTextFocused {
      get { return this.GetCssClass((int)AnswerListBoxPanelFieldType.ItemTextFocused); }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("answerAudios")]
    public string SelectedItemAnswerAudios {
      // Null when no item is selected.
      get {
        if(SelectedItem == null) {
          return null;
        }
        return SelectedItem.Audio;
      }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("noneComputerAnswerText")]
    public bool SelectedItemNoneComputerAnswerText {
      // True when the selected item has no computer answer text, and false when nothing is
      // selected.
      get {
        if(SelectedItem == null) {
          return false;
        }
        return string.IsNullOrEmpty(SelectedItem.ComputerAnswerText);
      }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("computerAnswerAudios")]
    public string SelectedItemComputerAnswerAudios {
      get {
        if(SelectedItem == null) {
          return null;
        }
        return SelectedItem.ComputerAnswerAudio;
      }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("subActivityId")]
    public string SubActivityId {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("isForActivityWithReco")]
    public bool IsForActivityWithReco {
      get { return _isForActivityWithReco; }
      set { _isForActivityWithReco = value; }
    }

    [ExtenderControlProperty]
    [ClientPropertyName("helpSentenceListen")]
    public string HelpSentenceListen {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("helpSentencePronunciation")]
    public string HelpSentencePronunciation {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("helpCurrentLocutionListen")]
    public string HelpCurrentLocutionListen {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("helpCurrentLocutionPronunciation")]
    public string HelpCurrentLocutionPronunciation {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("helpAllLocutionsListen")]
    public string HelpAllLocutionsListen {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("activityExtenderId")]
    public string ActivityExtenderId {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("pronunciationAimControlId")]
    public string PronunciationAimControlId {get; set;}

    /// <summary>
    /// When false, every radio input gets disabled='disabled'.
    /// </summary>
    public bool ItemEnabled {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("isForDialogue")]
    public bool IsForDialogue {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("toolbarId")]
    public string ToolbarId {get; set;}

    /// <summary>
    /// Fills placeholder {17}, the class of each item's outer div.
    /// </summary>
    public string AnswerItemItemCssClass {get; set;}

    /// <summary>
    /// Fills placeholder {18}, the class of the div holding the audio and menu buttons.
    /// </summary>
    public string AnswerItemAudioCssClass {get; set;}

    [ExtenderControlProperty]
    [ClientPropertyName("audioSelectedNeeded")]
    public bool AudioSelectedNeeded {get; set;}

    #endregion

    #region " Methods "
    
    /// <summary>
    /// Get the answer list html.
    /// </summary>
    /// <returns>The html for the answers.</returns>
    private string GetAnswersHtml() {
      StringBuilder answersHtml = new StringBuilder();
      string itemCssClass = string.Empty;
      // The RadioButton field class goes onto the radio input ({13}), not onto the label.
      string textCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.RadioButton);
      string userTextCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.ItemText);
      string audioButtonCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.AudioButton);
      string audioMenuCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.AudioMenuButton);
      string flagButtonCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.TransButton);
      string computerAnswerCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.ComputerAnswerItem);
      string computerAnswerTextCssClass = this.GetCssClass((int)AnswerListBoxPanelFieldType.ComputerAnswerText);

      string checkedAttribute;
      // Read once from state so every item uses the same setting.
      bool needTanslation = this.ShowTranslation;

      // With no items the method returns an empty string.
      if(_items != null && _items.Count > 0) {
        AnswerListItem item;
        bool flagChecked;
        string[] textArray;
        // Holds its last contents across items and is refilled only when an item has a
        // TextReplacer.
        string[] textReplacerArray = new string[] {};
        string[] locutionIdArray;
        StringBuilder answerContent = new StringBuilder();
        StringBuilder answerContentTextReplacer = new StringBuilder();

        string index;
        // One array is reused for every item and the computer-answer block, so a slot that the
        // block does not set again keeps the item's value; for example, {5} keeps the item's
        // visibility style unless the item is the good answer.
        object[] args = new object[ItemArgumentsLength];

        for(int i = 0; i < _items.Count; i++) 
        {
          // Ids come from the position in the list, not from item.Index, and hidden items still
          // take a position, so for example ids can skip from ea_0 to ea_2.
          index = i.ToString( CultureInfo.CurrentUICulture );
          item = _items[i];
          // Falls back to a localized resource string when the item has no translation.
          string itemTranslation = !string.IsNullOrEmpty( item.Translation ) ? item.Translation : LocalizationUtility.GetResourceString( "STR_NO_TRANSLATION_BIS" );
          string flagButtonHtml = string.Format( CultureInfo.CurrentUICulture, FlagButtonFormat, flagButtonCssClass, HttpUtility.HtmlEncode( itemTranslation ).Replace( "'", "&#39;" ) );

          // Items with Visible false produce no markup, but their position is still counted in the
          // ids.
          if(item.Visible) {
            // An item with a null Value never counts as selected here.
            flagChecked = item.Value != null && item.Value == this.SelectedValue;
            // Item State is changed here during rendering. Selected items get SelectedType or
            // Initial; unselected items become NotSelected only when MarkUnselectedItems is on, and
            // otherwise keep their earlier State.
            if( !this.ShowSelectedItemOnly || flagChecked) {
              if(flagChecked) {
                if(MarkSelectedItem) {
                  item.State = (int)SelectedType;
                }
                else {
                  item.State = (int)AnswerListItemStateType.Initial;
                }
              }
              else if(MarkUnselectedItems) {
                item.State = (int)AnswerListItemStateType.NotSelected;
              }

              // The item class depends on the State just set, so the state rules above directly
              // change the rendered style.
              itemCssClass = GetFieldCssClass((int)AnswerListBoxPanelFieldType.Item, item.State);

              checkedAttribute = flagChecked ? "checked" : string.Empty;

              // Pieces are split on '^' after trimming outer carets, for example "^Hello^World^"
              // gives "Hello" and "World".
              textArray = item.Text.Trim( new char[] { '^' } ).Split( new char[] { '^' } );
              // Split the same way on '*', for example "*12*34*" gives "12" and "34", and paired
              // with the text pieces by position.
              locutionIdArray = !string.IsNullOrEmpty( item.LocutionId ) ? item.LocutionId.Trim( new char[] { '*' } ).Split( new char[] { '*' } ) : null;

              answerContent.Remove(0, answerContent.Length);
              // Empty pieces are skipped, but the separator test uses the piece index: "a^^b"
              // gives span a, one separator, then span b.
              for(int j = 0, l = textArray.Length; j < l; j++) {
                if(textArray[j].Length != 0) {
                  answerContent.Append( string.Format( CultureInfo.CurrentUICulture, TextForamt, textArray[j],
                    (!IsForActivityWithReco ? "class='highlight'" : (j == 0 ? "class='highlight'" : "class='disabled'")),
                    (!string.IsNullOrEmpty( item.LocutionId ) ? locutionIdArray[j] : string.Empty) ) );

                  if(j + 1 < l) {
                    answerContent.Append(this.LocutionsSeparator);
                  }
                }
              }

              answerContentTextReplacer.Remove( 0, answerContentTextReplacer.Length );
              // Built exactly like the main text and paired with the same locution ids, then
              // written into the hidden answerrep div ({19}).
              if( !string.IsNullOrEmpty( item.TextReplacer ) ) {
                textReplacerArray = item.TextReplacer.Trim( new char[] { '^' } ).Split( new char[] { '^' } );

                for( int j = 0, l = textReplacerArray.Length ; j < l ; j++ ) {
                  if( textReplacerArray[j].Length != 0 ) {
                    answerContentTextReplacer.Append( string.Format( CultureInfo.CurrentUICulture, TextForamt, textReplacerArray[j],
                      ( !IsForActivityWithReco ? "class='highlight'" : j == 0 ? "class='highlight'" : "class='disabled'" ),
                      ( !string.IsNullOrEmpty( item.LocutionId ) ? locutionIdArray[j] : string.Empty ) ) );

                    if( j + 1 < l ) {
                      answerContentTextReplacer.Append( this.LocutionsSeparator );
                    }
                  }
                }
              }
              
              // The audio button is rebuilt per item from the same shared settings; only the
              // tooltip comes from the item. When ShowAudioButton is false, "hide" is added to
              // the anchor's class attribute.
              args[0] = string.Format( CultureInfo.CurrentUICulture, AudioButtonForamt,
                this.ItemAudioText,
                this.ShowAudioButton ? audioButtonCssClass : audioButtonCssClass + " hide",
                string.Empty,
                item.AudioButtonToolTip,
                "tooltip" );
              // When the menu icon is off, the class list becomes just "hide" and drops the menu
              // class.
              args[1] = string.Format( CultureInfo.CurrentUICulture, AudioMenuButtonForamt,
                this.ShowAudioMenuIcon ? audioMenuCssClass : "hide" ,
                string.Empty );
              args[2] = answerContent.ToString();
              // A null argument formats as an empty string, so no flag markup is written when
              // translation is off.
              args[3] = needTanslation ? flagButtonHtml : null;

              // With ShowSelectedItemOnly only the selected item reaches this point, so the fixed
              // SelectedItemClientId id is used once.
              args[4] = this.ShowSelectedItemOnly ? this.SelectedItemClientId : "ea_" + index;
              // Hides the item through visibility rather than display, so the element keeps its
              // space in the layout.
              args[5] = (item.CssVisible ? string.Empty : "style='visibility:hidden';");// the element will still take the space.

              args[6] = itemCssClass;

              args[7] = item.Audio;
              // Only apostrophes are replaced here, so the text fits the single-quoted trans
              // attribute.
              args[8] = needTanslation ? itemTranslation.Replace("'", "&#39;") : null;

              args[9] = item.Value;
              args[10] = this.ClientID + "_" + index;
              args[11] = this.GroupName;
              args[12] = checkedAttribute;
              args[13] = textCssClass;
              args[14] = this.ShowText ? userTextCssClass : userTextCssClass + " hide";

              // Counts every piece, empty ones included: "a^^b" gives 3 even though two spans are
              // rendered.
              args[15] = textArray.Length;
              // Any value placed in a disabled attribute disables the radio in HTML, so the
              // attribute is written only when ItemEnabled is false.
              args[16] = this.ItemEnabled ? string.Empty : "disabled='disabled'";

              args[17] = AnswerItemItemCssClass;
              args[18] = AnswerItemAudioCssClass;

              args[19] = answerContentTextReplacer.ToString();

              // Under ShowSelectedItemOnly an item reaching here is always the selected one, so
              // ItemSelectedFormat is used.
              answersHtml.Append(
                string.Format( CultureInfo.CurrentUICulture, 
                  this.ShowSelectedItemOnly && flagChecked != false ? ItemSelectedFormat : ( this.ShowRadioButton ? ItemWithRadioFormat : ItemWithoutRadioFormat ),
                  args ) );

              // From here flagChecked means "this item is the good answer", not "this item is
              // selected".
              flagChecked = item.Index == this.GoodAnswerIndex;
              // The computer-answer block follows the good answer, or every shown item when
              // ShowComputerAnswer is on.
              if(flagChecked || this.ShowComputerAnswer) {
                // The computer answer is a single span with no class and no locution id.
                args[2] = string.Format( CultureInfo.CurrentUICulture, TextForamt, item.ComputerAnswerText, string.Empty, string.Empty );
                args[4] = this.ShowSelectedItemOnly ? this.ComputerAnswerClientId : "ec_" + index;
                if(flagChecked) {
                  // The good answer's computer-answer block is rendered but kept hidden; other
                  // blocks keep the item's own visibility style.
                  args[5] = "style='visibility:hidden';";// the element will still take the space.
                }
                args[6] = computerAnswerCssClass;
                args[7] = item.ComputerAnswerAudio;
                // Null, and so omitted, when translation is off or the item has no computer answer
                // translation.
                args[8] = needTanslation && item.ComputerAnswerTranslation != null ? item.ComputerAnswerTranslation.Replace("'", "&#39;") : null;
                args[10] = this.ClientID + "_cp_" + index;
                args[14] = this.ShowText ? computerAnswerTextCssClass : computerAnswerTextCssClass + " hide";
                
                answersHtml.Append(
                  string.Format(
                    CultureInfo.CurrentUICulture, 
                    this.ShowSelectedItemOnly ? ItemSelectedFormat : ( this.ShowRadioButton ? ItemWithRadioFormat : ItemWithoutRadioFormat ),
                    args));
              }

              if(flagChecked) {
                // If several shown items share the good index, the last one rendered sets the
                // value.
                this.NextQuestionIndex = item.NextQuestionIndex;
              }
            }
          }
        }//for loop value.Count
      }//if
      return answersHtml.ToString();
    }//end GetAnswersHtml

    /// <summary>
    /// Stores the group name beside the base state in a Pair, or alone as a string when the base
    /// state is null; LoadControlState relies on this shape.
    /// </summary>
    protected override object SaveControlState() {
      object value = base.SaveControlState();
      if(this.GroupName != null) {
        if(value != null) {
          return new Pair(value, this.GroupName);
        }
        return this.GroupName;
      }
      return value;
    }

    protected override void LoadControlState(object savedState) {
      // Reads a Pair as base state plus group name and a plain string as the group name, and
      // passes any other value to the base class.
      if(savedState != null) {
        Pair baseState = savedState as Pair;
        if(baseState != null) {
          base.LoadControlState(baseState.First);
          this.GroupName = (baseState.Second as string);
          return;
        }
        string radioButtonListState = (savedState as string);
        if(radioButtonListState != null) {
          this.GroupName = radioButtonListState;
          return;
        }
        base.LoadControlState(savedState);
      }
    }

    protected override void AddAttributesToRender(HtmlTextWriter writer) {
      base.AddAttributesToRender(writer);
      //parent div
      writer.AddAttribute(HtmlTextWriterAttribute.Class, this.GetCssClass((int)AnswerListBoxPanelFieldType.Control));//parent
    }

    protected override void RenderContents(HtmlTextWriter writer) {      
      // The answer markup is written after whatever the base class renders inside the div.
      base.RenderContents(writer);
      writer.Write(this.GetAnswersHtml());
    }
    protected override void Render(HtmlTextWriter writer) {
      base.RenderBase(writer);
    }

    #endregion
    
    #region " Custom Events "

    /// <summary>
    /// Creates the collection again if it is null, which can happen when the cached object in
    /// OnLoad is not a Collection of AnswerListItem.
    /// </summary>
    public void AddItem(AnswerListItem item) {
      if(_items == null) {
        _items = new Collection<AnswerListItem>();
      }
      _items.Add(item);
    }

    public void ClearItems() {
      // A new collection is assigned, so the old instance still held in ObjectState is replaced
      // only at the next PreRender.
      _items = new Collection<AnswerListItem>();
      this.SelectedValue = null;
    }

    public event EventHandler Selected {
      add { Events.AddHandler(EventSelected, value); }
      remove { Events.RemoveHandler(EventSelected, value); }
    }

    protected virtual void OnSelected(EventArgs e) {
      // Handlers are kept in the control's Events list under EventSelected, and nothing runs when
      // none are attached.
      EventHandler eventSelected = Events[EventSelected] as EventHandler;
      if(eventSelected != null) {
        eventSelected(this, e);
      }
    }

    public ClientEventHandler ClientSelected {
      // The handler is kept in state and passed to the client in string form through
      // OnClientSelected, which is null when no handler is set.
      get { return GetStateValue<ClientEventHandler>("ClientSelected", null); }
      set { SetStateValue<ClientEventHandler>("ClientSelected", value); }
    }

    [ExtenderControlEvent]
    [ClientPropertyName("onClientSelected")]
    public string OnClientSelected {
      get {
        return (ClientSelected != null) ? ClientSelected.ToString() : null;
      }
    }
    #endregion

    #region " Events Launch "

    protected override void OnInit(EventArgs e) {
      base.OnInit(e);
      // Without this registration ASP.NET would not call SaveControlState and LoadControlState,
      // and GroupName would fall back to its default on postback.
      this.Page.RegisterRequiresControlState(this);
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      this.Attributes.Add("isanswerlistbox", "true");

      object obj;
      // Restores the items cached under the same key that OnPreRender writes, before the selection
      // is read.
      if(this.EnableCache && this.ObjectState.TryGetValue("AnswerListBoxItems", out obj) ) {
        this._items = (obj as Collection<AnswerListItem>);
      }
      // the selected value is posted back with the radio group.
      string ansListSelectedValue = HttpContext.Current.Request.Form[this.GroupName];
      // A missing form value leaves SelectedValue as it was; the radio-less layout posts no value
      // under this key, so selection then comes from RaisePostBackEvent.
      if(ansListSelectedValue != null) {
        this.SelectedValue = ansListSelectedValue;
      }
    }

    public override void RaisePostBackEvent(string eventArgument) {
      base.RaisePostBackEvent(eventArgument);

      // An empty argument keeps the current SelectedValue, and Selected is raised either way.
      if(!string.IsNullOrEmpty(eventArgument) )
      {
        // the event argument is the value of the selected answer.
        this.SelectedValue = eventArgument;
      }
      OnSelected(EventArgs.Empty);
    }

    protected override void OnPreRender(EventArgs e) {
      base.OnPreRender(e);
      // Registers the client behavior's descriptors, which is how the ExtenderControlProperty
      // values reach the script.
      this.ScriptManager.RegisterScriptDescriptors( this );

      if(this.EnableCache) {
        // Caches the current items, including any State changes from the previous render, for the
        // next request's OnLoad.
        this.ObjectState[ "AnswerListBoxItems" ] = _items;
      }
    }

    #endregion

    #region " Client events "

    public ClientEventHandler ClientBeforePlay {
      // Kept in state; OnClientBeforePlay sends its string form to the client, or null when it is
      // unset.
      get { return GetStateValue<ClientEventHandler>("ClientBeforePlay", null); }
      set { SetStateValue<ClientEventHandler>("ClientBeforePlay", value); }
    }

    [ExtenderControlEvent]
    [ClientPropertyName("onBeforePlay")]
    public string OnClientBeforePlay {
      get {
        return (ClientBeforePlay != null) ? ClientBeforePlay.ToString() : null;
      }
    }

    public ClientEventHandler ClientPlaying {
      // Kept in state and exposed to the client as onPlaying through OnClientPlaying.
      get { return GetStateValue<ClientEventHandler>("ClientPlaying", null); }
      set { SetStateValue<ClientEventHandler>("ClientPlaying", value); }
    }

    [ClientPropertyName("onPlaying")]
    [ExtenderControlEvent]
    public string OnClientPlaying {
      get {
        return (ClientPlaying != null) ? ClientPlaying.ToString() : null;
      }
    }

    public ClientEventHandler ClientPlayed {
      // Kept in state and exposed to the client as onPlayed through OnClientPlayed.
      get { return GetStateValue<ClientEventHandler>("ClientPlayed", null); }
      set { SetStateValue<ClientEventHandler>("ClientPlayed", value); }
    }

    [ExtenderControlEvent]
    [ClientPropertyName("onPlayed")]
    public string OnClientPlayed {
      get {
        return (ClientPlayed != null) ? ClientPlayed.ToString() : null;
      }
    }

    /// <summary>
    /// video control bar.
    /// </summary>
    [ClientPropertyName("videoControlBarId")]
    [ExtenderControlProperty]
    public string VideoControlBarId {get;set;}

    #endregion
  }
}
