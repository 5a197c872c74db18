/*
 * Guided-mode cell data access, adding to the inherited members one loader for a single cell by id
 * and one returning all cells of a sequence, both taking requiredLanguages.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Resources;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    /// <summary>
    /// DaCell interface
    /// </summary>
    public interface IDaCell : IDaDataAccess<Cell>, IDaDataReader<Cell>, IDaTransaction
    {
        Cell LoadById(SelvivikId cellId, Collection<string> requiredLanguages);
        Collection<Cell> LoadBySequence(SelvivikId sequenceId, Collection<string> requiredLanguages);
    }
}
