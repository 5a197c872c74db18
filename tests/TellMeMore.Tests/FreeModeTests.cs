using System;
using System.Linq;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Selvivik.TellMeMore.Types;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// Free mode and the library behind the licence gate, through the hosted site: the pupil holds the state a
    /// successful activation of level 1 leaves (ActivatedPupil).
    /// </summary>
    public class FreeModeTests
    {
        private readonly SiteClient _client = new SiteClient();

        public FreeModeTests()
        {
            ActivatedPupil.Ensure();
            _client.LogOnToHome().Close();
        }

        private string Page(string path)
        {
            return SiteClient.Read(_client.Send(path));
        }

        private static string[] Links(string page, string prefix)
        {
            return Regex.Matches(page, "href=\"(" + Regex.Escape(prefix) + "[^\"]*)\"").Cast<Match>()
                        .Select(m => m.Groups[1].Value.Replace("&amp;", "&")).Distinct().ToArray();
        }

        /// <summary>
        /// Working sessions in the navigation mode of activities of the type (its stored name is any of the type's names):
        /// each start opens one; the tracking of an activity is made once and taken up again at its next start.
        /// </summary>
        private static int Tracked(string navigationMode, ActivityType activityType)
        {
            using (MySqlConnection connection = new MySqlConnection(ActivatedPupil.ConnectionString))
            using (MySqlCommand command = new MySqlCommand(
                "SELECT A.activity_typeID FROM t_tracking T, j_tracking_activities_items J, t_ref_activities A, t_tracking_working_sessions W WHERE J.trackingID = T.trackingID " +
                "AND A.ref_activityID = J.ref_activityID AND W.tracking_activity_itemID = J.tracking_activity_itemID AND T.navigation_modeID = @mode", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@mode", navigationMode);
                int count = 0;
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        count += (ActivityType)Enum.Parse(typeof(ActivityType), reader.GetString(0)) == activityType ? 1 : 0;
                    }
                }
                return count;
            }
        }

        [Fact]
        public void WorkshopPagesListTheirItems()
        {
            string workshops = Page("TellMeMore/FreeMode/Workshop.aspx");
            foreach (string page in new[] { "WorkshopTopic.aspx", "WorkshopGrammar.aspx", "WorkshopVocabulary.aspx", "WorkshopSpeaking.aspx",
                                            "WorkshopListening.aspx", "WorkshopWriting.aspx", "WorkshopCultural.aspx", "Workshop.aspx?bonus=1" })
            {
                Assert.Contains(page, Links(workshops, "Workshop"));
                // each workshop page lists its topics or categories and their activities, as links that start them
                string workshop = page.StartsWith("WorkshopTopic") ? "Thematic" : page.Contains("bonus") ? "Bonus" : page.Substring(8, page.Length - 13);
                Assert.NotEmpty(Links(Page("TellMeMore/FreeMode/" + page), "FreeMode.aspx?WorkShopType=" + workshop + "Workshop&"));
            }
        }

        [Fact]
        public void ActivityStartedFromAWorkshopIsTrackedInFreeMode()
        {
            string link = Links(Page("TellMeMore/FreeMode/WorkshopWriting.aspx"), "FreeMode.aspx?WorkShopType=WritingWorkshop&")
                .First(l => l.Contains("&ActivityType=20&"));
            int before = Tracked("Free", ActivityType.Dictation);
            Page("TellMeMore/FreeMode/" + link);
            Assert.Equal(before + 1, Tracked("Free", ActivityType.Dictation));
        }

        [Fact]
        public void EachLibraryKindStartsItsActivity()
        {
            // the library page starts the library activity of the pupil's discipline (BpLibraryMode), tracked in library mode
            foreach (Tuple<string, ActivityType> kind in new[] { Tuple.Create("grammar", ActivityType.GrammarExplanation),
                         Tuple.Create("conjugation", ActivityType.ConjugatedVerbs), Tuple.Create("glossary", ActivityType.Glossary),
                         Tuple.Create("civilization", ActivityType.CulturalCards), Tuple.Create("atlas", ActivityType.Maps) })
            {
                int before = Tracked("Library", kind.Item2);
                Page("TellMeMore/Library/Library.aspx?library=" + kind.Item1);
                Assert.True(before + 1 == Tracked("Library", kind.Item2), kind.Item1);
            }
        }
    }
}
