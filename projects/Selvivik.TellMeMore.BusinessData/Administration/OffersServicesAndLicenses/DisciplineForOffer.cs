/*
 * Three offer discipline choices, numbered 0 to 2; AllDisciplines is default.
 */
#region Using


#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.OffersServicesAndLicenses
{
    public enum DisciplineForOffer
    {
        AllDisciplines, OneSelectedByUser, OneSpecifiedInOffer
    }
}
