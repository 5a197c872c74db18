namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    #region Using Directives

using System.Runtime.Serialization;
using Selvivik.Types;

    #endregion

    /// <summary>
    /// Class <see cref="PedagogicGroup"/> models the concept of a pedagogic group.
    /// </summary>
    [DataContract]
    public class PedagogicGroup : GroupOfPupils
    {
        #region Data Members

        /// <summary>
        /// The discipline and comment are added to the members inherited from GroupOfPupils.
        /// </summary>
        private SelvivikId _disciplineId;
        private string _comment;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PedagogicGroup"/> class.
        /// </summary>
        private PedagogicGroup()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PedagogicGroup"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        /// <param name="disciplineId">The discipline id.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="comment">The comment.</param>
        public PedagogicGroup(SelvivikId id, bool active, SelvivikId disciplineId, string name, string description, string comment)
            : base(id, active, name, description)
        {
            // The values are stored as given, so a null comment or SelvivikId.Empty discipline is
            // kept unchanged.
            _disciplineId = disciplineId;
            _comment = comment;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the discipline identifier.
        /// </summary>
        /// <value>The discipline identifier.</value>
        [DataMember]
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
            set { _disciplineId = value; }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [DataMember]
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        #endregion
    }
}
