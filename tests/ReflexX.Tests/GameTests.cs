/*
 * Plays rounds on the gameSpace page in real time by pumping the stub's DispatcherTimer between
 * taps. StartRound goes through the options page, sets App.gameLength directly (1 s for the light
 * theme, 2 s for the dark) and then navigates to the game. The rounds check the 2 s get-ready, a
 * correct tap passing the lit colour on, a Fault, the end screen with its gauges and Play Again,
 * and blue below in the light theme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Xunit;

namespace ReflexX.Tests
{
    public class GameTests
    {
        static App StartRound(bool light)
        {
            App app = Phone.Start(light);
            app.Tap("bNewGame");
            App.gameLength = light ? 1 : 2;
            app.RootFrame.Navigate(new Uri("/gameSpace.xaml", UriKind.Relative));
            return app;
        }

        static void Run(double seconds)
        {
            DispatcherTimer.Run(TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void RoundPassesColourCountsAFaultAndNamesTheWinner()
        {
            App app = StartRound(false);
            ResourceDictionary styles = app.Page().Resources;
            // Taps in the 2 s to get ready count for nothing
            app.Tap("bTopLeft");
            app.Tap("bTopRight");
            Assert.Same(styles["coloredRed"], app.Find<Button>("bTopLeft").Style);
            Assert.Null(app.Find<Button>("bTopRight").Content);
            // 2.2 s passes the 2 s get-ready, leaving time to spare for the pump.
            Run(2.2);
            app.Tap("bTopLeft");
            // A correct tap dims red's lit button and lights the bottom-left one white.
            Assert.Same(styles["unColoredRed"], app.Find<Button>("bTopLeft").Style);
            Assert.Same(styles["coloredWhite"], app.Find<Button>("bBottomLeft").Style);
            // Tapping an unlit button counts as a Fault.
            app.Tap("bTopRight");
            Assert.Equal("Fault", app.Find<Button>("bTopRight").Content);

            // 2.2 + 2.5 = 4.7 s, which is past the 2 s get-ready plus the 2 s round.
            Run(2.5);
            Assert.Equal("Red player won the game!", app.Find<TextBlock>("tMain").Text);
            Assert.EndsWith("Winner!", app.Find<TextBlock>("tTop").Text);
            Assert.EndsWith("Loser", app.Find<TextBlock>("tBottom").Text);
            Assert.True(app.Find<Rectangle>("tRectMain").Width < 1);
            var gauge = (LinearGradientBrush)app.Find<Rectangle>("tRectLeft").Fill;
            // Stop 1 is white, the bottom colour in the dark theme, and stop 0 has moved off 0.
            Assert.Equal(Colors.White, gauge.GradientStops[1].Color);
            Assert.NotEqual(0, gauge.GradientStops[0].Offset);
            Assert.False(app.Find<Button>("bPlayAgain").IsEnabled);

            // bPlayAgain is disabled at the end and can be tapped 2.5 s later; a tap hides it and
            // lights bTopLeft red again.
            Run(2.5);
            app.Tap("bPlayAgain");
            Assert.Equal(Visibility.Collapsed, app.Find<Button>("bPlayAgain").Visibility);
            Assert.Same(styles["coloredRed"], app.Find<Button>("bTopLeft").Style);
        }

        [Fact]
        public void LightThemePlaysBlueBelow()
        {
            App app = StartRound(true);
            ResourceDictionary styles = app.Page().Resources;
            var gauge = (LinearGradientBrush)app.Find<Rectangle>("tRectLeft").Fill;
            Assert.Same(gauge, app.Find<Rectangle>("tRectRight").Fill);
            Assert.Equal(Colors.Blue, gauge.GradientStops[1].Color);
            Assert.Same(styles["coloredBlue"], app.Find<Button>("bBottomRight").Style);

            Run(2.2);
            app.Tap("bBottomRight");
            Assert.Same(styles["unColoredBlue"], app.Find<Button>("bBottomRight").Style);
            Assert.Same(styles["coloredRed"], app.Find<Button>("bTopRight").Style);
            // 2.2 + 3.5 = 5.7 s covers the 2 s get-ready and the 1 s round.
            Run(3.5);
            Assert.Equal("Blue player won the game!", app.Find<TextBlock>("tMain").Text);
            app.Tap("bGameOptions");
            Assert.IsType<gameOptions>(app.Page());
        }
    }
}
