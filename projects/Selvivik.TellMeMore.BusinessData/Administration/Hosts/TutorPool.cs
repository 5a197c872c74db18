using System.ServiceModel;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Links a tutor pool to a single discipline. There is no parameterless constructor and no
    /// DataContract, so both ids come only through the constructor.
    /// </summary>
    public class TutorPool : BusinessDataWithId
    {
        #region Member Data
        private Selvivik.Types.SelvivikId _disciplineId;
        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets the id of the discipline.
        /// </summary>
        /// <value>The id of the discipline</value>
        public Selvivik.Types.SelvivikId IdDiscipline
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Construct a new Tutor pool instance
        /// </summary>
        /// <param name="id">The tutor pool id.</param>
        /// <param name="disciplineId">The discipline id.</param>
        public TutorPool(SelvivikId id, SelvivikId disciplineId)
            : base(id)
        {
            _disciplineId = disciplineId;
        }
        #endregion
    }
}
