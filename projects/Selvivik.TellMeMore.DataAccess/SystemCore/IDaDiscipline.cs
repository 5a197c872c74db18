/*
 * Reads disciplines with their languages, and saves a discipline's title and description.
 */
using System.Collections.ObjectModel;
   
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaDiscipline : IDaDataReader<Discipline>, IDaTransaction
    {
        Collection<string> GetLanguagesForDiscipline(SelvivikId disciplineId);

        Collection<Discipline> GetDisciplineList();

        /// <summary>
        /// Its only write; title and description are replaced together in one call.
        /// </summary>
        void SaveDisciplineDescription(SelvivikId disciplineId,
            string title, string description);
    }
}
