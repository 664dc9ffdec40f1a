/*
 * Code-behind for the about page: one handler opens the phone's email composer with a prefilled
 * support address and subject, and the other returns to the previous page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace ReflexX
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        private void bemail_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var email = new EmailComposeTask();
            email.To = "support@mail.example";
            // The subject is the AppName element's current text followed by " Question".
            email.Subject = AppName.Text + " Question";
            email.Show();
        }

        private void toMain(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }
    }
}
