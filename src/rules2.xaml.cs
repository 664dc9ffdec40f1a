/*
 * Code-behind for the second rules page: one handler returns to the first rules page through the
 * back stack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace ReflexX
{
    public partial class rules2 : PhoneApplicationPage
    {
        private void toRules1(object sender, RoutedEventArgs e) { NavigationService.GoBack(); }
        /// <summary>
        /// Navigates on to the game options page.
        /// </summary>
        private void toMainMenu(object sender, RoutedEventArgs e) { NavigationService.Navigate(new Uri("/gameOptions.xaml", UriKind.Relative)); }
        
        public rules2()
        {
            InitializeComponent();
        }

    }
}
