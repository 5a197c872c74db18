using System;
using System.Net;
using Xunit;

namespace TellMeMore.Tests.Site
{
    /// <summary>
    /// The guided path behind the licence gate, through the hosted site: the pupil holds the state a successful
    /// activation of level 1 leaves (ActivatedPupil).
    /// </summary>
    public class GuidedPathTests
    {
        private readonly SiteClient _client = new SiteClient();

        public GuidedPathTests()
        {
            ActivatedPupil.Ensure();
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
    }
}
