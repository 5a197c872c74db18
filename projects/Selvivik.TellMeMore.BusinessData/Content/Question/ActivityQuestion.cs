namespace Selvivik.TellMeMore.BusinessData.Content.Question
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents an activity of Question type.
    /// </summary>
    [DataContract]
    public class ActivityQuestion : Activity
    {
    }
}
