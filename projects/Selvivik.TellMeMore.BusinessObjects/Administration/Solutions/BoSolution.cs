using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions {
    /// <summary>
    /// Handles the Solution.
    /// </summary>
    public sealed class BoSolution : BoCrud<Solution> {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolution"/> class for a required pull from database.
        /// </summary>
        public BoSolution() {
            Create();
            // This solution instance has no parent entity.
            this.ParentEntityDataId = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolution"/> class for a required pull from database.
        /// </summary>
        /// <param name="solutionId">The solutionId to pull.</param>
        public BoSolution(SelvivikId solutionId) : base(solutionId) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolution"/> class for a required complementation of BusinessData with database.
        /// </summary>
        /// <param name="solutionData">The solutionData to complement.</param>
        public BoSolution(Solution solutionData) : base(solutionData) { }

        /// <summary>
        /// This function is provided to avoid BoSolution Update with parameter and BoSolution Update without parameter 
        /// in the case where the parameter is optionnal and may change the function's behavior.
        /// Deprecated: this function is not used.
        /// </summary>
        /// <param name="unused">Useless</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        public void Update(bool unused) {
            this.Update();
        }

        /// <summary>
        /// Not implemented as of yet, should not be used unless you are fully aware of the consequences.
        /// In such a case, please edit this comment.
        /// </summary>
        protected override void Create()
        {
            // Only empty solution data is set in memory; nothing is persisted.
            this.Data = new Solution();
        }

        /// <summary>
        /// Not implemented yet.
        /// </summary>
        protected override void Read()
        {
            // Fills Data with an empty solution rather than reading anything from storage.
            this.Data = new Solution();
        }

        /// <summary>
        /// Not implemented as of yet, should not be used unless you are fully aware of the consequences.
        /// In such a case, please edit this comment.
        /// </summary>
        protected override void Update()
        {
        }

        /// <summary>
        /// Should never be called.
        /// </summary>
        /// <exception cref="BusinessException">Solution deletion not allowed.</exception>
        public override void Delete()
        {
            // The solution itself can never be deleted; any call fails.
            throw new BusinessException("You just can't delete the solution");
        }

        /// <summary>
        /// Should never be called.
        /// </summary>
        /// <returns>Should not.</returns>
        public override bool CanBeDeleted()
        {
            // Always false, to match Delete, which always throws.
            return false;
        }
    }
}
