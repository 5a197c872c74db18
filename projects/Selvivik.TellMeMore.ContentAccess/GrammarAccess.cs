namespace Selvivik.TellMeMore.ContentAccess
{
    using System;
    using Selvivik.EditorialContent.Exploitation.GrammarClasses;
    using Selvivik.TellMeMore.Cache.Manager.Content;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.Types;
    using Serializer = Selvivik.EditorialContent.Exploitation.Serializer;

    /// <summary>
    /// Provide static methods for accessing Grammar data.
    /// </summary>
    public static class GrammarAccess
    {
        /// <summary>
        /// File name used for grammar points list.
        /// </summary>
        private const string GrammarPointsFile = "GrammarPoints.di";

        /// <summary>
        /// File name used for grammar sub-points list.
        /// </summary>
        private const string GrammarSubPointsFile = "GrammarSubPoints.di";

        /// <summary>
        /// File name used for grammar parts.
        /// </summary>
        private const string GrammarPartsFile = "GrammarParts.di";

        /// <summary>
        /// Gets a <see cref="GrammarPoint"/> instance
        /// </summary>
        /// <param name="grammarPointId">Id of the wanted grammar Point <see cref="SelvivikId"/>.</param>
        /// <returns>A <see cref="GrammarPoint"/> instance</returns>
        public static GrammarPoint GetGrammarPoint(SelvivikId grammarPointId)
        {
            // The cache key is the first 12 characters of the id. Points, sub-points and parts
            // with the same key share one cached list per kind.
            string key = grammarPointId.ToString().Substring(0, 12);

            // Try to get the cached list
            GrammarPoint point = Grammar.GetGrammarPoint(key, grammarPointId);

            // If not found in cache, let's take it on the data
            if (point == null)
            {
                // On a miss the whole point file for this key is read again and re-added to the
                // cache, even when the requested point is not in it.
                string path = GetGrammarPointListPath(grammarPointId);

                // The result of the cast is used without a null check, so the file must hold a
                // GrammarList.
                GrammarList list = (GrammarList)Serializer.DeserializeFromFile(path);
                Grammar.AddGrammarPointList(key, list);

                // No exception: it's its job to request the requested page,
                // ie the existing one.
                return (GrammarPoint)list.GrammarPoints[grammarPointId.ToString()];
            }

            return point;
        }

        /// <summary>
        /// Gets a <see cref="GrammarList"/> instance
        /// </summary>
        /// <param name="grammarId">Id of a Grammar Point or a Grammar SubPoint <see cref="SelvivikId"/>.</param>
        /// <returns>A <see cref="GrammarList"/> instance</returns>
        public static GrammarList GetGrammarPointList(SelvivikId grammarId)
        {
            // Accepts a point or sub-point id; only the first 12 characters matter for the key,
            // but the path still needs the full 20-character id.
            string key = grammarId.ToString().Substring(0, 12);

            // Try to get the cached list
            GrammarList list = Grammar.GetGrammarPointList(key);

            // If not found in cache, let's take it on the data
            if (list == null)
            {
                string path = GetGrammarPointListPath(grammarId);

                list = (GrammarList)Serializer.DeserializeFromFile(path);
                Grammar.AddGrammarPointList(key, list);

                // No exception: it's its job to request the requested page,
                // ie the existing one.
                return list;
            }

            return list;
        }

        /// <summary>
        /// Gets a <see cref="GrammarSubPointList"/> instance
        /// </summary>
        /// <param name="grammarId">Id of a Grammar Point or a Grammar SubPoint <see cref="SelvivikId"/>.</param>
        /// <returns>A <see cref="GrammarSubPointList"/> instance</returns>
        public static GrammarSubPointList GetGrammarSubPointList(SelvivikId grammarId)
        {
            // Like the point list, this is keyed on the first 12 characters; a sub-point id and
            // its point id map to the same list.
            string key = grammarId.ToString().Substring(0, 12);

            // Try to get the cached list
            GrammarSubPointList list = Grammar.GetGrammarSubPointList(key);

            // If not found in cache, let's take it on the data
            if (list == null)
            {
                string path = GetGrammarSubPointListPath(grammarId);

                list = (GrammarSubPointList)Serializer.DeserializeFromFile(path);
                Grammar.AddGrammarSubPointList(key, list);

                // No exception: it's its job to request the requested page,
                // ie the existing one.
                return list;
            }

            return list;
        }

        /// <summary>
        /// Gets a <see cref="GrammarSubPoint"/> instance
        /// </summary>
        /// <param name="grammarPointId">Id of a grammar point <see cref="SelvivikId"/>.</param>
        /// <param name="subPointIndex">index of the subpoint in the list. GrammarSubPoint Id are in the form : 40-COM-0202-0400, so this is the last "04" part of the id</param>
        /// <returns>A <see cref="GrammarSubPoint"/> instance</returns>
        public static GrammarSubPoint GetGrammarSubPoint(SelvivikId grammarPointId, int subPointIndex)
        {
            // The key is taken from the point id; the sub-point id is rebuilt below from the same
            // id.
            string key = grammarPointId.ToString().Substring(0, 12);
            // Keeps the first 16 characters and appends the index, formatted to at least two
            // digits, followed by "00". Index 7 gives "0700". An index of 100 or more gives three
            // digits, so the id becomes 21 characters long.
            string grammarPointSubId = grammarPointId.ToString().Substring(0, 16) +
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:00}", subPointIndex) + "00";

            // Try to get the cached list
            GrammarSubPoint subPoint = Grammar.GetGrammarSubPoint(key, new SelvivikId(grammarPointSubId));

            // If not found in cache, let's take it on the data
            if (subPoint == null)
            {
                // The path comes from the point id, not from the rebuilt sub-point id, so the
                // 20-character rule applies to the point id.
                string path = GetGrammarSubPointListPath(grammarPointId);

                GrammarSubPointList list = (GrammarSubPointList)Serializer.DeserializeFromFile(path);
                Grammar.AddGrammarSubPointList(key, list);

                // No exception: it's its job to request the requested page,
                // ie the existing one.
                return (GrammarSubPoint)list.GrammarSubPoints[grammarPointSubId];
            }

            return subPoint;
        }

        /// <summary>
        /// Gets a <see cref="GrammarPart"/> instance
        /// </summary>
        /// <param name="grammarPartId">Id of the desired grammar part</param>
        /// <returns>A <see cref="GrammarPart"/> instance</returns>
        public static GrammarPart GetGrammarPart(SelvivikId grammarPartId)
        {
            // Parts use the same 12-character key as points and sub-points but their own file and
            // cache list.
            string key = grammarPartId.ToString().Substring(0, 12);

            // Try to get the cached list
            GrammarPart part = Grammar.GetGrammarPart(key, grammarPartId);

            // If not found in cache, let's take it on the data
            if (part == null)
            {
                // The part id is passed as a string; it must be 20 characters long or
                // GetGrammarBasePath throws.
                string path = GetGrammarPartListPath(grammarPartId.ToString());

                GrammarPartList list = (GrammarPartList)Serializer.DeserializeFromFile(path);
                Grammar.AddGrammarPartList(key, list);

                // No exception: it's its job to request the requested page,
                // ie the existing one.
                return (GrammarPart)list.GrammarParts[grammarPartId.ToString()];
            }
            else
            {
                return part;
            }
        }

        /// <summary>
        /// Get the fullpath to the XML file containing a GrammarPointList
        /// </summary>
        /// <param name="grammarPointId">Id of the grammar point used.</param>
        /// <returns>The path of the GrammarPointList file.</returns>
        private static string GetGrammarPointListPath(SelvivikId grammarPointId)
        {
            return GetGrammarBasePath(grammarPointId.ToString()) + GrammarPointsFile;
        }

        /// <summary>
        /// Get the fullpath to the XML file containing a GrammarSubPointList
        /// </summary>
        /// <param name="grammarPointId">Id of the grammar sub-point used.</param>
        /// <returns>The path of the GrammarSubPointList file.</returns>
        private static string GetGrammarSubPointListPath(SelvivikId grammarPointId)
        {
            return GetGrammarBasePath(grammarPointId.ToString()) + GrammarSubPointsFile;
        }

        /// <summary>
        /// Get the fullpath to the XML file containing a GrammarPart
        /// </summary>
        /// <param name="grammarPartId">Id of the Grammar Part used.</param>
        /// <returns>The path of the GrammarSubPointList file.</returns>
        private static string GetGrammarPartListPath(string grammarPartId)
        {
            return GetGrammarBasePath(grammarPartId) + GrammarPartsFile;
        }

        /// <summary>
        /// Get the path of a grammar point.
        /// </summary>
        /// <param name="grammarPointId">Id of the grammar point used.</param>
        /// <returns>The base path of the grammar point.</returns>
        private static string GetGrammarBasePath(string grammarPointId)
        {
            // A null or empty id is reported as missing content.
            if (string.IsNullOrEmpty(grammarPointId))
            {
                throw new ContentNotFoundException("Grammar Point Id is null");
            }

            // length 20 corresponds to a size of a grammar point id/grammar sub point id
            if (grammarPointId.Length == 20)
            {
                // The same layout as the glossary: characters 0-1, then 2-7, then 8-11. Here the
                // length check guarantees all three substrings exist.
                string disciplineDir = grammarPointId.Substring(0, 2);
                string moduleDir = grammarPointId.Substring(2, 6);
                string resourceDir = grammarPointId.Substring(8, 4);

                return String.Concat(
                    Paths.Content(true),
                    "D",
                    disciplineDir,
                    @"\C",
                    moduleDir,
                    @"\R",
                    resourceDir,
                    @"\");
            }
            else
            {
                throw new ContentNotFoundException("Grammar Point Id is not well formed: " + grammarPointId);
            }
        }
    }
}
