using System;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoPeriod
    /// </summary>
    public class BoPeriod : BoCrud<Period>
    {
        #region Constructors

        /// <summary>
        /// The empty constructor neither reads nor creates, so Data stays unset.
        /// </summary>
        public BoPeriod()
        {
        }

        /// <summary>
        /// For Existing objects read from Data Base, you just need to give the SelvivikId.
        /// </summary>
        /// <param name="id">The SelvivikId of the BoPeriod to Read</param>
        public BoPeriod(SelvivikId id) : base(id) { }

        /// <summary>
        /// Wrapping existing data is the only working use of this class; every CRUD operation below
        /// throws.
        /// </summary>
        public BoPeriod(Period period) : base(period)
        {
        }

        #endregion Constructors

        #region Non Public Methods

        protected override void Create()
        {
            // Create, Read, Update, Delete and CanBeDeleted all throw NotImplementedException, so
            // periods can be held in memory but never persisted.
            throw new NotImplementedException("BoPeriod.Create");
        }

        protected override void Read()
        {
            throw new NotImplementedException("BoPeriod.Read");
        }

        protected override void Update()
        {
            throw new NotImplementedException("BoPeriod.Update");
        }

        public override void Delete()
        {
            throw new NotImplementedException("BoPeriod.Delete");
        }

        public override bool CanBeDeleted()
        {
            throw new NotImplementedException("BoPeriod.CanBeDeleted");
        }

        #endregion Non Public Methods
    }
}
