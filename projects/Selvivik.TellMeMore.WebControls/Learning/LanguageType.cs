/*
 * Tells whether text uses the interface language or the course language.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
	public enum LanguageType
	{
        InterfaceLanguage,
        CourseLanguage
	}
}
