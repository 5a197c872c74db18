using System;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Context
{
    /// <summary>
    /// Context of navigation in Library mode
    /// </summary>
    [Serializable]
    public class NavigationContextLibrary : NavigationContext
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationContextLibrary"/> class.
        /// </summary>
        public NavigationContextLibrary()
        {
            // This mode adds no state of its own; it exists only so Mode reads Library instead of
            // the base default of Guided.
            Mode = NavigationMode.Library;
        }

        #endregion Constructor

        #region Overridden CLR methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // The base fields are wrapped in braces so the output matches the format of the other
            // modes.
            return ("{" + base.ToString() + "}");
        }

        #endregion Overridden CLR methods
    }
}
