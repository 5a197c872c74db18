using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MixedWords;

namespace Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion
{
    /// <summary>
    /// TMM SubActivity MixedWordsAudioDiffusion
    /// </summary>
    [DataContract]
    public class SubActivityMixedWordsAudioDiffusion : SubActivityMixedWords
    {
    }
}
