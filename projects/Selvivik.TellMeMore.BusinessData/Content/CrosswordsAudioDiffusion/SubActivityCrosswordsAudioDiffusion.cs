using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion
{
    /// <summary>
    /// Stores a subactivity <see cref="SubActivityCrosswordsAudioDiffusion"/> to be displayed
    /// </summary>
    [DataContract]
    public class SubActivityCrosswordsAudioDiffusion : SubActivityCrosswords
    {

    }
}
