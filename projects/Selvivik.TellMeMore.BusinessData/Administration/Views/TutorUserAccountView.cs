/*
 * Extends UserAccountView with a tutor's settings: an active flag, nine further permission and
 * display flags, a description and a creation mode, each a DataMember over a plain field. The
 * constructor sets every flag true, the description to an empty string and the mode to Standard,
 * so a freshly built view starts with everything enabled until a caller switches flags off.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using System.Runtime.Serialization;

#region Using

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    [DataContract]
    public class TutorUserAccountView : UserAccountView
    {
        #region Attributes

        private Boolean 
            _tutorActive;
        private Boolean 
            _tutorAccessAllPupilAccounts;
        private Boolean 
            _tutorCanBurnLicenses;
        private String 
            _tutorDescription;
        private Boolean 
            _tutorShowLegalInformation;
        private Boolean 
            _tutorEnableAdditionalTasksAccess;
        private Boolean 
            _tutorEnableContentAndPrintingParameters;
        private Boolean 
            _tutorEnablePupilTrackingAccess;
        private Boolean 
            _tutorEnableSystemEventsAccess;
        private Boolean 
            _tutorShowHelpTools;
        private TutorCreationMode 
            _tutorTutorCreationMode;

        private Boolean
            _tutorEnableServiceTrackingAccess;

        #endregion

        /// <summary>
        /// Every field is assigned here, so a new field needs its default added here too;
        /// DataContractSerializer does not run this constructor, so flags absent from a payload
        /// come back false and the description null.
        /// </summary>
        public TutorUserAccountView()
        {
			_tutorActive = true;
			_tutorAccessAllPupilAccounts = true;
			_tutorCanBurnLicenses = true;
			// Empty rather than null, so TutorDescription on a new view returns a usable string
			// until a caller sets null.
			_tutorDescription = string.Empty;
			_tutorShowLegalInformation = true;
			_tutorEnableAdditionalTasksAccess = true;
			_tutorEnableContentAndPrintingParameters = true;
			_tutorEnablePupilTrackingAccess = true;
            _tutorEnableServiceTrackingAccess = true;
			_tutorEnableSystemEventsAccess = true;
			_tutorShowHelpTools = true;
			// Standard is TutorCreationMode's zero value, so this matches the default the field
			// would have anyway.
			_tutorTutorCreationMode = TutorCreationMode.Standard;
        }


        #region Property Accessors

        [DataMember]
        public Boolean
            TutorActive
        {
            get { return _tutorActive; }
            set { _tutorActive = value; }
        }

        [DataMember]
        public Boolean
            TutorAccessAllPupilAccounts
        {
            get { return _tutorAccessAllPupilAccounts; }
            set { _tutorAccessAllPupilAccounts = value; }
        }

        [DataMember]
        public Boolean
            TutorCanBurnLicenses
        {
            get { return _tutorCanBurnLicenses; }
            set { _tutorCanBurnLicenses = value; }
        }

        [DataMember]
        public String
            TutorDescription
        {
            get { return _tutorDescription; }
            // Accepts null, replacing the empty-string default.
            set { _tutorDescription = value; }
        }

        [DataMember]
        public Boolean
            TutorShowLegalInformation
        {
            get { return _tutorShowLegalInformation; }
            set { _tutorShowLegalInformation = value; }
        }

        [DataMember]
        public Boolean
            TutorEnableAdditionalTasksAccess
        {
            get { return _tutorEnableAdditionalTasksAccess; }
            set { _tutorEnableAdditionalTasksAccess = value; }
        }

        [DataMember]
        public Boolean
            TutorEnableContentAndPrintingParameters
        {
            get { return _tutorEnableContentAndPrintingParameters; }
            set { _tutorEnableContentAndPrintingParameters = value; }
        }

        [DataMember]
        public Boolean
            TutorEnablePupilTrackingAccess
        {
            get { return _tutorEnablePupilTrackingAccess; }
            set { _tutorEnablePupilTrackingAccess = value; }
        }

        [DataMember]
        public Boolean
            TutorEnableServiceTrackingAccess
        {
            get { return _tutorEnableServiceTrackingAccess; }
            set { _tutorEnableServiceTrackingAccess = value; }
        }

        [DataMember]
        public Boolean
            TutorEnableSystemEventsAccess
        {
            get { return _tutorEnableSystemEventsAccess; }
            set { _tutorEnableSystemEventsAccess = value; }
        }

        [DataMember]
        public Boolean
            TutorShowHelpTools
        {
            get { return _tutorShowHelpTools; }
            set { _tutorShowHelpTools = value; }
        }

        [DataMember]
        public TutorCreationMode
            TutorTutorCreationMode
        {
            get { return _tutorTutorCreationMode; }
            set { _tutorTutorCreationMode = value; }
        }

        #endregion

    }
}
