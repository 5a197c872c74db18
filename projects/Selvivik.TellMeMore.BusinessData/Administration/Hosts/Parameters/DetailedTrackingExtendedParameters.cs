namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the extended parameters for the detailed tracking of a host.
    /// </summary>
    [DataContract]
    public class DetailedTrackingExtendedParameters
    {
        #region Data Members

        /// <summary>
        /// Every flag below starts true in the constructor. DataContractSerializer does not run
        /// constructors, so a member missing from a received message comes through as false, not
        /// true.
        /// </summary>
        private bool _enablePlanningEvents;
        private bool _enableInitialLevel;
        private bool _enableServicesTracking;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedTrackingExtendedParameters"/> class.
        /// </summary>
        public DetailedTrackingExtendedParameters()
        {
            // The defaults switch all extended tracking on. A new instance therefore tracks
            // planning events, initial level and services until a caller turns them off.
            _enablePlanningEvents = true;
            _enableInitialLevel = true;
            _enableServicesTracking = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the Pupil's actions of the affected planning training CoP tracks planning events.
        /// </summary>
        [DataMember]
        public bool EnablePlanningEvents
        {
            // This is exchanged as a DataMember. Renaming the property changes the contract name
            // unless a Name is given on the attribute.
            get { return _enablePlanningEvents; }
            set { _enablePlanningEvents = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Pupil's initial level tracking is active.
        /// </summary>
        [DataMember]
        public bool EnableInitialLevel
        {
            get { return _enableInitialLevel; }
            set { _enableInitialLevel = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the services tracking is active.
        /// </summary>
        [DataMember]
        public bool EnableServicesTracking
        {
            get { return _enableServicesTracking; }
            set { _enableServicesTracking = value; }
        }

        #endregion
    }
}
