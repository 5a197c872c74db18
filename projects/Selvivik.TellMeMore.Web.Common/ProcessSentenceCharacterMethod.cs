/*
 * Callback that maps one sentence character to the string replacing it.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public delegate string ProcessSentenceCharacterMethod(char sentenceSlice);
}
