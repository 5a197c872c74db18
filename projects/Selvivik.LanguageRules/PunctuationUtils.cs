/*
 * Builds per-locale tables once, in the static constructor, that map a punctuation character to
 * its spacing rule, and serves them through two lookup methods. One set of tables covers
 * characters used alone and the other covers characters used in pairs. Both lookups resolve a
 * locale string the same way: an exact key match first, then the first key that begins with the
 * part before the hyphen, then the empty-key default. The returned dictionaries are the shared
 * instances held in the static fields. Some locales point to the very same instance as another, so
 * a change made through one result is seen under every key that shares it.
 */
using System;
using System.Collections.Generic;



namespace Selvivik.LanguageRules
{
    internal class PunctuationUtils
    {
        /// <summary>
        /// The outer key is a locale name such as "fr-FR", or the empty string for the fallback;
        /// the inner key is the punctuation character. The field is assigned only at the end of the
        /// static constructor.
        /// </summary>
        private static Dictionary<string, Dictionary<char, SinglePunctuationSpacingRule>> _singlePunctuations;
        /// <summary>
        /// Same layout as the single-rule table, holding the four-way paired rules instead.
        /// </summary>
        private static Dictionary<string, Dictionary<char, PairedPunctuationSpacingRule>> _pairedPunctuations;

        /// <summary>
        /// Returns the single-character rule map for a locale. A null language throws from
        /// ContainsKey, since Dictionary rejects null keys.
        /// </summary>
        public static Dictionary<char, SinglePunctuationSpacingRule> GetSinglePunctuationRulesForLanguage(string language)
        {
            // The exact lookup uses the dictionary's default, case-sensitive comparer, so "en-us"
            // misses here and is resolved only by the prefix search below.
            if (_singlePunctuations.ContainsKey(language))
            {
                return _singlePunctuations[language];
            }

            // Drops the region part at the first hyphen: "fr-CA" becomes "fr", and a string with
            // no hyphen is used whole.
            var hyphenIndex = language.IndexOf('-');
            var justLanguage = (hyphenIndex >= 0) ? language.Substring(0, hyphenIndex) : language;

            // The key must begin with the bare language, compared case-insensitively, and the
            // first key enumerated wins. For "en-AU" both "en-US" and "en-GB" qualify, but they
            // hold the same map, so the result doesn't depend on which comes first. The test is a
            // raw prefix check: "f-XX" yields "f", which matches "fr-FR", while "fra" matches
            // nothing. When no key matches, the empty-key map, which holds no rules, is returned.
            foreach (var resource in _singlePunctuations.Keys)
            {
                if (resource.StartsWith(justLanguage, StringComparison.InvariantCultureIgnoreCase))
                {
                    return _singlePunctuations[resource];
                }
            }

            // The default.
            return _singlePunctuations[""];               
        }

        /// <summary>
        /// Same resolution as GetSinglePunctuationRulesForLanguage, applied to the paired table.
        /// For example, "es-AR" becomes "es", and both "es-ES" and "es-MX" match with one shared
        /// map.
        /// </summary>
        public static Dictionary<char, PairedPunctuationSpacingRule> GetPairedPunctuationRulesForLanguage(string language)
        {
            if (_pairedPunctuations.ContainsKey(language))
            {
                return _pairedPunctuations[language];
            }

            var hyphenIndex = language.IndexOf('-');
            var justLanguage = (hyphenIndex >= 0) ? language.Substring(0, hyphenIndex) : language;

            foreach (var resource in _pairedPunctuations.Keys)
            {
                if (resource.StartsWith(justLanguage, StringComparison.InvariantCultureIgnoreCase))
                {
                    return _pairedPunctuations[resource];
                }
            }

            // The default.
            return _pairedPunctuations[""];
        }

