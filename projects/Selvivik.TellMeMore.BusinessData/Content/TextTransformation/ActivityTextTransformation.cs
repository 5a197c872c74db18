/*
 * A text-transformation activity with no members beyond those of Activity.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.TextTransformation
{
    [DataContract]
    public class ActivityTextTransformation: Activity
    {
       
    }
}
