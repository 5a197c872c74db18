#region Using

using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    #region Role

    /// <summary>
    /// [Service] Admin
    /// A role is a type of user in a Tell Me More solution.
    /// </summary>
    public class Role : BusinessDataWithId
    {
        #region Attributes

        string _name;
        string _description;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so a role can only be built in code with an id, a name and a description.
        /// </summary>
        private Role()
            : base()
        { }

        /// <summary>
        /// Name and description are stored as given. Null is not rejected.
        /// </summary>
        public Role(SelvivikId id, string name, string description)
            : base(id)
        {
            _name = name;
            _description = description;
        }

        #endregion

        #region Property accessors

        /// <summary>
        /// The Role name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The Role description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion
    }

    #endregion
}