        /// <summary>
        /// Runs once, before the first access to either lookup, filling local dictionaries and
        /// publishing them to the static fields only at the end. Dictionary.Add throws on a
        /// repeated key. A duplicated character or locale here therefore makes the constructor
        /// fail, and every later use of the class throws TypeInitializationException.
        /// </summary>
        static PunctuationUtils()
        {
            var allSinglePunctuations = new Dictionary<string, Dictionary<char, SinglePunctuationSpacingRule>>();
            var allPairedPunctuations = new Dictionary<string, Dictionary<char, PairedPunctuationSpacingRule>>();

            // These are the generics.
            var singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            var pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            // The empty-string entries are the fallback returned by both lookups. They are left
            // without any rules, so an unmatched locale gets empty maps.
            allSinglePunctuations.Add("", singlePunctuations);
            allPairedPunctuations.Add("", pairedPunctuations);

            // French languages
            singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            // Each locale block registers its new map first and fills it afterwards. This works
            // because the outer dictionary holds a reference to the same object, not a snapshot.
            allSinglePunctuations.Add("fr-FR", singlePunctuations);

            // The argument order is space before, then space after: a French '.' takes no space
            // before it and one after it.
            singlePunctuations.Add('.', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            // French puts a space before '?', '!', ':' and ';' as well as after them, while the
            // other locales here use No before these characters.
            singlePunctuations.Add('?', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('!', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add(':', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add(';', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add(',', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('-', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('–', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('«', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            // The closing '»' keeps its trailing space only when no other punctuation follows, so
            // "»." or "»," gets no space between the two characters.
            singlePunctuations.Add('»', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('(', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add(')', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('/', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('_', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            // '…' is the only entry that uses NoUnlessBeforeComma, and only in French.
            singlePunctuations.Add('…', new SinglePunctuationSpacingRule(SpaceCondition.NoUnlessBeforeComma, SpaceCondition.Yes));
            singlePunctuations.Add('[', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add(']', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('\'', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));

            pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            allPairedPunctuations.Add("fr-FR", pairedPunctuations);
            // Treats the straight double quote as a pair: a space before the opening mark, none
            // inside on either side, and after the closing mark a space unless punctuation
            // follows.
            pairedPunctuations.Add('\"', new PairedPunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No, SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));

            // English
            singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            allSinglePunctuations.Add("en-US", singlePunctuations);

            singlePunctuations.Add('.', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('?', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('!', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(':', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(';', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(',', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('-', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            // En and em dashes take no space on either side in English, whereas French and German
            // put a space on both sides of the en dash.
            singlePunctuations.Add('–', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('—', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('(', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add(')', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('/', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('_', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('…', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            // The space after the apostrophe is DoNotTouch, so whatever follows the apostrophe is
            // left as it is.
            singlePunctuations.Add('\'', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.DoNotTouch));
            // Curly single quotes are separate characters from the straight apostrophe and get
            // their own spacing, opening-style for the left quote and closing-style for the right
            // quote.
            singlePunctuations.Add('‘', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add('’', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));

            pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            allPairedPunctuations.Add("en-US", pairedPunctuations);
            // English paired double quotes differ from French only on the closing side: English
            // always puts a space after the closing mark, with no exception for following
            // punctuation.
            pairedPunctuations.Add('\"', new PairedPunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No, SpaceCondition.No, SpaceCondition.Yes));
            // en-GB is registered with the very same map objects as en-US, not copies, so both
            // locales share every rule.
            allSinglePunctuations.Add("en-GB", singlePunctuations);
            allPairedPunctuations.Add("en-GB", pairedPunctuations);

            // German
            singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            allSinglePunctuations.Add("de-DE", singlePunctuations);

            singlePunctuations.Add('.', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('?', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('!', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(':', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(';', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(',', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('-', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('–', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('(', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add(')', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            // German lists the straight double quote in this single table with closing-style
            // spacing, and again in its paired table. '„' in this table carries opening-style
            // spacing.
            singlePunctuations.Add('\"', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('„', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            // German and Spanish put a space on both sides of '/', while the other locales keep it
            // tight.
            singlePunctuations.Add('/', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('_', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('…', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('\'', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));

            pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            allPairedPunctuations.Add("de-DE", pairedPunctuations);
            pairedPunctuations.Add('\"', new PairedPunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No, SpaceCondition.No, SpaceCondition.Yes));

            // Spanish
            singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            allSinglePunctuations.Add("es-ES", singlePunctuations);

            singlePunctuations.Add('.', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('?', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('!', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(':', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(';', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(',', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('-', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            // '¿' exists only in the Spanish table and is spaced like an opening bracket: a space
            // before, none after.
            singlePunctuations.Add('¿', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add('«', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add('»', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('(', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            // Unlike the other locales, Spanish always wants a space after ')', even before other
            // punctuation.
            singlePunctuations.Add(')', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('/', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('_', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('…', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('\'', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));

            pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            allPairedPunctuations.Add("es-ES", pairedPunctuations);
            pairedPunctuations.Add('\"', new PairedPunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No, SpaceCondition.No, SpaceCondition.Yes));
            // es-MX shares both Spanish maps by reference, the same aliasing used for en-GB.
            allSinglePunctuations.Add("es-MX", singlePunctuations);
            allPairedPunctuations.Add("es-MX", pairedPunctuations);

            // Italian
            singlePunctuations = new Dictionary<char, SinglePunctuationSpacingRule>();
            // Italian omits '_' from its single table, so that character has no Italian rule.
            allSinglePunctuations.Add("it-IT", singlePunctuations);

            singlePunctuations.Add('.', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('?', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('!', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(':', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(';', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add(',', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('–', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.Yes));
            singlePunctuations.Add('-', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('«', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add('»', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('(', new SinglePunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No));
            singlePunctuations.Add(')', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.YesUnlessFollowedByOtherPunctuation));
            singlePunctuations.Add('/', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));
            singlePunctuations.Add('…', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.Yes));
            singlePunctuations.Add('\'', new SinglePunctuationSpacingRule(SpaceCondition.No, SpaceCondition.No));

            allPairedPunctuations.Add("it-IT", pairedPunctuations);
            pairedPunctuations = new Dictionary<char, PairedPunctuationSpacingRule>();
            pairedPunctuations.Add('\"', new PairedPunctuationSpacingRule(SpaceCondition.Yes, SpaceCondition.No, SpaceCondition.No, SpaceCondition.Yes));

            // The fields are assigned only after every table is complete, so the lookups never see
            // a partly built set.
            _singlePunctuations = allSinglePunctuations;
            _pairedPunctuations = allPairedPunctuations;
        }
    }
}
