/*
 * Prepares a letter grid and its word list for client-side script, passing them as JSON strings
 * through extender properties. During CreateChildControls it derives the grid table id from
 * ClientID and splits each GridLetters row into single-character strings stored in Letters. It
 * then serializes Letters and Words. OnPreRender registers the script descriptors that carry these
 * values. GridLetters must be set before child controls are created, because a null collection
 * makes the split throw.
 */
using System.Collections.ObjectModel;
using System.Web.Script.Serialization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;


namespace Selvivik.TellMeMore.WebControls.Learning
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.MixedWords.MixedWordsGrid.Html.MixedWordsGrid.htm", "Selvivik.TellMeMore.WebControls"),
   ToolboxData("<{0}:MixedWordsGrid runat=server></{0}:MixedWordsGrid>"),
   ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MixedWordsGrid",
      "Selvivik.TellMeMore.WebControls.Learning.MixedWords.MixedWordsGrid.Script.MixedWordsGrid.js")]
    public class MixedWordsGrid : AjaxScriptControlBase
    {
        #region PRIVATE VARIABLES

        private string _mixedWordGridcss = "mixedWordGrid";
        private string _gridTableId = string.Empty;
        #endregion

        #region PUBLIC PROPERTIES

       [ExtenderControlProperty,
       ClientPropertyName("subActivityClientId")]
        public string SubActivityClientId { get; set; }

       [ExtenderControlProperty,
       ClientPropertyName("mixedWordsGridTableClientId")]
        public string MixedWordsGridTableClientId { get; set; }

        [ExtenderControlProperty,
        ClientPropertyName("gridLettersJson")]
        public string GridLettersJson { get; set; }

        [ExtenderControlProperty,
        ClientPropertyName("wordsJson")]
        public string WordsJson { get; set; }

        public string MixedWordGridCss
        {
            get { return _mixedWordGridcss; }
            set { _mixedWordGridcss = value; }
        }

        public string GridTableId
        {
            get { return _gridTableId; }
            set { _gridTableId = value; }
        }

        public Collection<string> GridLetters 
        {
            get;
            set;
        }

         public Collection<Word> Words
        {
            get; set;
        }

         public Collection<Collection<string>> Letters
         {
             get; set;
         }

        #endregion

         #region PRIVATE METHODS

        /// <summary>
        /// Serializes with JavaScriptSerializer; a null argument yields the text null.
        /// </summary>
        private string ToJosn(object obj)
        {
            var json = new JavaScriptSerializer();
            return json.Serialize(obj);
        }

        private void CreateGridLetter(Collection<string> GridLetters)
        {
            // Replaces Letters on every call, so a repeated initialization does not append to an
            // old grid.
            Letters = new Collection<Collection<string>>();
            foreach (var row in GridLetters)
            {
                var temp = new Collection<string>();

                for (int i = 0; i < row.Length; i++)
                {
                    // Splits per UTF-16 char: row "CAT" becomes ["C","A","T"], and rows of
                    // different lengths give inner collections of different lengths.
                    var letter = row.Substring(i, 1);
                    temp.Add(letter);
                }
                Letters.Add(temp);
            }
        }

        private void Initialization()
        {
            // For ClientID "grid1" the table id is "grid1GridTable"; the same value goes to the
            // client as mixedWordsGridTableClientId.
            GridTableId = ClientID + "GridTable";
            MixedWordsGridTableClientId = GridTableId;
            CreateGridLetter(GridLetters);
            GridLettersJson = ToJosn(Letters);
            WordsJson = ToJosn(Words);
        }
      #endregion

        protected override void CreateChildControls()
        {            
            base.CreateChildControls();
            Initialization();
        }
        protected override void OnPreRender(System.EventArgs e)
        {
            // Registered after the base call, by which time CreateChildControls has filled the
            // JSON properties.
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
}
