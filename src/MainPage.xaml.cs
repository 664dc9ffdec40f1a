/*
 * Landing page that records whether the phone uses the dark theme, then sends the player to the
 * game options, rules or about pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;


namespace ReflexX
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // The theme resource is read each time the page is built and stored in the shared
            // App.isDark flag, which the game page uses to choose white or blue for the bottom
            // player.
            Visibility darkTheme = (Visibility)(Application.Current.Resources["PhoneDarkThemeVisibility"]);
            if (darkTheme == Visibility.Visible)
            {
                App.isDark = true;
            }
            else
            {
                App.isDark = false;
            }
        }

        private void gotoNewGame(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/gameOptions.xaml", UriKind.Relative));
        }
        private void toRules(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/rules.xaml", UriKind.Relative));
        }
        private void toAbout(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }
    }
}
