/*
 * Kinds of grammar links: primary, secondary, or opened by right-click.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum GrammarLinksType
    {
        PrimaryLink,
        SecondaryLink,
        RightClickLink
    }
}
