/*
 * Contract for conjugation content: besides reading the activity and sub-activities by id, it
 * lists verbs for a library level and searches verbs by a pattern and a set of prefixes.
 */
namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    public interface IConjugation : IActivityReader, ISubActivityReaderById
    {
        Collection<Verb> GetVerbsFilteredByLevel(LibraryLevel level);
        Collection<Verb> FindVerbs(string searchPattern, Collection<string> prefixes);
    }
}
