using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.ContentAccess.Exceptions;

using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Manager = Selvivik.TellMeMore.Cache.Manager;

namespace Selvivik.TellMeMore.ContentAccess
{

    /// <summary>
    /// Provides access to common objects.
    /// </summary>
    public static class CommonAccess
    {
        #region Local constants

        /// <summary>
        /// All common content files are read from the shared Common folder under the editorial
        /// content root; see the Get...Path helpers below.
        /// </summary>
        private const string GrammarCategoriesFile = "GrammarCategories.di";
        private const string GrammarPointCategoriesFile = "GrammarPointCategories.di";
        private const string SemanticFamiliesFile = "Semantic.di";
        private const string TensesFile = "Tenses.di";
        private const string NaturesFile = "Natures.di";
        private const string FunctionsFile = "Functions.di";
        private const string CulturalThemesFile = "CulturalThemes.di";
        private const string MapsFile = "Maps.di";
        private const string CommonPath = "Common\\";

        #endregion

        #region Grammar categories

        /// <summary>
        /// Returns the GrammarCategory corresponding to the given Id.
        /// </summary>
        /// <param name="catId">CatId</param>
        /// <returns>GrammarCategory</returns>
        public static GrammarCategory GetGrammarCategory(int catId)
        {
            // Retrieve the grammar categories from the cache
            GrammarCategory grammarCategory = Manager.Content.CommonContent.GetGrammarCategory(catId);

            // A cache miss loads and caches the whole category file, so later lookups of any id
            // are served from the cache.
            if (grammarCategory == null)
            {
                // The GrammarCategories were not in the cache
                string path = GetGrammarCategoriesPath();
                GrammarCategories collection = (GrammarCategories)Serializer.DeserializeFromFile(path);

                // Add them to the cache
                Manager.Content.CommonContent.AddGrammarCategories(collection);

                // Looks up the freshly loaded collection directly rather than going back through
                // the cache.
                return (GrammarCategory)collection.Categories[catId];
            }

            // ok
            return grammarCategory;
        }

        /// <summary>
        /// Returns all the Grammar Point Categories.
        /// </summary>
        /// <returns>Grammar Point Categories</returns>
        public static GrammarPointCategories GetGrammarPointCategories()
        {
            // Retrieve the grammar point categories from the cache
            GrammarPointCategories grammarPointCategories = Manager.Content.CommonContent.GetGrammarPointCategories();

            // Same load-once pattern as the grammar categories: on a cache miss the whole file is
            // deserialized and cached.
            if (grammarPointCategories == null)
            {
                // The GrammarPointCategories were not in the cache
                string path = GetGrammarPointCategoriesPath();
                grammarPointCategories = (GrammarPointCategories)Serializer.DeserializeFromFile(path);

                // Add them to the cache
                Manager.Content.CommonContent.AddGrammarPointCategories(grammarPointCategories);
                return grammarPointCategories;
            }

            // ok
            return grammarPointCategories;
        }

        #endregion

        #region Semantic families

        /// <summary>
        /// Returns all the Semantic Families grouped in Big Families.
        /// </summary>
        /// <returns>Lexical Family defining the Big Families.</returns>
        public static LexicalFamily GetSemanticFamilies(Collection<string> translationLanguages)
        {
            // This tree is rebuilt from the file on every call and is not cached, because names
            // depend on the translation languages passed in.
            string path = GetSemanticFamiliesPath();
            SemanticFamilies collection = (SemanticFamilies)Serializer.DeserializeFromFile(path);

            // Sort them by Id
            ArrayList sortedFamilies = new ArrayList(collection.Families.Keys);
            // Sorting is required: the loop below relies on each parent id coming before its
            // children, because children are attached to the most recently seen parent.
            sortedFamilies.Sort();

            // Holds one node per entry of BigSemanticFamilies, in the same order, so a node's
            // position equals its big-family index.
            Collection<LexicalFamily> levels = new Collection<LexicalFamily>();

            // Initialize the big families
            for (int i = 0; i < BigSemanticFamilies.Length; ++i)
            {
                LexicalFamily lexicalFamily = new LexicalFamily();
                // A big family's id is its index ("0", "1", ...), not a semantic family id.
                // IsMemberOfFamily and GetParentFamilies use the same convention.
                lexicalFamily.Id = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));
                lexicalFamily.Name = Core.GetLanString(BigSemanticFamiliesLanIds[i], translationLanguages);

                levels.Add(lexicalFamily);
            }

