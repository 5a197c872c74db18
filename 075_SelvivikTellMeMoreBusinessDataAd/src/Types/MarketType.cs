#region Using


#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    #region MarketType

    public enum MarketType
    {
        /// <summary>
        /// None is the first value, so an unset market type means no market.
        /// </summary>
        None
        , CorporateLanguageSchools
        , SecondaryEducation
        , HigherEducation
    }

    #endregion
}
