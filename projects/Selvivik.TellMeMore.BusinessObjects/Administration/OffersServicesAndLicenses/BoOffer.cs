using System;
using Selvivik.TellMeMore.BusinessData.Administration.OffersServicesAndLicenses;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.OffersServicesAndLicenses {
    
    /// <summary>
    /// Handles an offer.
    /// </summary>
    public sealed class BoOffer : BoCrud<Offer> {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoOffer"/> class.
        /// </summary>
        public BoOffer() {
            Create();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoOffer"/> class.
        /// </summary>
        /// <param name="id">Updated offer id.</param>
        public BoOffer(SelvivikId id) : base(id) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoOffer"/> class.
        /// </summary>
        /// <param name="offer">Updated offer business data.</param>
        public BoOffer(Offer offer) : base(offer) {
        }

        /// <summary>
        /// Updates a offer business data based on the current workflow.
        /// </summary>
        /// <param name="unused">Useless paramter to avoid parameterless overloads.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        public void Update(bool unused) {
            Update();
        }

        /// <summary>
        /// Creates a new offer in the database.
        /// </summary>
        protected override void Create() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reads the offer from the database and updates the business data.
        /// </summary>
        protected override void Read() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Updates business data to the database.
        /// </summary>
        protected override void Update() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Deletes the offer from the database and clears the business data and Id.
        /// </summary>
        public override void Delete() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Analyzes if a Offer offer can be deleted.
        /// </summary>
        /// <returns>
        /// <para>TRUE if the Offer offer can be deleted.</para>
        /// <para>FALSE otherwise.</para>
        /// </returns>
        public override bool CanBeDeleted() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