            // Add the families inside big families
            LexicalFamily lexicalFamilies = new LexicalFamily();
            // The returned root has no Id; it only groups the big families under an "all families"
            // label.
            lexicalFamilies.Name = Core.GetLanString("STR_SELECTION_ALL_FAMILIES", translationLanguages);

            // Add the families into the corresponding big family
            int bigParent = 0;
            // smallParent and midParent are positions in the children lists of the last top-level
            // and second-level nodes added. They are reused by the entries that follow.
            int smallParent = 0;
            int midParent = 0;
            foreach (int key in sortedFamilies)
            {
                SemanticFamily semanticFamily = (SemanticFamily)collection.Families[key];

                // Ids use a three-level scheme. A multiple of 10000 is top level (e.g. 270000), a
                // multiple of 100 is second level (e.g. 270500), anything else is a leaf (e.g.
                // 270512).
                if (semanticFamily.Id % 10000 == 0)
                {
                    LexicalFamily lexicalFamily = new LexicalFamily();
                    lexicalFamily.Id = new SelvivikId(semanticFamily.Id.ToString(CultureInfo.InvariantCulture));
                    lexicalFamily.Name = Core.GetLanString(semanticFamily.IdLan, translationLanguages);

                    int index = GetIndexOfBigFamily(semanticFamily.Id);

                    // Only top-level ids listed in BigSemanticFamilies get a node and become the
                    // current parent.
                    if (index >= 0)
                    {
                        bigParent = index;
                        levels[bigParent].Families.Add(lexicalFamily);
                        smallParent = levels[bigParent].Families.Count - 1;
                    }
                }
                else if (semanticFamily.Id % 10000 % 100 == 0)
                {
                    LexicalFamily lexicalFamily = new LexicalFamily();
                    lexicalFamily.Id = new SelvivikId(semanticFamily.Id.ToString(CultureInfo.InvariantCulture));
                    lexicalFamily.Name = Core.GetLanString(semanticFamily.IdLan, translationLanguages);

                    // Relies on a top-level entry having been added before this one, which the
                    // sorted order supplies.
                    levels[bigParent].Families[smallParent].Families.Add(lexicalFamily);
                    midParent = levels[bigParent].Families[smallParent].Families.Count - 1;
                }
                else
                {
                    LexicalFamily lexicalFamily = new LexicalFamily();
                    lexicalFamily.Id = new SelvivikId(semanticFamily.Id.ToString(CultureInfo.InvariantCulture));
                    lexicalFamily.Name = Core.GetLanString(semanticFamily.IdLan, translationLanguages);

                    // Leaves go under the current second-level node, e.g. 270512 under 270500.
                    levels[bigParent].Families[smallParent].Families[midParent].Families.Add(lexicalFamily);
                }
            }

            // Add all the big families into the lexical family container
            foreach (LexicalFamily lexFamily in levels)
            {
                // Big families are added in index order, so the root's child at position i is big
                // family i.
                lexicalFamilies.Families.Add(lexFamily);
            }

