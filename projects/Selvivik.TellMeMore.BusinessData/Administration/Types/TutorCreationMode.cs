/*
 * Two modes; Standard is 0, the value of any unset field.
 */
namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    public enum TutorCreationMode
    {
        Standard, Platform
    }
}
