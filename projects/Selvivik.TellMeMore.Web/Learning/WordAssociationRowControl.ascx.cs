/*
 * Builds one draggable pairing row: a label for the source word, a source panel, and a destination
 * panel that starts with a single WordAssociationItem holding the destination text. On load the
 * row first sets the group names and creates that item. It then hands both panels, tagged with the
 * row's Index, to the shared DragAndDropExtender supplied by the parent. Index, DestinationText,
 * CorrectionButtonId and DragAndDropExtender must be set before OnLoad runs.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
	using Selvivik.TellMeMore.Web.Common;
	using Selvivik.TellMeMore.WebControls.Learning;
	using Selvivik.Web.WebControls;

    public class WordAssociationRowControl : System.Web.UI.UserControl
    {
        #region Common constant and struct

        public struct StateName
        {
            public const string WordAssociationItemSource = "source";
            public const string WordAssociationItemDestination = "dest";
        }

		#endregion

        private const string WORDASSOCIATION_ITEM_ID = "i";

        #region Private variables

        private DragAndDropExtender _dragAndDropExtender;

        #endregion

		protected System.Web.UI.WebControls.Label lblSourceWord;
		protected WordAssociationPanel tmmWordAssociationPanelSource;
		protected WordAssociationPanel tmmWordAssociationPanelDestination;

        #region Public Properties

		public int Index
		{
			get { return this._index; }
			set { this._index = value; }
		}
		
		public string SourceText
		{
			get { return this._sourceText; }
			set { this.lblSourceWord.Text = value; }
		}

		public string DestinationText
		{
			get { return this._destinationText; }
			set { this._destinationText = value; }
		}

		public DragAndDropExtender DragAndDropExtender
		{
			get { return this._dragAndDropExtender; }
			set { this._dragAndDropExtender = value; }
		}

		public string CorrectionButtonId { get; set; }
 
		#endregion

		#region Service functions

        private void AddPanelsToExtender()
        {
			this.tmmWordAssociationPanelDestination.Index = this.Index;
			this.tmmWordAssociationPanelSource.Index = this.Index;
            // Only the source panel gets CorrectionButtonId. The destination panel is added to the
            // extender before the source panel.
            this.tmmWordAssociationPanelSource.CorrectionButtonId = this.CorrectionButtonId;

			this.DragAndDropExtender.DragAndDropPanels.Add(this.tmmWordAssociationPanelDestination);
			this.DragAndDropExtender.DragAndDropPanels.Add(this.tmmWordAssociationPanelSource);
        }
        
        private void InitWordAssociationRowProperties()
        {
			this.tmmWordAssociationPanelSource.GroupName = StateName.WordAssociationItemSource;
			this.tmmWordAssociationPanelDestination.GroupName = StateName.WordAssociationItemDestination;

            WordAssociationItem item = new WordAssociationItem();
            // The item ID is the "i" prefix plus the index: Index 3 gives "i3" and
            // DestinationIndex 3. An Index that was never set stays -1 and gives "i-1".
            item.ID = WORDASSOCIATION_ITEM_ID + this.Index.ToString();
            item.Text = this._destinationText;
			// This reads the extender's ClientID, so a row whose DragAndDropExtender was not set
			// throws a NullReferenceException during OnLoad.
			item.ExtenderId = this.DragAndDropExtender.ClientID;
			item.InitialContainerClientId = this.tmmWordAssociationPanelDestination.ClientID;
            item.DestinationIndex = this.Index;

            this.tmmWordAssociationPanelSource.IsFirstTimeLoaded = true;
            this.tmmWordAssociationPanelDestination.IsFirstTimeLoaded = true;

			this.tmmWordAssociationPanelDestination.DragAndDropItems.Add(item);
			// The item goes into the panel's DragAndDropItems and also into its Controls, which
			// puts it in the page's control tree so it renders.
			this.tmmWordAssociationPanelDestination.Controls.Add(item);
        }

		#endregion

		#region Overrides

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.InitWordAssociationRowProperties();
            this.AddPanelsToExtender();
        }
        #endregion
        
        #region Private variables

		public int _index = -1;        
		private string _sourceText = string.Empty;
		private string _destinationText = string.Empty;
        
		#endregion
    }
}
