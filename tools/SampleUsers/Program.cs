// Creates the users of the sample site in its database, the way the code creates them:
//   mono SampleUsers.exe <siteFolder> [pupilName]
// Runs as an ASP.NET application over <siteFolder> (laid out by tools/site/make-site.sh), so that the
// site's own web.config (connection string, providers, caches) and bin/ are used; this program must be
// in <siteFolder>/bin. The solution administrator creates a host (BpSolution.CreateHost) and the host
// administrator a client (BoClient, as BpHosts.CreateClient does past its permission check); then a
// visitor creates his account as the AccountCreation page does (BpPupils.CreateLocalPupil: a local pupil,
// no password). No licence or activation key is stored. Default pupil name: sample-pupil.
using System;
using System.Security.Principal;
using System.Threading;
using System.Web.Hosting;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.Types;

namespace SampleUsers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SampleUsers <siteFolder> [pupilName]");
                return 1;
            }
            string site = System.IO.Path.GetFullPath(args[0]);
            string pupil = args.Length > 1 ? args[1] : "sample-pupil";
            SiteHost host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
            Console.WriteLine("pupil " + pupil + " created: " + host.CreateUsers(pupil));
            return 0;
        }
    }

    /// <summary>Made by ApplicationHost in the site's domain; creates the users there.</summary>
    public sealed class SiteHost : MarshalByRefObject
    {
        public string CreateUsers(string pupilName)
        {
            // The site's <log4net> section, as Global.Application_Start reads it (no request starts the site here).
            log4net.Config.XmlConfigurator.Configure();
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new[] { "SolutionAdministrator" });
            SelvivikId host = BpSolution.Instance.CreateHost(MarketType.CorporateLanguageSchools, "Sample host", "Sample host");
            new BoClient("Sample client", "Sample client", string.Empty, "Default", SelvivikId.Empty, MarketType.CorporateLanguageSchools, host);
            return BpPupils.Instance.CreateLocalPupil(pupilName, "en-GB").ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
