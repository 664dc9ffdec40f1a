/*
 * Lets the player pick a game length from four fixed radio buttons or a custom slider, stores the
 * chosen seconds in the static App.gameLength, then opens the game page. The radios array, filled
 * in the constructor, lets the start handler scan every button. The slider handler selects the
 * custom button and shows the snapped value in tTime, while each fixed button writes its length at
 * once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace ReflexX
{
    public partial class gameOptions : PhoneApplicationPage
    {
        RadioButton[] radios = new RadioButton[5];

        public gameOptions()
        {
            InitializeComponent();

            radios[0] = r10;
            radios[1] = r20;
            radios[2] = r30;
            radios[3] = r45;
            radios[4] = rC;
            
       }

        private void gotoNewGame(object sender, RoutedEventArgs e)
        {
            // Stays at 10 if no button is checked.
            int seconds = 10;

            foreach (RadioButton r in radios)
            {
                if (   r.Content.Equals("Custom: ")   
                    && r.IsChecked == true)
                {
                    // Rounds the slider value, drops it to a multiple of 5 and clamps it to 10–60,
                    // so 37.6 becomes 38 and then 35, and 8 becomes 10.
                    double drawTime = sTime.Value;
                    int iTime = Convert.ToInt32(Math.Round(drawTime));
                    iTime -= (iTime % 5);
                    iTime = iTime < 10 ? 10 : iTime;
                    iTime = iTime > 60 ? 60 : iTime;
                    seconds = iTime;
                }
                else if (r.IsChecked == true)
                {
                    // Reads the first two characters of the label as the length, so each fixed
                    // label must start with two digits.
                    seconds = Convert.ToInt32(r.Content.ToString().Substring(0, 2));

                }
            }

            App.gameLength = seconds;
            sTime.Value = seconds;
            NavigationService.Navigate(new Uri("/gameSpace.xaml", UriKind.Relative));
                    
        }

        private void backToMain(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        private void changeValue(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (tTime == null)
                return;

            // Moving the slider selects the custom button.
            rC.IsChecked = true;
            double drawTime = e.NewValue;
            int iTime = Convert.ToInt32(Math.Round(drawTime));
            iTime -= (iTime % 5);
            iTime = iTime < 10 ? 10 : iTime;
            iTime = iTime > 60 ? 60 : iTime;
            tTime.Text = iTime.ToString() + " Sec";


        
        }

        private void disableCustom(object sender, RoutedEventArgs e)
        {
            tTime.Text = "";


        }

        private void updateTime(object sender, RoutedEventArgs e)
        {

            RadioButton r = sender as RadioButton;
            
            App.gameLength = Convert.ToInt32(r.Content.ToString().Substring(0, 2));
            tTime.Text = App.gameLength.ToString() + " Sec";
            
        }


    } 
}
