using Selvivik.EditorialContent.Exploitation;

namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    /// <summary>
    /// Interface for sentence reader
    /// </summary>
    internal interface ISentenceReader
    {
        /// <summary>
        /// Gets the sentence of a content element
        /// </summary>
        /// <returns>The sentence of the content element</returns>
        Sentence GetContentSentence();
    }
}
