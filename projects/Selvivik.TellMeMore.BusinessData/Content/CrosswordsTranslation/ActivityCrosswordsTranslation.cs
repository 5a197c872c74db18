using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation
{
    /// <summary>
    /// <para>Stores a Crosswords-Translation activity</para>
    /// </summary>
    [DataContract]
    public class ActivityCrosswordsTranslation : ActivityCrosswords
    {

    }
}
