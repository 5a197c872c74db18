namespace Selvivik.TellMeMore.Cache.FreeMode
{
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.Cache.Exceptions;
    /// <summary>
    /// Free Mode Configuration Cache.
    /// </summary>
    public class FreeModeConfiguration
    {
        /// <summary>
        /// The wrapper stores this business configuration by reference, so changes made to it later
        /// through the caller's variable are also seen in the cache.
        /// </summary>
        private Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration _configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeModeConfiguration" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public FreeModeConfiguration(Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
        {
            // A null configuration is accepted and is later returned by GetElement as if no entry
            // existed.
            this._configuration = configuration;
        }
        /// <summary>
        /// Gets or sets the Configuration.
        /// </summary>
        /// <value>The Configuration.</value>
        public Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration Configuration
        {
            get { return this._configuration; }
            set { this._configuration = value; }
        }
    }
}
