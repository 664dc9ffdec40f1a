/*
 * Runs a two-player reflex round on one screen. The top (red) player owns the two upper buttons
 * and the bottom (white or blue) player owns the two lower ones, and each column has exactly one
 * lit button at any time. newRoundLook resets the board, and after a two-second delay newRoundPlay
 * starts a 61 ms timer whose ticks charge each player for every lit box on their side. Touch
 * frames send taps to changeColors, which either passes a lit box to the opposite player through
 * changeOther or charges a fault through penalty. When the countdown passes zero, gameOver stops
 * input and the timer, and the player with the lower accumulated time wins.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace ReflexX
{
    public partial class gameSpace : PhoneApplicationPage
    {
        /// <summary>
        /// Indexed 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right. changeOther and penalty
        /// rely on indices below 2 being the top player and on index ± 2 being the other button in
        /// the same column.
        /// </summary>
        Button[] buttons = new Button[4];

        /// <summary>
        /// Accumulated time in milliseconds for each player. Lower is better, and gameOver uses it
        /// to decide the winner.
        /// </summary>
        private double pTopTime, pBottomTime;
        /// <summary>
        /// Fault counts per player, used only to widen the denominator of the gradient split in
        /// OnMainTimerTick.
        /// </summary>
        private double numFaultsTop, numFaultsBottom;

        /// <summary>
        /// Number of lit boxes on each side. Every column holds one lit box, so the two always sum
        /// to 2 and each ranges from 0 to 2.
        /// </summary>
        private int pTopBoxes, pBottomBoxes;

        /// <summary>
        /// Absolute end time of the round, not a duration.
        /// </summary>
        DateTime timeRemaining;
        /// <summary>
        /// Clock ticks: startTime marks the round start and lastCall the previous timer tick, so
        /// each tick charges only the time since the last one.
        /// </summary>
        long lastCall, startTime;
        DispatcherTimer tmr;
        /// <summary>
        /// Full width of the countdown bar, captured after it is reset to 375.
        /// </summary>
        double recMaxWidth;
        int gameTime;
        // Constructor
        public gameSpace()
        {
            InitializeComponent();

            

            buttons[0] = bTopLeft;
            buttons[1] = bTopRight;
            buttons[2] = bBottomLeft;
            buttons[3] = bBottomRight;

            newRoundLook();
        }

        /// <summary>
        /// Multi-touch handler, so both players can tap at once. Each new contact is hit-tested
        /// against the page and forwarded to changeColors when it lands on one of the four game
        /// buttons.
        /// </summary>
        private void OnTouchFrameReported(object sender, TouchFrameEventArgs args)
        {
            // behavior for all TouchPoint objects currently in contact with display 
            TouchPointCollection touchPoints = args.GetTouchPoints(LayoutRoot);
            foreach (TouchPoint touchPoint in touchPoints)
            {

                Point pos = touchPoint.Position;

                // Only contacts that are neither moving nor lifting, that is fresh presses, count;
                // otherwise a held finger would register again on every frame.
                if ((touchPoint.Action != TouchAction.Move)
                  &&
                  (touchPoint.Action != TouchAction.Up))
                {

                    Rect touchRegion =
                        new Rect(
                                 pos.X,
                                 pos.Y,
                                 touchPoint.Size.Width,
                                 touchPoint.Size.Height
                                );

                    // The hit test can return several nested elements. Only an exact match with a
                    // button object triggers a change, so child visuals inside a button are
                    // ignored.
                    foreach (UIElement elem in VisualTreeHelper.FindElementsInHostCoordinates(touchRegion, LayoutRoot))
                    {
                   
                        if (elem == bTopLeft)
                        {
                            changeColors(bTopLeft);
                        }
                        else if (elem == bTopRight)
                        {
                            changeColors(bTopRight);
                        }
                        else if (elem == bBottomLeft)
                        {
                            changeColors(bBottomLeft);
                        }
                        else if (elem == bBottomRight)
                        {
                            changeColors(bBottomRight);
                        }


                    }
                }

            }
        }

        /// <summary>
        /// Resets the board for a new round. playAgain also calls it, so it must restore all state,
        /// including the touch subscription that gameOver removed.
        /// </summary>
        private void newRoundLook()
        {

            

            Visibility darkTheme = (Visibility)(Application.Current.Resources["PhoneDarkThemeVisibility"]);

            // Top-left starts lit and top-right unlit, and the bottom row mirrors this with
            // bottom-right lit, giving each column exactly one lit box and each player one.
            bTopLeft.Style = this.Resources["coloredRed"] as Style;
            bTopRight.Style = this.Resources["unColoredRed"] as Style;

            if (darkTheme == Visibility.Visible)
            {
                App.isDark = true;
                buttons[2].Style = this.Resources["unColoredWhite"] as Style;
                buttons[3].Style = this.Resources["coloredWhite"] as Style;
            }
            else
            {
                App.isDark = false;
                buttons[2].Style = this.Resources["unColoredBlue"] as Style;
                buttons[3].Style = this.Resources["coloredBlue"] as Style;

                // In the light theme both side bars get a new red-to-blue diagonal gradient, whose
                // two stops OnMainTimerTick later moves to show who is ahead.
                LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
                myLinearGradientBrush.StartPoint = new Point(0, 0);
                myLinearGradientBrush.EndPoint = new Point(1, 1);
                myLinearGradientBrush.GradientStops.Add(new GradientStop() { Color = Colors.Red, Offset = 0 });
                myLinearGradientBrush.GradientStops.Add(new GradientStop() { Color = Colors.Blue, Offset = 0.5 });

                tRectLeft.Fill = myLinearGradientBrush;
                tRectRight.Fill = myLinearGradientBrush;
            }
            
            // Paired with the removals in gameOver and OnNavigatedFrom. Removal works with a new
            // delegate instance because delegates compare by target and method.
            Touch.FrameReported += new TouchFrameEventHandler(OnTouchFrameReported);

            bPlayAgain.Visibility = Visibility.Collapsed;
            bMainMenu.Visibility = Visibility.Collapsed;
            bGameOptions.Visibility = Visibility.Collapsed;
            tTop2.Visibility = Visibility.Collapsed;
            tBottom2.Visibility = Visibility.Collapsed;
            border1.Width = 1;
            
            foreach (Button cur in buttons)
            {
                cur.Visibility = Visibility.Visible;
            }

            // Buttons stay disabled during the two-second lead-in. changeColors ignores taps on
            // disabled buttons, so early presses are neither scored nor faulted.
            bTopLeft.IsEnabled = false;
            bBottomRight.IsEnabled = false;
            bTopRight.IsEnabled = false;
            bBottomLeft.IsEnabled = false;

            pTopTime = 0;
            pBottomTime = 0;

            // One lit box per side, to match the styles set above. These counts must stay in step
            // with the styles, or time is charged to the wrong player.
            pTopBoxes = 1; 
            pBottomBoxes = 1;

            numFaultsBottom = 0;
            numFaultsTop = 0;

            // The width is restored before being stored as the maximum because the previous
            // round's ticks shrank it.
            tRectMain.Width = 375;
            recMaxWidth = tRectMain.Width;


            // One-shot delay: on its first tick the timer stops itself, enables the buttons and
            // starts play.
            DispatcherTimer tmr2 = new DispatcherTimer();
            tmr2.Interval = TimeSpan.FromSeconds(2);
            tmr2.Tick += new EventHandler((object o, EventArgs a) =>
            {
                bTopLeft.IsEnabled = true;
                bBottomRight.IsEnabled = true;
                bTopRight.IsEnabled = true;
                bBottomLeft.IsEnabled = true;
                tmr2.Stop();
                newRoundPlay();
                
            });
            tmr2.Start();
        }

        private void newRoundPlay()
        {

            // App.gameLength is used as a number of seconds, both for the deadline and as the
            // divisor for the bar fraction.
            gameTime = App.gameLength;

            timeRemaining = DateTime.Now.AddSeconds(gameTime);



            startTime = DateTime.Now.Ticks;
            lastCall = startTime;

            tmr = new DispatcherTimer();
            // Each tick measures elapsed time from the clock rather than assuming the interval, so
            // late ticks still charge the exact time.
            tmr.Interval = TimeSpan.FromMilliseconds(61);
            tmr.Tick += OnMainTimerTick;
            tmr.Start();
        }

        /// <summary>
        /// Each tick updates the countdown text and bar, charges both players for the time since
        /// the previous tick, moves the gradient, and ends the game once the remaining time is
        /// negative.
        /// </summary>
        private void OnMainTimerTick(object sender, EventArgs args)
        {
            
            DateTime timeNow = DateTime.Now;
            TimeSpan ts2 = new TimeSpan(timeRemaining.Ticks - timeNow.Ticks);
            double remSec = ts2.TotalMilliseconds / 1000;

            tMain.Text = "Time Remaining: " + String.Format("{0:F2}", remSec);
            // Bar width is proportional to the time left. For example, 15 s left of a 30 s game
            // gives 0.5 × 375 = 187.5.
            double gameDesiredPercent = remSec / gameTime;

            double recNewWidth = gameDesiredPercent * recMaxWidth;
            // Past the deadline the fraction goes negative, so a tiny positive width is used
            // instead.
            if (recNewWidth > 0)
            {
                tRectMain.Width = recNewWidth;
            }
            else
            {
                tRectMain.Width = .1;
            }
            

            // Each player is charged the elapsed interval times their lit-box count. For example,
            // 61 ms with the top holding 2 boxes and the bottom 0 adds 122 ms to the top and
            // nothing to the bottom.
            TimeSpan ts = new TimeSpan(timeNow.Ticks - lastCall);
            double curWaitMillis = ts.TotalMilliseconds;
            //set Top
            double pTopTimeCur = curWaitMillis * pTopBoxes;
            //set Bottom
            double pBottomTimeCur = curWaitMillis * pBottomBoxes;

            pTopTime += pTopTimeCur;
            pBottomTime += pBottomTimeCur;

            double topSec = pTopTime / 1000;
            double bottomSec = pBottomTime / 1000;

            tTop.Text = "Time: " + String.Format("{0:F2}", topSec);
            tTop2.Text = tTop.Text;
            tBottom.Text = "Time: " + String.Format("{0:F2}", bottomSec);
            tBottom2.Text = tBottom.Text;

            // Position of the red-to-other boundary, which moves further along as the top player
            // leads. For example, top 4 s, bottom 6 s and no faults gives 0.5 + 2/10 = 0.7, and
            // each fault adds 1.5 to the denominator, pulling the split toward 0.5.
            double winPercent = .5 + ((bottomSec - topSec) / (topSec + bottomSec + 1.5 * (numFaultsTop + numFaultsBottom)));


            GradientStop gradTemp =
                (tRectLeft.Fill as LinearGradientBrush).GradientStops[0];
            GradientStop gradTemp2 =
                (tRectLeft.Fill as LinearGradientBrush).GradientStops[1];
            // The second stop sits 0.07 further along, so the colours meet in a short blend
            // instead of a hard edge.
            gradTemp.Offset = winPercent;
            gradTemp2.Offset = winPercent + .07;

            gradTemp =
                (tRectRight.Fill as LinearGradientBrush).GradientStops[0];
            gradTemp2 =
                (tRectRight.Fill as LinearGradientBrush).GradientStops[1];
            gradTemp.Offset = winPercent;
            gradTemp2.Offset = winPercent + .07;
            
            // Must be updated after charging, so the next tick charges only its own interval.
            lastCall = timeNow.Ticks;

            // The final tick's charges are applied before gameOver compares the totals.
            if (remSec < 0)
            {
                gameOver();
            }
            
            
        }

        /// <summary>
        /// A tap on a lit button passes its light to the other player's box in the same column,
        /// while a tap on an unlit button is a fault.
        /// </summary>
        private void changeColors(Object sender)
        {
            Button thisBut = sender as Button;
            // Taps before the lead-in timer enables the buttons end here with no effect.
            if (!thisBut.IsEnabled)
            {
                return;
            }

            Style coloredRed = this.Resources["coloredRed"] as Style;
            Style coloredWhite = this.Resources["coloredWhite"] as Style;
            Style unColoredRed = this.Resources["unColoredRed"] as Style;
            Style unColoredWhite = this.Resources["unColoredWhite"] as Style;
            Style coloredBlue = this.Resources["coloredBlue"] as Style;
            Style unColoredBlue = this.Resources["unColoredBlue"] as Style;

            Style curStyle = thisBut.Style;

            String thisName = thisBut.Name;

            // Styles are compared by reference to the page resources, so the lit state is known
            // only from which resource object is currently assigned.
            if (curStyle == coloredRed)
            {
                thisBut.Style = unColoredRed;
                changeOther(thisName, true);
                
            }
            else if (curStyle == coloredWhite)
            {
                thisBut.Style = unColoredWhite;
                changeOther(thisName, true);
            }
            else if (curStyle == coloredBlue)
            {
                thisBut.Style = unColoredBlue;
                changeOther(thisName, true);
            }
            else
            {
                penalty(thisName);
            }
            
        }


        /// <summary>
        /// Lights the button in the other row of the same column and moves one lit-box count from
        /// the tapper's side to the opponent's; makeColored is not read. Clearing every button's
        /// content also removes any Fault label.
        /// </summary>
        private void changeOther(String thisName, Boolean makeColored)
        {
            int actualIndex = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].Name.Equals(thisName))
                {
                    actualIndex = i;
                }
                buttons[i].Content = " ";
            }

            // A top tap (index 0 or 1) lights index + 2, so top-left 0 lights bottom-left 2. The
            // lit colour follows the theme, matching newRoundLook.
            if (actualIndex < 2)
            {
                actualIndex += 2;
                pTopBoxes--;
                pBottomBoxes++;
                if(App.isDark){
                    buttons[actualIndex].Style = this.Resources["coloredWhite"] as Style;
                }
                else
                {
                    buttons[actualIndex].Style = this.Resources["coloredBlue"] as Style;
                }
            }
            else
            {
                // A bottom tap lights the top button above it in red.
                actualIndex -= 2;
                pTopBoxes++;
                pBottomBoxes--;
                buttons[actualIndex].Style = this.Resources["coloredRed"] as Style;
            }

            


            
        }

        /// <summary>
        /// Charges the tapping player 1500 ms plus one fault count, and shows the Fault label only
        /// on the tapped button after clearing the others.
        /// </summary>
        private void penalty(String curName)
        {
            int thisIndex = 0;
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].Name.Equals(curName))
                {
                    thisIndex = i;
                }
                buttons[i].Content = " ";
            }
            buttons[thisIndex].Content = "Fault";
            if (thisIndex < 2)
            {
                pTopTime += 1500;
                numFaultsTop += 1;
            }
            else
            {
                pBottomTime += 1500;
                numFaultsBottom += 1;
            }
        }

        /// <summary>
        /// Ends the round. Touch input and the main timer stop, the totals decide the winner, the
        /// game buttons are hidden, and the menu buttons appear but stay disabled for two seconds
        /// through the same one-shot timer pattern used at round start.
        /// </summary>
        public void gameOver()
        {

            
            Touch.FrameReported -= new TouchFrameEventHandler(OnTouchFrameReported);
            tmr.Stop();

            border1.Width = 0;

            String winner;
            // Equal times fall to the else branch, so the bottom player wins a tie.
            if (pTopTime < pBottomTime)
            {
                winner = "Red";
                tTop.Text += " Winner!";
                tBottom.Text += " Loser";
            }
            else
            {
                if (App.isDark)
                {
                    winner = "White";
                }
                else
                {
                    winner = "Blue";
                }
                tTop.Text += " Loser";
                tBottom.Text += " Winner!";
            }

            tMain.Text = winner + " player won the game!";

            tTop2.Visibility = Visibility.Visible;
            tBottom2.Visibility = Visibility.Visible;

            foreach (Button cur in buttons)
            {
                cur.Visibility = Visibility.Collapsed;
            }

            bPlayAgain.Visibility = Visibility.Visible;
            bMainMenu.Visibility = Visibility.Visible;
            bGameOptions.Visibility = Visibility.Visible;
            
            bPlayAgain.IsEnabled = false;
            bMainMenu.IsEnabled = false;
            bGameOptions.IsEnabled = false;


            DispatcherTimer tmr3 = new DispatcherTimer();
            tmr3.Interval = TimeSpan.FromSeconds(2);
            tmr3.Tick += new EventHandler((object o, EventArgs a) =>
            {
                bPlayAgain.IsEnabled = true;
                bMainMenu.IsEnabled = true;
                bGameOptions.IsEnabled = true;
                tmr3.Stop();

            });
            tmr3.Start();
        }
        /// <summary>
        /// Returns to the previous page in the back stack instead of opening a new page.
        /// </summary>
        private void goToOptions(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void mainMenu(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/MainPage.xaml",UriKind.Relative));
        }

        /// <summary>
        /// Reuses the same page instance. newRoundLook re-subscribes touch input and resets every
        /// score field.
        /// </summary>
        private void playAgain(object sender, RoutedEventArgs e)
        {
            newRoundLook();
        }

        /// <summary>
        /// tmr is null until the first round leaves its lead-in, hence the check. Detaching touch
        /// input here stops taps on other pages from reaching this one.
        /// </summary>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs args)
        {
            if (tmr != null)
            {
                tmr.Stop();
            }

            Touch.FrameReported -= new TouchFrameEventHandler(OnTouchFrameReported);
        }
    }
}
