/*
 * Stores level lists from imported product levels and returns the id of each new list.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product.Importation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    public interface IDaLevelList : IDaDataAccess<LevelData>,
        IDaDataReader<LevelData>, IDaTransaction
    {
        /// <summary>
        /// The bool marks the new list as the default one; callers need the returned id to refer to
        /// the list afterwards.
        /// </summary>
        SelvivikId AddList(ProductLevelCollection levels, bool defaultList);
    }
}
