/*
 * Lists the actor kinds with explicit values 0 to 7, plus one alias.
 */
namespace Selvivik.TellMeMore.Types
{
	public enum ActorType
	{
		SolutionAdministrator = 0,
		HostAdministrator = 1,
		SupportTechnician = 2,
		ServiceProvider = 3,
		ELearningProjectManager = 4,
		Tutor = 5,
		HRManager = 6,
		Pupil = 7,
		/// <summary>
		/// An alias, not a new kind: it compares equal to HostAdministrator.
		/// </summary>
		HostAdmin = HostAdministrator,
	}
}
