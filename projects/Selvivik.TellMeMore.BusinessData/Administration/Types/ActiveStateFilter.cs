/*
 * Five filter values numbered 0 to 4; All is the default.
 */
namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    public enum ActiveStateFilter
    {
        All,
        ActiveOnly,
        InactiveOnly,
        Active,
        OnlyActiveObjects,
    }
}
