/*
 * A dynamic control loader that can also start an activity from a parameter.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public interface IActivityControlLoader : IDynamicControlLoader
	{
        void StartActivity(StartActivityParameter parameter);
	}
}
