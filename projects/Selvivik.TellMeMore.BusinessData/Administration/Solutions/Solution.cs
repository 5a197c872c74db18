namespace Selvivik.TellMeMore.BusinessData.Administration.Solutions
{
    #region Using Directives

using Selvivik.TellMeMore.Types;
using Selvivik.Types;

    #endregion

    /// <summary>
    /// Represents a solution.
    /// </summary>
    public class Solution : BusinessDataWithId
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Solution"/> class.
        /// </summary>
        public Solution()
            : base(SelvivikId.Empty)
        {
        }

        #endregion
    }
}
