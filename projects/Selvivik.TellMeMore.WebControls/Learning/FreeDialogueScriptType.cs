/*
 * String constants naming the free dialogue script roles: avatar, machine, context and system.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public struct FreeDialogueScriptType
    {
        public const string Avatar = "avatar";
        public const string Machine = "machine";
        public const string Context = "context";
        public const string System = "system";
    }
}
