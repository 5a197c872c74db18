/*
 * Extends UserAccountView with pupil-only data: an active flag, an education level and three enum
 * settings, each a DataMember over a plain field. The constructor makes the pupil active; the enum
 * fields keep their zero values, which are AdministrationTool, Local and Yes.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using System.Runtime.Serialization;

#region Using

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    [DataContract]
    public class PupilUserAccountView : UserAccountView
    {
        #region Attributes

        private Boolean
            _pupilActive;

        private String
            _pupilEducationLevel;

        private PupilCreationMode 
            _pupilPupilCreationMode;

        private PupilLocation 
            _pupilPupilLocation;

        private RecoMode 
            _pupilRecoMode;

        #endregion

        public PupilUserAccountView()
		{
			// True only for objects built through this constructor; DataContractSerializer creates
			// instances without calling constructors, so a payload lacking PupilActive reads back
			// as false.
			_pupilActive = true;
		}

        #region Property Accessors

        [DataMember]
        public Boolean PupilActive
        {
            get { return _pupilActive; }
            set { _pupilActive = value; }
        }

        [DataMember]
        public String PupilEducationLevel
        {
            get { return _pupilEducationLevel; }
            set { _pupilEducationLevel = value; }
        }

        [DataMember]
        public PupilCreationMode PupilPupilCreationMode
        {
            get { return _pupilPupilCreationMode; }
            set { _pupilPupilCreationMode = value; }
        }

        [DataMember]
        public PupilLocation PupilPupilLocation
        {
            get { return _pupilPupilLocation; }
            set { _pupilPupilLocation = value; }
        }

        [DataMember]
        public RecoMode PupilRecoMode
        {
            get { return _pupilRecoMode; }
            set { _pupilRecoMode = value; }
        }

        #endregion


    }
}
