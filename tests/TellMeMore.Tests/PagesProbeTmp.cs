using System.IO;
using System.Text;
using Xunit;
namespace TellMeMore.Tests.Pages
{
    public partial class PagesTests
    {
        [Fact]
        public void Probe()
        {
            StringBuilder all = new StringBuilder();
            Visitor v = _site.NewVisitor();
            Reply page = v.Send("/AccountCreation.aspx");
            Reply created = v.PostBack("/AccountCreation.aspx", page, "__EVENTTARGET", "ctl00$c$ctl00$btnOk", "ctl00$c$ctl00$txtUserName", "new-pupil");
            all.Append("==== POST ").Append(created.Status).Append(' ').Append(created.Location).Append(' ').Append(string.Join(",", created.SetCookies)).Append('\n').Append(created.Body).Append('\n');
            foreach (string path in new[] { "/TellMeMore/Learning/Default.aspx?type=01", "/TellMeMore/Library/Library.aspx", "/TellMeMore/Learning/Synthesis/Synthesis.aspx", "/TellMeMore/Learning/ActivityPage.aspx", "/TellMeMore/Learning/TrainingPage.aspx?type=00" })
            {
                Reply r = v.Send(path);
                all.Append("==== ").Append(path).Append(' ').Append(r.Status).Append(' ').Append(r.Location).Append('\n').Append(r.Body).Append('\n');
            }
            File.WriteAllText("/tmp/pages-probe-mine.txt", all.ToString());
        }
    }
}
