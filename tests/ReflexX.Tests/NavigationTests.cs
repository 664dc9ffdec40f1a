/*
 * Taps through the menu as a user would, checking that each button opens its page and that going
 * back, by the frame or a bBack button, returns the same menu instance.
 */
using Xunit;

namespace ReflexX.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void MenuOpensEachPageAndBackReturns()
        {
            App app = Phone.Start();
            Assert.IsType<MainPage>(app.Page());
            MainPage menu = (MainPage)app.Page();

            app.Tap("bNewGame");
            Assert.IsType<gameOptions>(app.Page());
            app.RootFrame.GoBack();
            Assert.Same(menu, app.Page());

            app.Tap("bAbout");
            Assert.IsType<About>(app.Page());
            app.Tap("bBack");
            Assert.Same(menu, app.Page());

            app.Tap("bRules");
            Assert.IsType<rules>(app.Page());
            app.Tap("bNext");
            Assert.IsType<rules2>(app.Page());
            app.Tap("bBack");
            Assert.IsType<rules>(app.Page());
            // Tap only finds names on the current page, and bOptions is on the second rules page,
            // so the test steps forward again first.
            app.Tap("bNext");
            app.Tap("bOptions");
            Assert.IsType<gameOptions>(app.Page());
        }
    }
}
