/*
 * Supplies the design-time designer that AnswerAnimationExtender names in its Designer attribute.
 */
using System.Web.UI.Design;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	public class AnswerAnimationDesigner : ControlDesigner
	{
	}
}
