/*
 * Adds one DataMember flag, SolutionAdministratorActive, to UserAccountView. With no constructor
 * the flag starts false, whereas the pupil and tutor views set theirs to true.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using System.Runtime.Serialization;

#region Using

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    [DataContract]
    public class SolutionAdministratorUserAccountView : UserAccountView
    {
        #region Attributes

        private Boolean
            _solutionAdministratorActive;

        #endregion

        #region Property Accessors

        [DataMember]
        public Boolean SolutionAdministratorActive
        {
            get { return _solutionAdministratorActive; }
            set { _solutionAdministratorActive = value; }
        }

        #endregion
    }
}
