// Stands in for the Windows Phone 7 runtime's Microsoft.Phone assembly and its navigation: the page, the frame with
// its back stack, the application's lifetime events (the phone raises them; here the host does) and the mail
// composer, which prints the mail it would open.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public PhoneApplicationFrame NavigationService { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }

        internal void NavigatedTo(NavigationEventArgs e) { OnNavigatedTo(e); }
        internal void NavigatedFrom(NavigationEventArgs e) { OnNavigatedFrom(e); }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        // Creates the page whose XAML stands at the URI, and shows it
        public bool Navigate(Uri source)
        {
            Assembly app = Application.Current.GetType().Assembly;
            var xaml = Xaml.Read(app, source);
            if (xaml == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)xaml.Attribute(Xaml.X + "Class")));
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            // Here the page shows and Navigated is raised before Navigate returns. On the phone,
            // navigation completes later, asynchronously.
            Show(page);
            return true;
        }

        // Returns to the page kept on the back stack
        public void GoBack()
        {
            Show(backStack.Pop());
        }

        void Show(PhoneApplicationPage page)
        {
            var e = new NavigationEventArgs();
            if (Content != null)
                ((PhoneApplicationPage)Content).NavigatedFrom(e);
            Content = page;
            page.NavigationService = this;
            page.NavigatedTo(e);
            if (Navigated != null)
                Navigated(this, e);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }

        public static PhoneApplicationService Current { get; private set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        // The app starts
        public void Launch()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        // The app closes
        public void Close()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }

        // Opens the phone's mail composer, which here prints the mail
        public void Show()
        {
            Console.WriteLine("mail to " + To + ", subject \"" + Subject + "\"");
        }
    }
}
