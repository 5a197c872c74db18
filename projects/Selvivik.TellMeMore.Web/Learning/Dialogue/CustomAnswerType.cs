/*
 * Four kinds of dialogue answer: good, bad, solution and computer.
 */
namespace Selvivik.TellMeMore.Web.Learning.Dialogue
{
	public enum CustomAnswerType 
	{
		UserGoodAnswer,
		SolutionAnswer,
		UserBadAnswer,
		ComputerAnswer
	}
}
