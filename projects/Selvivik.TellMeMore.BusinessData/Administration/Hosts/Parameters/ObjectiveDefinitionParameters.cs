/*
 * Data contract holding three switches for objective definition: defining the level with a
 * positioning test, redefining objectives, and language type selection mode. The constructor turns
 * on the last two only, so a new instance starts with the positioning test switch off.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class ObjectiveDefinitionParameters
    {
        #region Variables
		/// <summary>
		/// The constructor never assigns this field, so a constructed instance holds false here
		/// while the other two switches are true.
		/// </summary>
		private bool _enableDefineLevelWithPositioningTest;
        private bool _enableRedefineObjectives;
        private bool _languageTypeSelectionMode;
        #endregion

        #region Properties
        [DataMember]
        public bool EnableDefineLevelWithPositioningTest
        {
            get { return _enableDefineLevelWithPositioningTest; }
            set { _enableDefineLevelWithPositioningTest = value; }
        }
        [DataMember]
        public bool EnableRedefineObjectives
        {
            get { return _enableRedefineObjectives; }
            set { _enableRedefineObjectives = value; }
        }
        [DataMember]
        public bool LanguageTypeSelectionMode
        {
            get { return _languageTypeSelectionMode; }
            set { _languageTypeSelectionMode = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectiveDefinitionParameters"/> class.
        /// </summary>
        public ObjectiveDefinitionParameters()
        {
            // Only these two are set; under DataContractSerializer no constructor runs, so all
            // three start false on a deserialized instance missing them.
            _enableRedefineObjectives = true;
            _languageTypeSelectionMode = true;
        }
        #endregion
    }
}
