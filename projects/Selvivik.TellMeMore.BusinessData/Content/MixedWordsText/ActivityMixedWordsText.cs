using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MixedWords;

namespace Selvivik.TellMeMore.BusinessData.Content.MixedWordsText
{
    /// <summary>
    /// TMM Activity MixedWordsText
    /// </summary>
    [DataContract]
    public class ActivityMixedWordsText : ActivityMixedWords
    {
    }
}