            // ok
            return lexicalFamilies;
        }

        /// <summary>
        /// Verifies if the item id is a member of the family.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="family">Family.</param>
        /// <returns>True if its a member, false if not.</returns>
        public static bool IsMemberOfFamily(int item, int family)
        {
            // ALL
            if (family == -1)
            {
                // -1 stands for "all families", so every item matches.
                return true;
            }

            // Big family
            if (family >= 0 && family < 5)
            {
                // Values below 5 are treated as big-family indexes. The item matches if its
                // top-level part (item / 10000) equals one of that group's top-level ids, e.g.
                // 270512 / 10000 = 27 = 270000 / 10000.
                foreach (int key in BigSemanticFamilies[family])
                {
                    if (item / 10000 == key / 10000)
                    {
                        return true;
                    }
                }
            }

            // Not a big family
            if (item < family)
            {
                // From here family is a semantic id, and a member can never be below its family's
                // id.
                return false;
            }

            if (family % 10000 == 0)
            {
                // A top-level family covers the next 10000 ids, e.g. 270000 covers 270000 to
                // 279999.
                if (item < family + 10000)
                {
                    return true;
                }

                return false;
            }

            if (family % 10000 % 100 == 0)
            {
                // A second-level family covers the next 100 ids, e.g. 270500 covers 270500 to
                // 270599.
                if (item < family + 100)
                {
                    return true;
                }

                return false;
            }

            // A leaf family only contains itself.
            if (family == item)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the parent families of a specific one, starting from the most significant.
        /// </summary>
        /// <param name="family">Family Id</param>
        /// <returns>The parent families of a specific one.</returns>
        public static Collection<SelvivikId> GetParentFamilies(SelvivikId family)
        {
            Collection<SelvivikId> parentFamilies = new Collection<SelvivikId>();

            // An empty id has no parents, so an empty collection is returned rather than an error.
            if (string.IsNullOrEmpty(family.ToString()))
            {
                return parentFamilies;
            }

            int id = 0;

            // Only numeric semantic ids are accepted; a big-family index such as "2" parses but
            // then fails the lookup below.
            if (!int.TryParse(family.ToString(), out id))
            {
                // The id cannot be parsed.
                throw new ContentAccessException("Invalid family ID: " + family);
            }

            // Parents are added nearest first. For 270512 the result is 270500, 270000, the
            // big-family index "0", then the empty root id.
            if (id % 100 != 0)
            {
                // Add mid-level family
                parentFamilies.Add(new SelvivikId((id - (id % 100)).ToString()));
            }

            // Removes the last four digits to get the top-level id, e.g. 270512 gives 270000.
            if (id % 10000 != 0)
            {
                // Add small-level family
                parentFamilies.Add(new SelvivikId((id - (id % 10000)).ToString()));
            }

            // Reduces id to its top-level part so it can be matched against the big-family lists.
            id -= (id % 10000);
            for (int i = 0; i < BigSemanticFamilies.Length; ++i)
            {
                foreach (int semFam in BigSemanticFamilies[i])
                {
                    if (semFam == id)
                    {
                        // -1 marks "found" and also ends the outer loop below.
                        id = -1;

                        // Add Big-level family
                        parentFamilies.Add(new SelvivikId(i.ToString(CultureInfo.InvariantCulture)));

                        break;
                    }
                }

                if (id < 0)
                {
                    break;
                }
            }

            // A top-level id that is in no big family cannot be placed in the tree, so it is
            // reported as invalid.
            if (id >= 0)
            {
                // The id doesn't exist.
                throw new ContentAccessException("Invalid family ID: " + family);
            }

            // The empty id stands for the root "all families" node, which has no Id in
            // GetSemanticFamilies.
            parentFamilies.Add(new SelvivikId(""));
            return parentFamilies;
        }

        #endregion

        #region Tenses

        /// <summary>
        /// Returns all the Tenses.
        /// </summary>
        /// <returns>All the Tenses.</returns>
        public static Tenses GetTenses()
        {
            string path = GetTensesPath();
            // Tenses, natures and functions are read from disk on every call, with no caching.
            return (Tenses)Serializer.DeserializeFromFile(path);
        }

        #endregion

        #region Nature

        /// <summary>
        /// Returns all the Natures.
        /// </summary>
        /// <returns>All the Natures.</returns>
        public static Natures GetNatures()
        {
            string path = GetNaturesPath();
            return (Natures)Serializer.DeserializeFromFile(path);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns all the Functions.
        /// </summary>
        /// <returns>All the Functions.</returns>
        public static Functions GetFunctions()
        {
            string path = GetFunctionsPath();
            return (Functions)Serializer.DeserializeFromFile(path);
        }

        #endregion

        #region Cultural Themes

        /// <summary>
        /// Returns all the CulturalThemes.
        /// </summary>
        /// <returns>All the CulturalThemes.</returns>
        public static CulturalThemes GetCulturalThemes(SelvivikId activityId)
        {
            // Retrieve the Cultural Themes from the cache
            string language = Core.GetCultureFromDisciplineId(activityId.ToString().Substring(0, 2));
            // Cultural themes are cached by the culture derived from the first two characters of
            // the activity id, so all courses of one discipline share one cache entry.
            CulturalThemes culturalThemes = Manager.Content.Activities.GetCulturalThemes(language);

            if (culturalThemes == null)
            {
                // The Cultural Themes were not in the cache
                string disciplineId = activityId.ToString().Substring(0, 2);
                // Characters 2 to 7 of the activity id form the course id, so the id must have at
                // least 8 characters here.
                string courseId = activityId.ToString().Substring(2, 6);

                // Always reads lesson 1010 of the course, whatever lesson the activity belongs to.
                // Format "{0:0000}" keeps it at four digits.
                string lessonId = string.Format(CultureInfo.InvariantCulture, "{0:0000}", 1010); // 1010 by default

                // <editorial content path>\D<disciplineId>\C<courseId>\R<lessonId>\<file>.di
                string path = Paths.Content(true) + @"D" + disciplineId +
                    @"\C" + courseId +
                    @"\R" + lessonId +
                    @"\" + CulturalThemesFile;

                culturalThemes = (CulturalThemes)Serializer.DeserializeFromFile(path);

                // Add CulturalThemes to the cache
                Manager.Content.Activities.AddCulturalThemes(language, culturalThemes);
            }

            // ok
            return culturalThemes;
        }

        #endregion

        #region Maps

        /// <summary>
        /// Returns all the Maps.
        /// </summary>
        /// <returns>All the Maps.</returns>
        public static Maps GetMaps(SelvivikId activityId)
        {
            // The activity id is read as discipline (2 chars), course (6) and lesson (4). Ids
            // shorter than 12 characters throw ArgumentOutOfRangeException.
            string disciplineId = activityId.ToString().Substring(0, 2);
            string courseId = activityId.ToString().Substring(2, 6);
            string lessonId = activityId.ToString().Substring(8, 4);

            string path = Paths.Content(true) + @"D" + disciplineId +
                @"\C" + courseId +
                @"\R" + lessonId +
                @"\" + MapsFile;

            // Maps are per lesson and read on every call, with no caching.
            return (Maps)Serializer.DeserializeFromFile(path);
        }

        #endregion

        #region Auxiliar methods

        /// <summary>
        /// Gets the index of the big family in which the subfamily is included.
        /// </summary>
        /// <param name="subFamilyId">The subfamily identifier.</param>
        /// <returns>The index of the big family includin the subfamily.</returns>
        private static int GetIndexOfBigFamily(int subFamilyId)
        {
            // Linear search; returns the first group listing the id, or -1 when no group does.
            for (int i = 0; i < BigSemanticFamilies.Length; i++)
            {
                for (int j = 0; j < BigSemanticFamilies[i].Length; j++)
                {
                    if (subFamilyId == BigSemanticFamilies[i][j])
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the GrammarCategories path.
        /// </summary>
        /// <returns>The GrammarCategories path.</returns>
        private static string GetGrammarCategoriesPath()
        {
            return Paths.Content(true) + CommonPath + GrammarCategoriesFile;
        }

        /// <summary>
        /// Returns the GrammarPointCategories path.
        /// </summary>
        /// <returns>The GrammarPointCategories path.</returns>
        private static string GetGrammarPointCategoriesPath()
        {
            return Paths.Content(true) + CommonPath + GrammarPointCategoriesFile;
        }

        /// <summary>
        /// Returns the SemanticFamilies path.
        /// </summary>
        /// <returns>The SemanticFamilies path.</returns>
        private static string GetSemanticFamiliesPath()
        {
            return Paths.Content(true) + CommonPath + SemanticFamiliesFile;
        }

        /// <summary>
        /// Returns the Natures path.
        /// </summary>
        /// <returns>The Natures path.</returns>
        private static string GetNaturesPath()
        {
            return Paths.Content(true) + CommonPath + NaturesFile;
        }

        /// <summary>
        /// Returns the Functions path.
        /// </summary>
        /// <returns>The Functions path.</returns>
        private static string GetFunctionsPath()
        {
            return Paths.Content(true) + CommonPath + FunctionsFile;
        }

        /// <summary>
        /// Returns the Tenses path.
        /// </summary>
        /// <returns>The Tenses path.</returns>
        private static string GetTensesPath()
        {
            return Paths.Content(true) + CommonPath + TensesFile;
        }

        #endregion

        #region Big Families

        /// <summary>
        /// Holds the family ids of the big families.
        /// </summary>
        private static readonly int[][] BigSemanticFamilies = new[] {
            new[] {270000, 40000, 70000, 30000, 50000, 60000, 80000, 100000, 90000, 150000, 160000, 170000, 10000, 20000, 340000}, 
            new[] {290000, 240000, 220000, 300000, 260000, 360000, 280000}, 
            new[] {190000, 200000, 210000, 180000, 370000, 120000, 130000, 140000, 110000}, 
            new[] {330000, 230000, 320000, 310000, 350000, 250000} 
        };

        /// <summary>
        /// Holds the IDLAN values of the big families.
        /// </summary>
        private static readonly int[] BigSemanticFamiliesLanIds = new[] { 7550, 7551, 7552, 7553 };

        #endregion
    }
}
