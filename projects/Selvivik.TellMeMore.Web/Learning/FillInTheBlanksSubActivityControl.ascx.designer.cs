using System.Web.UI.WebControls;
using Selvivik.Web.WebControls;


namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class FillInTheBlanksSubActivityControl
    {
        protected PlaceHolder phTextWithBlanks;

        protected PlaceHolder phFillInTheBlanksItems;

        protected SelvivikButton btnSolution;

        protected SelvivikButton btnCorrection;

        protected DragAndDropExtender tmmDragAndDropExtender;
    }
}
