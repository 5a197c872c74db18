namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class WordAndFunctionsSubActivityControl : Selvivik.TellMeMore.Web.Learning.TmmUserControl
    {
    }
}
