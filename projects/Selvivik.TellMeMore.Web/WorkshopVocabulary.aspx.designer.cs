namespace Selvivik.TellMeMore.Web
{
    public partial class WorkshopVocabulary
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopVocabularyUserControl WorkshopVocabulary1;
    }
}
