using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Dictation
{
    /// <summary>
    /// Stores an activity to be displayed
    /// </summary>
    [DataContract]
    public class ActivityDictation : ActivityWrittenExpression
    {

    }
}
