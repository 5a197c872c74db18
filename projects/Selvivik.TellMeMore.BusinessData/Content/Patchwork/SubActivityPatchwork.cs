namespace Selvivik.TellMeMore.BusinessData.Content.Patchwork
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Association;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;
    
    /// <summary>
    /// Represents a sub activity of Patchwork type.
    /// </summary>
    [DataContract]
    public class SubActivityPatchwork : SubActivityAssociation<Medium, Sentence>
    {
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityPatchwork class.
        /// </summary>
        public SubActivityPatchwork()
            : base()
        {
        }

        #endregion
    }
}
