/*
 * Chooses media-word association display with or without Reco.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum DisplayMode
    {
        MediaWordAssociationWithoutReco,
        MediaWordAssociationWithReco
    }
}
