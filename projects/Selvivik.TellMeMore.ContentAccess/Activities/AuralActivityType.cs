namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Activity types of the links of a free dialogue that get a special mapping.
    /// </summary>
    internal enum AuralActivityType
    {
        /// <summary>
        /// Link to the grammar book; the value is the editorial Grammar activity type that such links carry.
        /// </summary>
        Grammarbook = 26
    }
}
