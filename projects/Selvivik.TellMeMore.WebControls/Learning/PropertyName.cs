/*
 * String constants for property names such as Enable, Index, GroupId and State, so these keys are
 * written once rather than repeated as literals.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    public struct PropertyName
    {
        public const string Enable = "Enable";
        public const string IsSelected = "IsSelected";
        public const string Index = "Index";
        public const string GroupId = "GroupId";
        public const string HelpWord = "HelpWord";
        public const string RadioValue = "RadioValue";
        public const string State = "State";
    }
}
