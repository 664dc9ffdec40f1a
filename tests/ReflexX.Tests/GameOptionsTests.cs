/*
 * Drives the game-options page: a fixed-length radio button or the time slider sets the length
 * shown in tTime. bStart stores that length in App.gameLength and opens the gameSpace page.
 */
using System.Windows.Controls;
using Xunit;

namespace ReflexX.Tests
{
    public class GameOptionsTests
    {
        [Fact]
        public void ChosenLengthStartsTheGame()
        {
            App app = Phone.Start();
            app.Tap("bNewGame");
            app.Tap("r20");
            Assert.Equal("20 Sec", app.Find<TextBlock>("tTime").Text);
            app.Tap("bStart");
            Assert.Equal(20, App.gameLength);
            Assert.IsType<gameSpace>(app.Page());

            app.RootFrame.GoBack();
            // 37 comes out as 35, both shown and stored, so the page does not keep the raw slider
            // value.
            app.Find<Slider>("sTime").Value = 37;
            Assert.Equal("35 Sec", app.Find<TextBlock>("tTime").Text);
            app.Tap("bStart");
            Assert.Equal(35, App.gameLength);
            Assert.IsType<gameSpace>(app.Page());
        }

        [Fact]
        public void CustomLengthIsKeptInRangeAndGivesWayToAFixedOne()
        {
            App app = Phone.Start();
            app.Tap("bNewGame");
            var rC = app.Find<RadioButton>("rC");
            app.Find<Slider>("sTime").Value = 60;
            Assert.True(rC.IsChecked);
            Assert.Equal("60 Sec", app.Find<TextBlock>("tTime").Text);

            app.Tap("r45");
            Assert.False(rC.IsChecked);
            Assert.Equal("45 Sec", app.Find<TextBlock>("tTime").Text);
            // 4 ends as 10 Sec, and moving the slider unchecks the fixed choice r45.
            app.Find<Slider>("sTime").Value = 4;
            Assert.False(app.Find<RadioButton>("r45").IsChecked);
            Assert.Equal("10 Sec", app.Find<TextBlock>("tTime").Text);
            app.Tap("bStart");
            Assert.Equal(10, App.gameLength);
        }
    }
}
