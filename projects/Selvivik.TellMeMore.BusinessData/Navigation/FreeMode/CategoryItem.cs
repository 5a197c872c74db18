using Selvivik.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// Category Item - A category is an abstract aggregation of ActivityTypes.
    /// </summary>
    [DataContract]
    public class CategoryItem : Item
    {
        #region Fields

        /// <summary>
        /// Category entry: an id and a description text only, with no child types;
        /// CategoryTypeGroupItem adds those.
        /// </summary>
        private SelvivikId _id;
        private string _text;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the text ot the category (description).
        /// </summary>
        /// <value>The text.</value>
        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryItem"/> class.
        /// </summary>
        public CategoryItem()
        {
            // Empty id and empty text mean an unassigned category.
            _id = SelvivikId.Empty;
            _text = string.Empty;
        }

        #endregion Constructor
    }
}
