/*
 * Actor subtype for solution administrators that adds nothing of its own; the public constructor
 * passes id and active flag straight to Actor.
 */
namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    #region Using

    using UsersAndRoles;
    using Selvivik.Types;    

    #endregion

    public class SolutionAdministrator : Actor
    {
        #region Constructors

        private SolutionAdministrator()
            : base()
        { }

        public SolutionAdministrator(SelvivikId id, bool active) 
            : base(id, active)
        {}

        #endregion    
    }
}
