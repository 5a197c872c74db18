namespace Selvivik.TellMeMore.BusinessData.Administration.OffersServicesAndLicenses
{
    #region Using Directives

    using System;

    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    #endregion

    /// <summary>
    /// Class <see cref="Offer"/> is contract corresponding to an Offer available for a Service.
    /// </summary>
    [DataContract]
    public class Offer : BusinessDataWithId
    {
        #region Data Members

        /// <summary>
        /// PeriodValidity expresses the validity period as a duration, for example TimeSpan(365, 0,
        /// 0, 0) for 365 days.
        /// </summary>
        private TimeSpan _periodValidity;
        private DisciplineForOffer _disciplineForOffer;
        private SelvivikId _disciplineId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Not yet implemented.")]
        private Offer(SelvivikId id)
            : base(id)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Discipline handled by the offer.
        /// </summary>
        [DataMember]
        public DisciplineForOffer DisciplineForOffer
        {
            // The offer keeps both a DisciplineForOffer and a separate DisciplineId. The setters
            // do not keep the two consistent.
            get { return _disciplineForOffer; }
            set { _disciplineForOffer = value; }
        }

        /// <summary>
        /// Gets or sets the discipline identifier.
        /// </summary>
        [DataMember]
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }

        /// <summary>
        /// Gets or sets period of validity of this offer expressed as a amount of time.
        /// </summary>
        [DataMember]
        public TimeSpan PeriodValidity
        {
            get { return _periodValidity; }
            set { _periodValidity = value; }
        }

        #endregion
    }
}
