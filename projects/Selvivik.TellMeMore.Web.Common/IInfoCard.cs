/*
 * A data card shown in a view mode that loads a record by its key values, then saves or deletes
 * it.
 */
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Common
{
    public interface IInfoCard
    {
        ViewMode ViewMode { get; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", 
            "CA1819:PropertiesShouldNotReturnArrays")]
        object[] KeyValues { get; }

        void LoadData(object[] keyValues);
        void SaveData();
        void DeleteData();
    }
}
