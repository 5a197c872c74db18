/*
 * Puts the site's MySQL database into an activated-licence state for the site tests, and takes it
 * out again. Ensure and both Remove overloads take one static lock and each opens its own
 * connection. Ensure hands off to Write, which first makes sure an activation row holds the
 * fixture key, then looks up the pupil's user id and the level's id, and for each enabled
 * discipline adds the level row, makes it current if no level is, and links that level's learning
 * paths. Every statement goes through Command, which turns a flat name, value list into parameters
 * prefixed with @. A static constructor hooks domain unload to Remove, so the state is cleared
 * when the run ends.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The licence-gate fixture of the site tests: writes into the running site's database (TMM_SITE_MYSQL) the state
    /// that a successful activation of level 1 leaves for the local pupil sample-pupil (BoProductActivation.
    /// ActivateProduct): a stored key row in j_products_activation, then the pupil's level rows
    /// (BoLevel.AssignLevelsToPupil, with level 1 current as the level list's choice before activation sets it) and
    /// learning-path rows (BoLearningPath.AssignLearningPathOfLevelToPupil), with the data access's own statements. The stored key is made up and valid nowhere; the licence stand-in is not touched.
    /// Idempotent: what is already there is not written again.
    /// </summary>
    public static class ActivatedPupil
    {
        public const string Key = "NOT-A-VALID-KEY-TEST-FIXTURE";
        public const string Licence = "NOT-A-VALID-LICENCE-TEST-FIXTURE";
        public const byte LevelNumber = 1;

        public static string ConnectionString
        {
            get
            {
                // The fallback applies only when the variable is unset: an empty value is not
                // null, so it is passed on as the connection string.
                return Environment.GetEnvironmentVariable("TMM_SITE_MYSQL")
                       ?? "server=127.0.0.1;database=tellmemore;uid=tellmemore;pwd=tellmemore;";
            }
        }

        /// <summary>
        /// Shared by Ensure and both Remove overloads, so two test classes running in parallel
        /// cannot interleave Write's check-then-insert steps with each other or with a delete.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// Runs once per application domain, before the class is first used, so the unload handler
        /// is registered exactly once.
        /// </summary>
        static ActivatedPupil()
        {
            // The run takes the state away when it ends (xunit unloads the tests' application domain), whichever class ran last.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Remove();
        }

        /// <summary>The state an activation leaves; a level number above 1: that level's as well, as an activation of levels 1 to it leaves.</summary>
        public static void Ensure(byte levelNumber = LevelNumber)
        {
            lock (Lock)
            {
                // Write holds the lock for its whole run, so every existence check it makes still
                // holds when the insert that depends on it runs.
                Write(levelNumber);
            }
        }

        /// <summary>
        /// Takes that state away again (the fixture's key row, the pupil's level and learning-path rows), for the tests
        /// of the gate itself.
        /// </summary>
        public static void Remove()
        {
            lock (Lock)
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    // Deletes every activation row that holds the fixture key. This includes a row
                    // whose licence number already existed and whose key was set by Write's
                    // UPDATE.
                    Execute(connection, "DELETE FROM j_products_activation WHERE activation_keys = @key", "key", Key);
                    // Selects every learning project of the pupil's user (through its 'Pupil'
                    // actor row), in all disciplines and whether or not the project is active.
                    const string projects = " WHERE learning_project_pupilID IN (SELECT l.learning_project_pupilID FROM j_learning_projects_pupils l, j_users_actors a, t_users u WHERE u.user_name = @name AND a.userID = u.userID AND a.actorID = 'Pupil' AND a.user_actorID = l.user_actorID)";
                    // Removes all of the pupil's level rows, whatever the level, not only the rows
                    // Write added.
                    Execute(connection, "DELETE FROM j_learning_projects_pupils_levels" + projects, "name", SiteClient.Pupil);
                    Execute(connection, "DELETE FROM j_learning_paths_learning_projects" + projects, "name", SiteClient.Pupil);
                }
            }
        }

        /// <summary>Takes away a level's rows that Ensure(levelNumber) wrote (its level row, its learning paths' rows).</summary>
        public static void Remove(byte levelNumber)
        {
            lock (Lock)
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    const string projects = " WHERE learning_project_pupilID IN (SELECT l.learning_project_pupilID FROM j_learning_projects_pupils l, j_users_actors a, t_users u WHERE u.user_name = @name AND a.userID = u.userID AND a.actorID = 'Pupil' AND a.user_actorID = l.user_actorID)";
                    // Ids of the default list's levels whose row_order is the given number; Write
                    // uses the same number to pick the level, so level 1 is the row with row_order
                    // 1.
                    const string level = "(SELECT a.learning_levelID FROM j_learning_levels_lists a, p_levels_lists c WHERE a.level_listID = c.level_listID AND c.default_list = 1 AND a.row_order = @number)";
                    Execute(connection, "DELETE FROM j_learning_projects_pupils_levels" + projects + " AND learning_levelID IN " + level, "name", SiteClient.Pupil, "number", levelNumber);
                    // Learning paths are tied to the level through j_sequence_collections_levels,
                    // so only the links of that level's paths are dropped and the links of other
                    // levels stay.
                    Execute(connection, "DELETE FROM j_learning_paths_learning_projects" + projects + " AND sequence_collectionID IN (SELECT sequence_collectionID FROM j_sequence_collections_levels WHERE learning_levelID IN " + level + ")", "name", SiteClient.Pupil, "number", levelNumber);
                }
            }
        }

        private static void Write(byte levelNumber)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                // DaActivation: one row a licence number; the key is added to it or stored with it.
                if (Scalar(connection, "SELECT product_activationID FROM j_products_activation WHERE activation_keys = @key", "key", Key) == null)
                {
                    // Only reached when no row holds the key yet. A row that already has the
                    // fixture licence gets the key set on it; otherwise a new row is inserted with
                    // a fresh Guid id, the default product's id and the current UTC time.
                    if (Scalar(connection, "SELECT product_activationID FROM j_products_activation WHERE license_numbers = @licence", "licence", Licence) == null)
                    {
                        Execute(connection, "INSERT INTO j_products_activation(product_activationID, productID, activation_keys, license_numbers, creation_date) VALUES(@product_activationID, @productID, @activation_keys, @license_numbers, @creation_date)",
                                "product_activationID", Guid.NewGuid().ToString(),
                                "productID", Scalar(connection, "SELECT P.productID FROM t_products P WHERE P.default_product = 1"),
                                "activation_keys", Key, "license_numbers", Licence, "creation_date", DateTime.UtcNow);
                    }
                    else
                    {
                        Execute(connection, "UPDATE j_products_activation SET activation_keys = @activation_key WHERE license_numbers = @license_number",
                                "activation_key", Key, "license_number", Licence);
                    }
                }

                // Scalar gives null when no user has that name; the cast then yields a null user
                // id rather than throwing.
                string userId = (string)Scalar(connection, "SELECT userID FROM t_users WHERE user_name = @name", "name", SiteClient.Pupil);
                // BoLevel.GetLevelsFromNumbers: the first level of the default list whose number (row_order) is 1.
                string levelId = null;
                // Rows come in row_order order, and only the first row whose row_order equals
                // levelNumber is kept. For example, levelNumber 1 takes the first default-list
                // level with row_order 1. If no row matches, levelId stays null. The other
                // selected columns are read but not used.
                foreach (object[] row in Rows(connection, "SELECT a.learning_levelID, a.row_order, a.localized_stringID, b.description_localized_stringID FROM j_learning_levels_lists a, p_learning_levels b, p_levels_lists c WHERE a.learning_levelID = b.learning_levelID AND a.level_listID = c.level_listID AND c.default_list = 1 ORDER BY a.row_order"))
                {
                    if (levelId == null && Convert.ToInt32(row[1]) == levelNumber)
                    {
                        levelId = row[0].ToString();
                    }
                }

                // BoDiscipline.GetAllAvailableDisciplines (DaDiscipline's SELECT_DISCIPLINES).
                List<string> disciplines = new List<string>();
                // DISTINCT is needed because a discipline can appear in both tables of the UNION
                // and can have several language rows. Only enabled disciplines with content and at
                // least one language are kept.
                foreach (object[] row in Rows(connection, "SELECT DISTINCT D.disciplineID FROM (SELECT DISTINCT disciplineID from t_workshops_items UNION SELECT DISTINCT disciplineID from t_sequence_collections) as tbl, p_disciplines D, j_disciplines_languages L WHERE tbl.disciplineID = D.disciplineID AND D.disciplineID = L.disciplineID AND D.discipline_enabled = 1 ORDER BY D.disciplineID"))
                {
                    disciplines.Add(row[0].ToString());
                }

                // Each discipline gets its own learning project, so the level row, the
                // current-level check and the path links are handled one discipline at a time.
                foreach (string discipline in disciplines)
                {
                    // BoLevel.AssignLevelsToPupil → DaLearningProject.AddLevelsToPupilLearningProject.
                    bool hasLevel = false;
                    foreach (object[] row in Rows(connection, "SELECT LL.learning_levelID FROM p_learning_levels AS LL INNER JOIN j_learning_projects_pupils_levels AS LPL ON LPL.learning_levelID = LL.learning_levelID INNER JOIN j_learning_projects_pupils AS LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID INNER JOIN j_users_actors AS UA ON UA.user_actorID = LPP.user_actorID WHERE UA.actorID = 'Pupil' AND UA.userID = @userID AND LPP.disciplineID = @disciplineID",
                                                     "userID", userId, "disciplineID", discipline))
                    {
                        // The pupil may already hold other levels in this discipline; only a row
                        // for levelId itself counts as already written.
                        hasLevel |= row[0].ToString() == levelId;
                    }
                    if (!hasLevel)
                    {
                        // Takes the discipline's active project for the pupil. It is null when
                        // there is none, and the insert then runs with a null project id.
                        object learningProjectId = Scalar(connection, "SELECT l.learning_project_pupilID FROM j_learning_projects_pupils l, j_users_actors a WHERE a.userID = @user AND a.actorID = 'Pupil' AND a.user_actorID = l.user_actorID AND l.disciplineID = @disc AND l.active = 1",
                                                          "user", userId, "disc", discipline);
                        // Stored with row_order levelNumber - 1, so level 1 is stored as 0. It is
                        // inserted as not current; the UPDATE below makes it current only when the
                        // discipline has no current level.
                        Execute(connection, "INSERT INTO j_learning_projects_pupils_levels (learning_project_pupilID, learning_levelID, current_level, last_sequenceID, last_cellID, row_order, last_activity_index) VALUES (@learning_project_pupilID, @learning_levelID, @current_level, NULL, NULL, @row_order, 0)",
                                "learning_project_pupilID", learningProjectId, "learning_levelID", levelId, "current_level", 0, "row_order", levelNumber - 1);
                    }

                    // The level the pupil chose in the level list before activating it (LevelDeclarationNeedActivationByList
                    // → BoLearningProject.SetPupilCurrentLevel → DaLearningProject.DefineCurrentUserLevel), if none is current.
                    if (Scalar(connection, "SELECT LPL.learning_levelID FROM j_learning_projects_pupils_levels AS LPL INNER JOIN j_learning_projects_pupils AS LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID INNER JOIN j_users_actors AS UA ON UA.user_actorID = LPP.user_actorID WHERE LPL.current_level = 1 AND UA.actorID = 'Pupil' AND UA.userID = @userID AND LPP.disciplineID = @disciplineID",
                               "userID", userId, "disciplineID", discipline) == null)
                    {
                        // Runs only when no level is current, so a level that is already current
                        // stays current. For example, calling Ensure(2) after Ensure(1) leaves
                        // level 1 current. The update marks this level's row in each of the user's
                        // projects in the discipline.
                        Execute(connection, "UPDATE j_learning_projects_pupils_levels SET current_level = 1 WHERE learning_levelID = @learning_levelID AND learning_project_pupilID IN (SELECT learning_project_pupilID FROM j_learning_projects_pupils LPP, j_users_actors UA  WHERE LPP.disciplineID = @disciplineID AND LPP.user_actorID = UA.user_actorID AND UA.userID = @userID)",
                                "learning_levelID", levelId, "disciplineID", discipline, "userID", userId);
                    }

                    // BoLearningPath.AssignLearningPathOfLevelToPupil → DaSequenceGroup.GetLearningPathsByLevel,
                    // DaLearningContent.AddLearningPathToUser.
                    foreach (object[] path in Rows(connection, "SELECT col.sequence_collectionID, lev.learning_levelID FROM t_sequence_collections col INNER JOIN j_sequence_collections_levels lev ON col.sequence_collectionID = lev.sequence_collectionID INNER JOIN j_learning_levels_lists lll ON lev.learning_levelID = lll.learning_levelID WHERE col.disciplineID = @disciplineID ORDER BY lll.row_order",
                                                   "disciplineID", discipline))
                    {
                        // The query returns the paths of every level in the discipline, so the
                        // paths of other levels are skipped here by comparing level ids as
                        // strings.
                        if (path[1].ToString() != levelId)
                        {
                            continue;
                        }
                        // Finds every project of the pupil in the path's discipline, active or
                        // not; each one gets a link.
                        foreach (object[] project in Rows(connection, "SELECT P.learning_project_pupilID FROM j_users_actors A, j_learning_projects_pupils P WHERE A.actorID = 'Pupil' AND A.userID = @userID AND A.user_actorID = P.user_actorID AND P.disciplineID IN (SELECT disciplineID FROM t_sequence_collections S WHERE S.sequence_collectionID = @learningPathID);",
                                                          "userID", userId, "learningPathID", path[0]))
                        {
                            // The NOT EXISTS guard makes the link insert idempotent, so a repeated
                            // Ensure adds no duplicate link. Using the same named parameter twice
                            // binds the same value both times.
                            Execute(connection, "INSERT INTO j_learning_paths_learning_projects (sequence_collectionID, learning_project_pupilID) SELECT @sequence_collectionID, @learning_project_pupilID FROM DUAL WHERE NOT EXISTS (SELECT * FROM j_learning_paths_learning_projects WHERE sequence_collectionID = @sequence_collectionID AND learning_project_pupilID = @learning_project_pupilID)",
                                    "sequence_collectionID", path[0], "learning_project_pupilID", project[0]);
                        }
                    }
                }
            }
        }

        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] parameters)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue("@" + parameters[i], parameters[i + 1]);
            }
            return command;
        }

        /// <summary>The first value of a query on the site's database (parameters: name, value, ...).</summary>
        public static object Scalar(string sql, params object[] parameters)
        {
            // Opens a separate connection for each call, so tests can read the database without
            // holding Lock.
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Scalar(connection, sql, parameters);
            }
        }

        private static object Scalar(MySqlConnection connection, string sql, params object[] parameters)
        {
            using (MySqlCommand command = Command(connection, sql, parameters))
            {
                object value = command.ExecuteScalar();
                // ExecuteScalar gives null when there is no row and DBNull for a NULL column. Both
                // become null here, so callers use a single null check for "nothing there".
                return value == DBNull.Value ? null : value;
            }
        }

        private static void Execute(MySqlConnection connection, string sql, params object[] parameters)
        {
            using (MySqlCommand command = Command(connection, sql, parameters))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every row into memory before returning, so the reader is closed before the caller
        /// runs its next command on the same connection; MySqlConnection refuses a command while a
        /// reader is still open.
        /// </summary>
        private static List<object[]> Rows(MySqlConnection connection, string sql, params object[] parameters)
        {
            List<object[]> rows = new List<object[]>();
            using (MySqlCommand command = Command(connection, sql, parameters))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    // GetValues fills the array in column order, so callers index the columns by
                    // their position in the SELECT list.
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
