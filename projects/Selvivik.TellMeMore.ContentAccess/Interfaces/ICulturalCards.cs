/*
 * Contract for cultural cards content, adding a list of themes to the activity and by-id
 * sub-activity readers.
 */
namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;

    public interface ICulturalCards : IActivityReader, ISubActivityReaderById
    {
        Collection<Theme> GetCollectionOfThemes();
    }
}
