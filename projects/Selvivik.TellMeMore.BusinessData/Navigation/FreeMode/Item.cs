using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.Types;
using System.Xml.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// Mutualized from several items, just to share the PresentationStyle
    /// </summary>
    [DataContract]
    public class Item
    {
        #region Fields

        /// <summary>
        /// Base for free-mode items, carrying only the presentation style. Subclasses marked
        /// DataContract also serialize this member.
        /// </summary>
        private string _presentationStyle;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the presentation style.
        /// </summary>
        /// <value>The presentation style.</value>
        [XmlAttribute("PresentationStyle")]
        [DataMember]
        public string PresentationStyle
        {
            get { return _presentationStyle; }
            set { _presentationStyle = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Item"/> class.
        /// </summary>
        public Item()
        {
            // Empty string, not null, when built in code. A deserialized instance that lacks the
            // member keeps null, because constructors are not run.
            _presentationStyle = string.Empty;
        }
        
        #endregion Constructor
    }
}
