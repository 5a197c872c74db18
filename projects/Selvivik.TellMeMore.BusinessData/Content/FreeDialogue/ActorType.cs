/*
 * Names the speaker roles in a free dialogue; with no explicit values, SystemContextualMessage is
 * zero and the default.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
	public enum ActorType
	{
		SystemContextualMessage,
		Indifferent,
		RobotWoman,
		RobotMan,
		RobotChild,
		UserWoman,
		UserMan,
		UserChild,
		Child,
		Dog,
		Grownup,
		MainCharacter,
		OldPeople,
		OverSender,
		Student,
		Teenager,
		YoungAdult,
	}
}
