using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Describes the type of object provided to the content cache
    /// </summary>
    public enum ContentCacheType
    {
        ///<summary>
        /// The identifier is not set or unknown
        ///</summary>
        NotSet,
        /// <summary>
        /// an activity page / glossary entry
        /// </summary>
        Activity,
        ///<summary>
        /// a list of grammar points (containing the grammar title, description and collection of grammar point)
        ///</summary>
        GrammarPointList,
        ///<summary>
        /// a list of grammar sub-points (containing the grammar sub point title and description)
        ///</summary>
        GrammarSubPointList,
        ///<summary>
        /// a list of grammar parts (containing the grammar part's short explanation, file id, searchable string and detailed explanation)
        ///</summary>
        GrammarPartList,
        ///<summary>
        /// a list of grammar categories
        ///</summary>
        GrammarCategories,
        ///<summary>
        /// a list of grammar point categories
        ///</summary>
        GrammarPointCategories,
        ///<summary>
        /// a neutral form list (glossary activities)
        ///</summary>
        GlossaryNeutralForms,
        ///<summary>
        /// a sound (glossary activities)
        ///</summary>
        GlossarySounds,
        ///<summary>
        /// a translation dictionary corresponding to a neutral form id(glossary activities)
        ///</summary>
        GlossaryTranslations,
        ///<summary>
        /// a sorted neutral form list by letter (glossary activities)
        ///</summary>
        GlossaryNeutralFormsByLetter,
        ///<summary>
        /// a sorted neutral form list by level (glossary activities)
        ///</summary>
        GlossaryNeutralFormsByLevel,
        ///<summary>
        /// a list of neutral form id replecting a specific filter (glossary activities)
        ///</summary>
        GlossaryFilteredNeutralForms,
        /// <summary>
        /// cultural themes from the trainer
        /// </summary>
        CulturalThemes
    }
}
