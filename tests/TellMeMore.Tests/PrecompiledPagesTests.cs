/*
 * Renders page classes of the site's ASP namespace without a web server. Each control is
 * initialised as a user control of a new Page, and its HTML output or control tree is then
 * checked. Two tests check the pie chart's table rows and tooltips, and one checks the first two
 * controls of the default master page.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;
using Xunit;

namespace TellMeMore.Tests.PrecompiledPages
{
    public class PrecompiledPagesTests
    {
        /// <summary>
        /// Names the slices part0, part1 and so on in order, passes null as SetChartData's second
        /// argument, and returns the rendered HTML.
        /// </summary>
        private static string RenderPieChart(params double[] values)
        {
            ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx chart =
                new ASP.objects_usercontrols_statistics_synthesis_charts_piechartusercontrol_ascx();
            chart.InitializeAsUserControl(new Page());
            Collection<PieChartDataItem> items = new Collection<PieChartDataItem>();
            for (int i = 0; i < values.Length; i++)
            {
                items.Add(new PieChartDataItem { Name = "part" + i, Value = values[i] });
            }
            chart.SetChartData(items, null);
            StringWriter html = new StringWriter();
            chart.RenderControl(new HtmlTextWriter(html));
            return html.ToString();
        }

        [Fact]
        public void PieChartOfTwoValuesShowsTheFirstShareOnEverySlice()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture makes the share render as "30.00%" with a dot; the previous
            // culture is restored in finally so other tests on this thread keep theirs.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                string html = RenderPieChart(30, 70);
                // 30 of 30 + 70 is 30.00%, and the second row is expected to carry that same
                // title.
                Assert.Contains("<th>part0</th><td title=\"30.00%\">30</td>", html);
                Assert.Contains("<th>part1</th><td title=\"30.00%\">70</td>", html);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PieChartOfThreeValuesHasNoTooltips()
        {
            string html = RenderPieChart(1, 2, 3);
            Assert.Contains("<th>part2</th>", html);
            // With three values no title attribute is written at all.
            Assert.DoesNotContain("title=", html);
        }

        [Fact]
        public void MasterPageBuildsItsHeadAndFormWithoutAStringResource()
        {
            ASP.objects_masterpages_default_master master = new ASP.objects_masterpages_default_master();
            master.InitializeAsUserControl(new Page());

            Assert.IsType<HtmlHead>(master.Controls[0]);
            Assert.IsType<HtmlForm>(master.Controls[1]);
        }
    }
}
