using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Dialogue
{
    /// <summary>
    /// <para>Dialogue activity</para>
    /// </summary>
   [DataContract]
    public class ActivityDialogue : Activity
    {

    }
}
