/*
 * Turns a stored database version string into the ordered SQL upgrade statements still to run.
 * GetScripts reads a two-digit version number from the string and walks each later version up to
 * LAST_VERSION. For each version that has a script, it calls Transform to split that script into
 * single statements. The result holds one statement collection per pending version, in ascending
 * order, so callers can apply them in sequence.
 */
using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.Updater
{
    /// <summary>
    /// List of scripts.
    /// </summary>
    public static class Scripts
    {
        // Fields
        /// <summary>
        /// Value of the last version.
        /// </summary>
        private const int LAST_VERSION = 26;
        /// <summary>
        /// Script for the V23.
        /// </summary>
        private const string V23 = "UPDATE _version SET version = '10.0.23x';";
        /// <summary>
        /// Script for the V24.
        /// </summary>
        private const string V24 = @"UPDATE _version SET version = '10.0.24x';INSERT INTO p_languages VALUES ('fr-CA', 'Français Canadien','STR_FRENCH_CANADIAN', 0);INSERT INTO p_languages VALUES ('en-CA', 'English Canadian','STR_ENGLISH_CANADIAN ', 0);INSERT INTO p_languages_alternatives VALUES ('fr-CA', 'fr-CA', 1);INSERT INTO p_languages_alternatives VALUES ('fr-CA', 'fr-FR', 2);INSERT INTO p_languages_alternatives VALUES ('en-CA', 'en-CA', 1);insert into p_disciplines VALUES('00007', 'LAN_STR_NEERLANDAIS', 1, null);insert into j_disciplines_languages VALUES ('00007', 'nl-NL');insert into p_disciplines VALUES('00008', 'LAN_STR_MEXICAN', 1, null);insert into j_disciplines_languages VALUES ('00008', 'es-MX');insert into p_disciplines VALUES('00009', 'STR_FRENCH_CANADIAN', 1, null);insert into j_disciplines_languages VALUES ('00009', 'fr-CA');insert into p_disciplines VALUES('00010', 'STR_AMERICAN_CANADIAN', 1, null);insert into j_disciplines_languages VALUES ('00010', 'en-CA');insert into p_disciplines VALUES('00012', 'LAN_STR_CHINOIS', 1, null);insert into j_disciplines_languages VALUES ('00012', 'zh-CN');insert into p_disciplines VALUES('00014', 'LAN_STR_JAPONAIS', 1, null);insert into j_disciplines_languages VALUES ('00014', 'ja-JP');";
        /// <summary>
        /// Script to the V25.
        /// </summary>
        private const string V25 = @"CREATE INDEX IDX_t_course_items_parent ON t_course_items (parent_course_itemID);CREATE INDEX IDX_t_course_items_type ON t_course_items (course_item_typeID);CREATE INDEX IDX_t_sequence_collections_disciplineID ON t_sequence_collections (disciplineID);CREATE INDEX IDX_j_sequence_collections_levels_learning ON j_sequence_collections_levels (learning_levelID);CREATE INDEX IDX_lll_learning_levelID ON j_learning_levels_lists (learning_levelID);CREATE INDEX IDX_ca_ref_activityID ON j_cell_activities (ref_activityID);UPDATE p_languages SET resourceID = 'STR_SPANISH' WHERE languageID = 'es-ES';UPDATE p_disciplines SET resourceID = 'STR_SPANISH' WHERE resourceID = 'STR_ESPAGNOL';UPDATE _version SET version = '10.0.25x';";
        /// <summary>
        /// Script for the V26.
        /// </summary>
        private const string V26 = "UPDATE _version SET version = '10.0.26x';";
        #region METHODS
        /// <summary>
        /// Returns an empty collection when the stored version is already LAST_VERSION or higher. A
        /// version below 22 still yields only the scripts for 23 through 26, because no other
        /// number has a case.
        /// </summary>
        public static Collection<Collection<string>> GetScripts(string version)
        {
            var scripts = new Collection<Collection<string>>();

            if (String.IsNullOrEmpty(version))
            {
                throw new ArgumentException("The version provided cannot be null or empty.");
            }
            var uiVersion = 0;
            // Requiring at least eight characters keeps the later Substring(5, 2) inside the
            // string.
            if (version.Length < 8)
            {
                throw new ArgumentException("The size of the Version is not valid.");
            }
            // Example: "10.0.24x" has "24" at positions 5 and 6, so uiVersion is 24. A pair that
            // is not an integer, such as "ab", fails the parse and throws instead.
            if (!Int32.TryParse(version.Substring(5, 2), out uiVersion))
            {
                throw new ArgumentException("Unable to get the version from " + version);
            }
            if (uiVersion + 1 <= LAST_VERSION)
            {
                // Counting upward keeps the upgrade order. Starting from 24, this loop adds the
                // statements for V25 first and then those for V26.
                for (var uiI = uiVersion + 1; uiI <= LAST_VERSION; uiI++)
                {
                    switch (uiI)
                    {
                        case 23:
                            scripts.Add(Transform(V23));
                            break;
                        case 24:
                            scripts.Add(Transform(V24));
                            break;
                        case 25:
                            scripts.Add(Transform(V25));
                            break;
                        case 26:
                            scripts.Add(Transform(V26));
                            break;
                    }
                }
            }
            return scripts;
        }

        /// <summary>
        /// Splits on every semicolon and keeps only the non-empty pieces. For example, "A;B;"
        /// splits into "A", "B" and an empty piece, so two statements remain. Pieces are not
        /// trimmed, so whitespace around a statement stays in place.
        /// </summary>
        internal static Collection<string> Transform(string value)
        {
            var script = new Collection<string>();
            var ui = value.Split(';');
            if (ui != null && ui.Length > 0)
            {
                for (var uiI = 0; uiI < ui.Length; uiI++)
                {
                    // This check drops the empty piece left after a script's final semicolon. A
                    // whitespace-only piece is not empty, so it would be kept.
                    if (!string.IsNullOrEmpty(ui[uiI]))
                        script.Add(ui[uiI]);
                }
            }
            return script;
        }
        #endregion
    }
}
