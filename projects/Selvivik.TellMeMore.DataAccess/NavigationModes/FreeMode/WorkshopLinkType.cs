/*
 * Kinds of free-mode workshop link.
 */
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    /// <summary>
    /// Values run from 0 in declaration order; reordering shifts them.
    /// </summary>
    public enum WorkshopLinkType : int
    {
        GrammarLink,
        ActivityLink,
        WordLink,
        MediaVideoLink,
        VocabularyLink,
        MapLink,
        GlossaryLink
    }
}
