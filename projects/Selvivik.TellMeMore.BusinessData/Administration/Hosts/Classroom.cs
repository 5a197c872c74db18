using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    public class Classroom : GroupOfPupils
    {
        #region Member variables
        /// <summary>
        /// The private constructor sets this to SelvivikId.Empty. Empty therefore means "no
        /// discipline assigned" for instances that callers have not built.
        /// </summary>
        private SelvivikId _disciplineId;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the discipline unique identifier
        /// </summary>
        [DataMember]
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }
        #endregion

        #region Constructor
        private Classroom()
        {
            _disciplineId = SelvivikId.Empty;
        }

        /// <summary>
        /// Main constructor
        /// </summary>
        public Classroom(SelvivikId id, bool active, SelvivikId disciplineId, string name, string description)
            : base(id, active, name, description)
        {
            _disciplineId = disciplineId;
        }
        #endregion
    }
}
