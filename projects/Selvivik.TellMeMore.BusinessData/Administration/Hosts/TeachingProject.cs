namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    #region Using Directives

using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

    #endregion
    /// <summary>
    /// Class <see cref="TeachingProject"/> models a Teaching Project.
    /// </summary>
    [DataContract]
    public class TeachingProject : BusinessDataWithId
    {
        #region Data Members

        /// <summary>
        /// The parameterless constructor sets this to SelvivikId.Empty, while the public
        /// constructor takes it from the caller.
        /// </summary>
        private SelvivikId _disciplineId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachingProject"/> class.
        /// </summary>
        /// <param name="id">The id</param>
        /// <param name="disciplineId">The discipline id.</param>
        public TeachingProject(SelvivikId id, SelvivikId disciplineId) : base(id)
        {
            _disciplineId = disciplineId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachingProject"/> class.
        /// </summary>
        protected TeachingProject()
        {
            // This is protected so derived types can build an instance with an empty discipline.
            _disciplineId = SelvivikId.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the discipline id.
        /// </summary>
        /// <value>The discipline id.</value>
        [DataMember]
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }

        #endregion
    }
}
