using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The guided path behind the licence gate, through the hosted site: the pupil holds the state a successful
    /// activation of level 1 leaves (ActivatedPupil); activities start from TrainingPage.aspx and are answered by the
    /// callbacks their script sends.
    /// </summary>
    public class GuidedPathTests
    {
        private const string Sequence1 = "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0001&lpId=LP0001";
        private const string Sequence2 = "TellMeMore/Learning/TrainingPage.aspx?type=01&sid=SEQ0002&lpId=LP0001";
        private readonly SiteClient _client = new SiteClient();

        public GuidedPathTests()
        {
            ActivatedPupil.Ensure();
        }

        /// <summary>A postback of the page as __doPostBack sends it.</summary>
        private string Post(string path, string page, string target, string argument)
        {
            Func<string, string> field = name => Uri.EscapeDataString(Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            return SiteClient.Read(_client.Send(path, "__EVENTTARGET=" + Uri.EscapeDataString(target) + "&__EVENTARGUMENT=" + Uri.EscapeDataString(argument)
                                                      + "&__VIEWSTATE=" + field("__VIEWSTATE") + "&__hdnPageId=" + field("__hdnPageId")));
        }

        /// <summary>The pupil opens the sequence page and clicks the cell: the page of its activity.</summary>
        private string OpenCell(string sequencePath, string cell)
        {
            _client.LogOnToHome().Close();
            string page = SiteClient.Read(_client.Send(sequencePath));
            Match click = Regex.Match(page, @"__doPostBack\('([^']+)','(openCell\|SEQ000\d%7c" + cell + @")'\)");
            Assert.True(click.Success, "the sequence page offers " + cell);
            return Post(sequencePath, page, click.Groups[1].Value, click.Groups[2].Value);
        }

        private static string SubActivityCallback(SiteClient client, Dictionary<string, object> subActivity, string eventName, params string[] arguments)
        {
            return client.Callback(SiteClient.EnvironmentOf(subActivity), (string)subActivity["processorType"], (string)subActivity["processorAssembly"], eventName, arguments);
        }

        private static long Count(string sql, params object[] parameters)
        {
            return Convert.ToInt64(ActivatedPupil.Scalar(sql, parameters));
        }

        [Fact]
        public void ActivatedPupilsHomeShowsHisLevel()
        {
            HttpWebResponse response = _client.LogOnToHome();
            Assert.Equal("/TellMeMore/TellMeMore/Learning/Default.aspx", response.ResponseUri.AbsolutePath);
            string home = SiteClient.Read(response);
            Assert.DoesNotContain("btnGoLevelList", home);
            Assert.Contains("btnResume", home);
        }

        [Fact]
        public void TrainingPageOpensASequenceAndStartsACell()
        {
            string page = OpenCell(Sequence1, "CELL0017");
            Assert.DoesNotContain("errorPopUp", page);
            Assert.Equal("01000001001700000001", (string)SiteClient.SubActivities(page).Single()["activityId"]);
        }

        [Fact]
        public void ExerciseAnsweredRightAndWrongIsCorrectedAndTracked()
        {
            // MediumWordAssociationWithoutReco: one choice among the mixed words is right.
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence1, "CELL0017")).Single();
            string[] answers = { SubActivityCallback(_client, subActivity, "correctUserAnswer", "0"), SubActivityCallback(_client, subActivity, "correctUserAnswer", "1") };
            Assert.All(answers, answer => Assert.StartsWith("s{", answer));
            Assert.Single(answers, answer => answer.Contains("\"Result\":{\"index\":-1}"));
            Assert.Single(answers, answer => Regex.IsMatch(answer, "\"Result\":\\{\"index\":[01]\\}"));

            string session = (string)subActivity["trackingId"];
            Assert.Equal(2, Count("SELECT COUNT(*) FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @s", "s", session));
            // The item's score is that of the latest answer.
            Assert.Equal(answers[1].Contains("\"index\":-1") ? 1 : 0, Count("SELECT i.items_correct FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_working_sessions w ON w.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE w.tracking_working_sessionID = @s", "s", session));
            // The right answer (no mistake) completes the item.
            Assert.Equal(1, Count("SELECT i.complete FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_working_sessions w ON w.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE w.tracking_working_sessionID = @s", "s", session));
            Assert.Equal(session, ActivatedPupil.Scalar("SELECT current_working_sessionID FROM t_users WHERE user_name = @n", "n", SiteClient.Pupil));
        }

        [Fact]
        public void ConsultationIsTracked()
        {
            // RolePlayingVideoSupport: a click on a paragraph's button consults it.
            Dictionary<string, object> subActivity = SiteClient.SubActivities(OpenCell(Sequence2, "CELL0038")).Single();
            Assert.StartsWith("s{", SubActivityCallback(_client, subActivity, "consult", "0"));

            string session = (string)subActivity["trackingId"];
            Assert.Equal(1, Count("SELECT COUNT(*) FROM t_tracking_subactivities_production WHERE tracking_working_sessionID = @s", "s", session));
            Assert.Equal(1, Count("SELECT i.items_done FROM t_tracking_subactivities_items i JOIN t_tracking_subactivities_production p ON p.tracking_subactivity_itemID = i.tracking_subactivity_itemID WHERE p.tracking_working_sessionID = @s", "s", session));
        }

        [Fact]
        public void NextActivityReachesTheNextCell()
        {
            string page = OpenCell(Sequence1, "CELL0017");
            Match next = Regex.Match(page, @"__doPostBack\('([^']+\$activityInformation\$ctl01\$ctl00)',''\)");
            Assert.True(next.Success, "the activity offers its next button");
            page = Post(Sequence1, page, next.Groups[1].Value, "");
            Assert.Equal("01000001001800000001", (string)SiteClient.SubActivities(page).Single()["activityId"]);
            Assert.Equal("CELL0018", ActivatedPupil.Scalar("SELECT LPL.last_cellID FROM j_learning_projects_pupils_levels LPL JOIN j_learning_projects_pupils LPP ON LPP.learning_project_pupilID = LPL.learning_project_pupilID JOIN j_users_actors UA ON UA.user_actorID = LPP.user_actorID JOIN t_users U ON U.userID = UA.userID WHERE U.user_name = @n AND LPL.current_level = 1", "n", SiteClient.Pupil));
        }
    }
}
