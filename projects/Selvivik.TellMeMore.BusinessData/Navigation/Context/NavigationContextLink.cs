using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Context of navigation in Link mode
    /// </summary>
    [Serializable]
    public class NavigationContextLink : NavigationContext
    {
        #region Fields

        /// <summary>
        /// Empty by default, meaning no link source has been recorded.
        /// </summary>
        private SelvivikId _linkFrom;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the link from.
        /// </summary>
        /// <value>The link from.</value>
        public SelvivikId LinkFrom
        {
            get { return _linkFrom; }
            set { _linkFrom = value; }
        }
        
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationContextLink"/> class.
        /// </summary>
        public NavigationContextLink()
        {
            // The base constructor set Mode to Guided, so it must be switched to Link here.
            _linkFrom = SelvivikId.Empty;
            Mode = NavigationMode.Link;
        }

        #endregion Constructor

        #region Overridden CLR methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Gives for example "{DI=..; M=Link; ..; LF=..}".
            return ("{" + base.ToString() + "; LF=" + _linkFrom + "}");
        }

        #endregion Overridden CLR methods
    }
}
