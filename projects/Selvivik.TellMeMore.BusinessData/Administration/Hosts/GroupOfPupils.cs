/*
 * Base data contract for groups of pupils, holding an active flag, name and description on top of
 * the id kept by BusinessDataWithId. AdministrativeGroup, Classroom and Client derive from it and
 * forward their first four constructor arguments here. The public constructor stores each value as
 * given; the protected one leaves the name and description null and Active false.
 */
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    public class GroupOfPupils : BusinessDataWithId
    {
        private string _name;
        private string _description;
        /// <summary>
        /// Active is a DataMember, so under this DataContract it is carried across
        /// the service boundary.
        /// </summary>
        private bool _active;

        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #region Contructor
        /// <summary>
        /// Protected so derived types can chain to it; it leaves name and description null and
        /// Active false.
        /// </summary>
        protected GroupOfPupils()
        {

        }

        /// <summary>
        /// The id goes to BusinessDataWithId; only the other three values are kept in this class.
        /// </summary>
        public GroupOfPupils(SelvivikId id, bool active, string name, string description)
            : base(id)
        {
            _active = active;
            _name = name;
            _description = description;
        }
        #endregion


    }
}
