/*
 * Code-behind for the first rules page: one handler returns to the previous page through the back
 * stack, and the other navigates forward to the second rules page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace ReflexX
{
    public partial class rules : PhoneApplicationPage
    {
        public rules()
        {
            InitializeComponent();

        }

        private void backToMain(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void toRules2(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/rules2.xaml", UriKind.Relative));
        }

    }
}
