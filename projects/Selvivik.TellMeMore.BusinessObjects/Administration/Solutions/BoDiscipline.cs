using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions {
    
    /// <summary>
    /// Provides methods related to solution disciplines.
    /// </summary>
    public static class BoDiscipline
    {
        /// <summary>
        /// Gets the first language for a discipline from discipline id.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>The language of the discipline.</returns>
        /// <exception cref="InvalidDisciplineIdException">
        /// Thrown if the <paramref name="disciplineId" /> is not a valid discipline id.
        /// </exception>
        /// <exception cref="DataSourceAccessException">
        /// Thrown if there is a data source access problem.
        /// </exception>
        public static string GetLanguageForDiscipline(SelvivikId disciplineId)
        {
            // When a discipline has several languages, only the first one returned by the data
            // layer is used.
            Collection<string> languages = GetLanguagesForDiscipline(disciplineId);
            // An empty list is a business error here, rather than being passed on as a null
            // language.
            if (languages.Count > 0)
            {
                return languages[0];
            }
            else
            {
                throw new BusinessException("No languages found for discipline " + disciplineId);
            }
        }

        /// <summary>
        /// Gets the languages for a discipline from discipline id.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>A collection of string representing the languages of the discipline.</returns>
        /// <exception cref="InvalidDisciplineIdException">
        /// Thrown if the <paramref name="disciplineId" /> is not a valid discipline id.
        /// </exception>
        /// <exception cref="DataSourceAccessException">
        /// Thrown if there is a data source access problem.
        /// </exception>
        public static Collection<string> GetLanguagesForDiscipline(SelvivikId disciplineId)
        {
            // Returns the data layer's collection directly, without any exception translation.
            return DaDisciplineFactory.CreateFactory().GetLanguagesForDiscipline(disciplineId);
        }

        /// <summary>
        /// Gets the collection of all available Disciplines.
        /// </summary>
        /// <returns>
        /// Every <see cref="Discipline"/> existing in the solution.
        /// </returns>
        /// <exception cref="DataSourceAccessException">
        /// Thrown if a Data Source Access Exception occurs.
        /// </exception>
        public static Collection<Discipline> GetAllAvailableDisciplines() {
            try {
                return DaDisciplineFactory.CreateFactory().GetDisciplineList();
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }
    }
}
