/*
 * Tests the role and membership providers against seeded rows and hand-built web requests. Each
 * role test is a static method run by the fixture's Run, which returns the string the method
 * passes to DataAccessDomain.Result; the test compares that whole string. Methods that set the
 * static HttpContext.Current leave it null at their end. The membership tests build a provider
 * through Initialize and read its PasswordFormat or expect a ProviderException.
 */
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using Selvivik.TellMeMore.Security;
using TellMeMore.Tests.DataAccess;
using Xunit;

namespace TellMeMore.Tests.Security
{
    public class SecurityTests : IClassFixture<DataAccessDomain>
    {
        private readonly DataAccessDomain _fixture;

        public SecurityTests(DataAccessDomain fixture)
        {
            _fixture = fixture;
        }

        private static void ReadRoles()
        {
            DaSql sql = new DaSql();
            // The whole table is emptied, so only the three rows seeded next decide the roles.
            sql.Execute("DELETE FROM j_users_actors");
            sql.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES " +
                        "('UA1', 'U1', 'Pupil', 1), ('UA2', 'U1', 'Tutor', 1), ('UA3', 'U2', 'Pupil', 1)");
            SelvivikRoleProvider provider = new SelvivikRoleProvider();
            // U3 has no rows, so its part after the last '|' is empty. With the seeded rows the
            // result is "Tutor,Pupil|Pupil|".
            DataAccessDomain.Result(string.Join(",", provider.GetRolesForUser("U1")) + "|" +
                                    string.Join(",", provider.GetRolesForUser("U2")) + "|" +
                                    string.Join(",", provider.GetRolesForUser("U3")));
        }

        [Fact]
        public void RolesAreTheActorTypesOfTheUserAccount()
        {
            Assert.Equal("Tutor,Pupil|Pupil|", _fixture.Run<string>(ReadRoles));
        }

        private static void ReadTheUserOfAWebRequestThenOfACallWithoutOne()
        {
            SelvivikRoleProvider provider = new SelvivikRoleProvider();
            // Without a web request there is no HttpContext, so the test builds one with a
            // GenericPrincipal for U1 and an empty role list.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/TellMeMore/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("U1"), new string[0]);
            string web = provider.UserId + "," + provider.UserAuthenticated;
            // Clearing the context is the case under test. The expected ",False" means the
            // provider keeps no user from the earlier request.
            HttpContext.Current = null;
            DataAccessDomain.Result(web + "|" + provider.UserId + "," + provider.UserAuthenticated);
        }

        [Fact]
        public void ACallWithoutAWebRequestHasNotTheUserOfAnEarlierRequest()
        {
            Assert.Equal("U1,True|,False", _fixture.Run<string>(ReadTheUserOfAWebRequestThenOfACallWithoutOne));
        }

        private static void AskWhetherAnotherUserIsInARole()
        {
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM j_users_actors");
            sql.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES " +
                        "('UA1', 'U1', 'Pupil', 1), ('UA2', 'U1', 'Tutor', 1), ('UA3', 'U2', 'Pupil', 1)");
            SelvivikRoleProvider provider = new SelvivikRoleProvider();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/TellMeMore/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("U1"), new string[0]);
            // This gives the first request an in-process session. The three answers in it are
            // expected as "True,False,True".
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 1, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                string session = provider.IsUserInRole("U1", "Tutor") + "," + provider.IsUserInRole("U2", "Tutor") + "," + provider.IsUserInRole("U2", "Pupil");
                // The same user in a request without a session (a service call): his roles are those of his account
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/TellMeMore/", ""), new HttpResponse(TextWriter.Null));
                HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("U1"), new string[0]);
                // CurrentRole is set to Pupil, yet IsUserCanAccess for Tutor is expected True.
                // Access follows U1's account roles, not the role chosen here.
                provider.CurrentRole = "Pupil";
                DataAccessDomain.Result(session + "|" + provider.IsUserInRole("U1", "Pupil") + "," + provider.RoleExists("Tutor") + "," + provider.IsUserCanAccess(new[] { "Tutor" }));
            }
            finally
            {
                // This resets the static context even when an assertion or call throws, so the
                // next test starts without it.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void EachUserIsInTheRolesOfHisOwnAccountWithOrWithoutASession()
        {
            Assert.Equal("True,False,True|True,True,True", _fixture.Run<string>(AskWhetherAnotherUserIsInARole));
        }

        private static SelvivikMembershipProvider Initialize(string passwordFormat)
        {
            SelvivikMembershipProvider provider = new SelvivikMembershipProvider();
            NameValueCollection config = new NameValueCollection { { "applicationName", "/tmm" } };
            // A null format leaves the key out, so the provider's default applies. The first
            // InlineData shows that default as Hashed.
            if (passwordFormat != null)
            {
                config.Add("passwordFormat", passwordFormat);
            }
            // The provider is initialized with a null name and only the settings added above.
            provider.Initialize(null, config);
            return provider;
        }

        [Theory]
        [InlineData(null, MembershipPasswordFormat.Hashed)]
        [InlineData("Clear", MembershipPasswordFormat.Clear)]
        [InlineData("Encrypted", MembershipPasswordFormat.Encrypted)]
        public void PasswordFormatIsReadFromTheConfigurationHashedByDefault(string passwordFormat, MembershipPasswordFormat expected)
        {
            Assert.Equal(expected, Initialize(passwordFormat).PasswordFormat);
        }

        [Fact]
        public void AnUnknownPasswordFormatStopsTheProvider()
        {
            // "hashed" differs from the accepted "Hashed" only in case, yet it throws. The format
            // name is therefore matched with case.
            Assert.Throws<ProviderException>(() => Initialize("hashed"));
        }
    }
}
