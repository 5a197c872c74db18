namespace Selvivik.Web
{
    #region System
    using System;
    using System.Web.UI.WebControls;
    using System.Collections.ObjectModel;
    #endregion

    /// <summary>
    /// Entity to hold template parameter collection and the actual template string.
    /// </summary>
    [Serializable]
    public class TemplateUnit
    {
        #region Fields

        /// <summary>
        /// Both start empty, never null, so readers can enumerate and append without checks.
        /// </summary>
        private Collection<string> _parameters = new Collection<string>();
        private string _template = string.Empty;
        /// <summary>
        /// Gets the parameter collection
        /// </summary>
        #endregion

        #region Constructors

        public TemplateUnit()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Names in first-seen order; no setter, so callers fill the collection in place.
        /// </summary>
        public Collection<string> Parameters
        {
            get
            {
                return this._parameters;
            }
        }
        /// <summary>
        /// Gets or sets the template string.
        /// </summary>
        public string Template
        {
            get
            {
                return this._template;
            }
            set
            {
                this._template = value;
            }
        }
        #endregion
    }
}
