/*
 * Column names for a table that gives each field its control and its visible and enabled modes.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public struct FieldDescriptionTableField
	{
        public const string FieldName = "FieldName";
        public const string ControlName = "ControlName";
        public const string VisibleModes = "VisibleModes";
        public const string EnabledModes = "EnabledModes";
	}
}
