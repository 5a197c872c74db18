/*
 * Tests of the web layer cover site map node visibility driven by ProductSettings, medium URLs
 * built from app settings, SentenceSlices.Join wrapping character ranges in tags, and
 * SpeechRecognition loading and RecoModes flags. The medium URL tests build the URL inside a
 * separate AppDomain created with its own configuration. Inputs go in through SetData and the URL
 * comes back through Domains.Result. The other tests run in process on objects they build
 * directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web.UI;
using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using TellMeMore.Tests.DataAccessCore;
using Xunit;

namespace TellMeMore.Tests.WebCommon
{
    public class SiteMapNodeVisibilityTests
    {
        /// <summary>
        /// Key and title both take the enum's name, with a new provider and an empty attribute
        /// collection.
        /// </summary>
        private static SelvivikSiteMapNode Node(SiteMapNodeKey key)
        {
            return new SelvivikSiteMapNode(new SelvivikSiteMapProvider(), key.ToString(), "~/Page.aspx", key.ToString(), null, null, new NameValueCollection(), null, null);
        }

        /// <summary>
        /// Turns on every product flag that the visibility theory covers, one for each key in its
        /// InlineData.
        /// </summary>
        private static ProductSettings AllShown()
        {
            ProductSettings settings = new ProductSettings();
            settings.ShowEuroNews = true;
            settings.GuidedModeIsAvailable = true;
            settings.ShowLibraryMaps = true;
            settings.ShowProgressionTest = true;
            settings.ShowOnlineStore = true;
            settings.ShowUpdateSite = true;
            return settings;
        }

        [Theory]
        [InlineData(SiteMapNodeKey.EuroNews)]
        [InlineData(SiteMapNodeKey.GuidedMode)]
        [InlineData(SiteMapNodeKey.Atlas)]
        [InlineData(SiteMapNodeKey.ProgressTest)]
        [InlineData(SiteMapNodeKey.OnlineStore)]
        [InlineData(SiteMapNodeKey.CheckForUpdates)]
        public void ProductFlagShowsOrHidesItsMenuNode(SiteMapNodeKey key)
        {
            Assert.True(SelvivikSiteMapNode.GetSiteMapNodeVisible(Node(key), AllShown()));
            // The theory requires the default of each flag to hide its node.
            Assert.False(SelvivikSiteMapNode.GetSiteMapNodeVisible(Node(key), new ProductSettings()));
        }

        [Fact]
        public void NodeWithoutRuleStaysVisibleButMissingDocumentHidesAnyNode()
        {
            // Home is tied to no product flag, so it stays visible even with default settings.
            Assert.True(SelvivikSiteMapNode.GetSiteMapNodeVisible(Node(SiteMapNodeKey.Home), new ProductSettings()));

            SelvivikSiteMapNode node = Node(SiteMapNodeKey.EuroNews);
            // A link to a missing file hides the node even though its flag is enabled.
            node.LinkToInexistentFile = true;
            Assert.False(SelvivikSiteMapNode.GetSiteMapNodeVisible(node, AllShown()));
        }
    }

    public class MediumUrlTests
    {
        /// <summary>
        /// Builds the URL in a domain whose configuration holds the site settings the URL is made of.
        /// </summary>
        private static string UrlWithSiteSettings(MediumType type, string reference)
        {
            // The site settings live in the new domain's configuration, which the URL code reads.
            // The inputs cross into that domain through SetData because BuildUrl runs there.
            AppDomain domain = Domains.Create("webcommon",
                "<add key=\"ServerAddress\" value=\"127.0.0.1\"/><add key=\"ServerVirtualPath\" value=\"tmm\"/>" +
                "<add key=\"SoundFormat\" value=\"mp3\"/><add key=\"VideoFormat\" value=\"FLVVP6WAV\"/>", null);
            domain.SetData("type", type);
            domain.SetData("reference", reference);
            // RunOnce runs BuildUrl inside the domain and returns the value it handed to
            // Domains.Result.
            return Domains.RunOnce<string>(domain, BuildUrl);
        }

        /// <summary>
        /// Runs inside the created domain, reads the inputs back from its data slots and returns
        /// the URL through Domains.Result.
        /// </summary>
        private static void BuildUrl()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            Medium medium = new Medium();
            medium.MediumType = (MediumType)domain.GetData("type");
            medium.Reference = (string)domain.GetData("reference");
            // The "03" argument appears as quality=03 in the query.
            Domains.Result(MediumUtility.GetMediumUrlAddress(medium, "03"));
        }

        /// <summary>
        /// Traced from the settings: VideoFormat FLVVP6WAV gives mediumSubtype=2 and extension flv,
        /// SoundFormat mp3 gives extension mp3, and pictures get jpg with subtype 0.
        /// </summary>
        [Theory]
        [InlineData(MediumType.Sound, "quality=03&mediumSubtype=0&extension=mp3&id=R42")]
        [InlineData(MediumType.Video, "quality=03&mediumSubtype=2&extension=flv&id=R42")]
        [InlineData(MediumType.Picture, "quality=03&mediumSubtype=0&extension=jpg&id=R42")]
        public void MediumUrlPointsAtTheMediumHandlerWithTypeSettings(MediumType type, string query)
        {
            Assert.Equal("http://127.0.0.1/tmm/MediumHandler.ashx?" + query, UrlWithSiteSettings(type, "R42"));
        }

        [Fact]
        public void MediumWithoutTypeOrReferenceHasNoUrl()
        {
            // A None type or an empty reference yields an empty string, not null.
            Assert.Equal(string.Empty, UrlWithSiteSettings(MediumType.None, "R42"));
            Assert.Equal(string.Empty, UrlWithSiteSettings(MediumType.Sound, string.Empty));
        }
    }

    public class SentenceSlicesTests
    {
        /// <summary>
        /// Positions are inclusive character ranges: (0, 1) covers "ab" in "ab cd".
        /// </summary>
        private static SentenceSlices Slice(string begin, string end, int priority, params SentencePosition[] positions)
        {
            SentenceSlices slices = new SentenceSlices();
            slices.Positions = new Collection<IPosition>();
            foreach (SentencePosition position in positions)
            {
                slices.Positions.Add(position);
            }
            slices.BeginTagFormat = begin;
            slices.EndTagFormat = end;
            slices.Priority = priority;
            return slices;
        }

        [Fact]
        public void JoinWrapsEveryPositionOfEachSlice()
        {
            SentenceSlices words = Slice("<w>", "</w>", 0, new SentencePosition(0, 1), new SentencePosition(3, 4));

            // The space at index 2 belongs to no slice and is copied untagged.
            Assert.Equal("<w>ab</w> <w>cd</w>", SentenceSlices.Join("ab cd", words));
        }

        [Fact]
        public void JoinNestsASliceInsideTheOneItStartsIn()
        {
            SentenceSlices group = Slice("<g>", "</g>", 0, new SentencePosition(0, 4));
            SentenceSlices word = Slice("<w>", "</w>", 1, new SentencePosition(3, 4));

            // The word range 3..4 starts inside the group range 0..4, so <w> opens within <g>.
            // Both ranges end at 4, and the inner end tag is written first.
            Assert.Equal("<g>ab <w>cd</w></g>", SentenceSlices.Join("ab cd", group, word));
        }

        [Fact]
        public void JoinOpensASliceStartingOnTheLastCharacterOfAnotherAfterIt()
        {
            SentenceSlices first = Slice("<a>", "</a>", 0, new SentencePosition(0, 2));
            SentenceSlices second = Slice("<b>", "</b>", 0, new SentencePosition(2, 4));

            // The ranges 0..2 and 2..4 share 'c'. The output gives 'c' to the first slice, and the
            // second slice opens only after the first closes, wrapping "de".
            Assert.Equal("<a>abc</a><b>de</b>", SentenceSlices.Join("abcde", first, second));
        }
    }

    public class SpeechRecognitionTests
    {
        /// <summary>
        /// A subclass is used so the test can call the protected OnLoad after attaching a page.
        /// </summary>
        private sealed class LoadedRecognition : SpeechRecognition
        {
            public void LoadIn(Page page)
            {
                Page = page;
                // OnLoad raises Load, which the test observes.
                OnLoad(EventArgs.Empty);
            }
        }

        [Fact]
        public void LoadHandlersRunOnAPostback()
        {
            // A page posted back, made without the hosted application its constructor needs.
            Page page = (Page)FormatterServices.GetUninitializedObject(typeof(Page));
            // GetUninitializedObject leaves every field at its default, so the page's private
            // isPostBack flag is set through reflection to make it look posted back.
            typeof(Page).GetField("isPostBack", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, true);
            LoadedRecognition recognition = new LoadedRecognition();
            recognition.RecoMode = RecoModes.Dll;
            bool loaded = false;
            recognition.Load += (sender, e) => loaded = true;

            recognition.LoadIn(page);

            Assert.True(loaded);
        }

        [Fact]
        public void EachRecognizerNavigatedThroughIsItsOwnFlag()
        {
            // Server shares no bit with Dll or ActiveX, and NotSet is the zero value that their
            // intersection produces.
            Assert.NotEqual(RecoModes.Server, RecoModes.Dll | RecoModes.ActiveX);
            Assert.Equal(RecoModes.NotSet, RecoModes.Server & (RecoModes.Dll | RecoModes.ActiveX));
        }
    }
}
