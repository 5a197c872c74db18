namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Pedagogical type of a free dialogue, written into its sub-activity and sentence ids.
    /// </summary>
    internal enum AuralFreeDialoguePedagogicalType
    {
        /// <summary>
        /// Visual dialogue; the value is the FreeDialogue activity type, so that the sentence and form
        /// reader factories map the ids built with it back to the free dialogue reader.
        /// </summary>
        VisualDialog = 23
    }
}
