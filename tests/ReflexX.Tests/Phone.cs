using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Xunit;

// The stand-in's state is static, as on the phone: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReflexX.Tests
{
    // Starts the app as the phone (and the host) does, and taps as a finger does
    static class Phone
    {
        internal static App Start(bool light = false)
        {
            var app = new App();
            if (light)
                app.Resources["PhoneDarkThemeVisibility"] = Visibility.Collapsed;
            PhoneApplicationService.Current.Launch();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            return app;
        }

        internal static PhoneApplicationPage Page(this App app)
        {
            return (PhoneApplicationPage)app.RootFrame.Content;
        }

        internal static T Find<T>(this App app, string name)
        {
            return (T)app.Page().FindName(name);
        }

        internal static void Tap(this App app, string name)
        {
            // Fails naming the control when the tap does not land, such as on a hidden control.
            Assert.True(Touch.Tap(app.Find<UIElement>(name)), name + " does not show");
        }
    }
}
