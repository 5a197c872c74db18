using System;

namespace Selvivik.TellMeMore.DataAccess.Core.Linq.Common
{
    /// <summary>
    /// Names the screen (its resource id, for instance "SID_UC_GRAMMAR_LINKS") that a user
    /// control shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class ScreenInformationAttribute : Attribute
    {
        /// <summary>
        /// The id of the screen.
        /// </summary>
        public string ScreenId { get; set; }
    }
}
