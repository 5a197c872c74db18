using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// grammar submenu.
    /// </summary>
    public class Submenu
    {    
        /// <summary>
        /// Gets or sets link.
        /// </summary>
        /// <value>Represents the link.</value>
        public Link Link { get; set; }

        /// <summary>
        /// Gets or sets submenus.
        /// </summary>
        /// <value>Represents submenus.</value>
        public Collection<Submenu> Submenus { get; set; }
    }
}
