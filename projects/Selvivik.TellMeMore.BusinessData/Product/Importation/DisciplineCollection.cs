namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// collection of disicpline
    /// </summary>
    [Serializable()]
    public class DisciplineCollection : Collection  <Discipline>
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DisciplineCollection()
        {
        }
        #endregion

        #region public methods

        /// <summary>
        /// Add a discipline
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <param name="languages"></param>
        public void AddDiscipline(string disciplineId, Collection<string> languages)
        {
            // No duplicate check is made, so the same disciplineId can appear more than once.
            this.Add(new Discipline(disciplineId, languages));
        }

        #endregion
    }
}
