/*
 * Reads the glossarized word forms of one sentence: positions give form ids, and those ids fetch
 * either the mapped contextual form or the raw editorial glossary link.
 */
namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.Types;

    public interface IContextualFormReader
    {
        Collection<ContextualFormPosition> GetPositionsOfContextualForms();
        GlossarizedContextualForm GetGlossarizedContextualForm(SelvivikId formId);
        Selvivik.EditorialContent.Exploitation.GlossaryLink GetGlossaryLink(SelvivikId formId);
    }
}
