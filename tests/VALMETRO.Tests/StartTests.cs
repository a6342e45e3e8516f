/*
 * Checks that a fresh run with no saved session opens on the login page and leaves the session
 * logged out.
 */
using VALMETRO.App.Pages;
using Xunit;

namespace VALMETRO.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutSavedSessionTheLoginPageShows()
        {
            using (var run = new AppRun())
            {
                run.Start();

                Assert.IsType<LoginPage>(run.CurrentPage);
                Assert.False(run.App.Session.IsLoggedIn);
            }
        }
    }
}
