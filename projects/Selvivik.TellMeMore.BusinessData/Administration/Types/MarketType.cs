/*
 * Market categories numbered 0 to 13 in declaration order, None being 0 and the default; inserting
 * or reordering members shifts every later value.
 */
#region Using


#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    #region MarketType

    public enum MarketType
    {
        None
        , CorporateLanguageSchools
        , SecondaryEducation
        , HigherEducation,
        CorporateTraining,
        Edu,
        Education,
        Enterprise,
        FrenchEducation,
        Ils,
        Other,
        SelfTraining,
        Trial,
        USEducation,
    }

    #endregion
}
