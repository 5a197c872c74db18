namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class ConjugatedVerbsSubActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbsControls tmmConjugatedVerbsControls;
    }
}
