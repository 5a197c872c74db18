namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    #region Using Directives

using System;
using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the host administrator user account view.
    /// </summary>
    [Serializable]
    [DataContract]
    public class HostAdministratorUserAccountView : UserAccountView
    {
        #region Data Members

        /// <summary>
        /// This extends UserAccountView with an active flag. There is no constructor, so it is
        /// false on new instances while the base defaults still apply.
        /// </summary>
        private bool _hostAdministratorActive;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the Host Administrator is active.
        /// </summary>
        [DataMember]
        public bool HostAdministratorActive
        {
            // The active flag is independent of the base view's flags and is not checked against
            // them.
            get { return _hostAdministratorActive; }
            set { _hostAdministratorActive = value; }
        }
        #endregion
    }
}
