// The host's part: does what the phone does with ReflexX. It starts the app (in the light theme with "light"),
// then reads commands, one a line, while the app's timers keep running, and prints the screen after each:
//   tap NAME, slide NAME VALUE, wait SECONDS, back (the phone's Back key; on the first page it closes the app)
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using ReflexX;

class Program
{
    static void Main(string[] args)
    {
        var app = new App();
        // Application's constructor stores Visible under this key; overwriting it before the first
        // navigation lets pages loaded later resolve {StaticResource PhoneDarkThemeVisibility} to
        // Collapsed.
        if (args.Contains("light"))
            app.Resources["PhoneDarkThemeVisibility"] = Visibility.Collapsed;
        PhoneApplicationService.Current.Launch();
        app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        Print(app.RootFrame);

        while (true)
        {
            // ReadLine blocks, so it runs on a worker thread while this thread pumps the timers
            // every 10 ms: Run with a zero span raises the ticks already due and returns.
            Task<string> read = Task.Run(() => Console.ReadLine());
            while (!read.Wait(10))
                DispatcherTimer.Run(TimeSpan.Zero);
            // End of input closes the app, as Back on the first page does.
            if (read.Result == null)
                break;
            string[] words = read.Result.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;

            var page = (PhoneApplicationPage)app.RootFrame.Content;
            // An unknown or missing name gives null, which no branch below accepts. Numbers are
            // parsed with the invariant culture, and the slider's setter clamps a slide value to
            // its range.
            object element = words.Length > 1 ? page.FindName(words[1]) : null;
            double number;
            if (words[0] == "back" && !app.RootFrame.CanGoBack)
                break;
            else if (words[0] == "back")
                app.RootFrame.GoBack();
            else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                DispatcherTimer.Run(TimeSpan.FromSeconds(number));
            else if (words[0] == "tap" && element is UIElement)
            {
                // Tap returns false only where the element or a parent is Collapsed; the screen is
                // printed all the same.
                if (!Touch.Tap((UIElement)element))
                    Console.WriteLine(words[1] + " does not show: a finger can't reach it");
            }
            else if (words[0] == "slide" && element is Slider && words.Length == 3 && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                ((Slider)element).Value = number;
            else
            {
                Console.WriteLine("not understood: " + read.Result + " (tap NAME, slide NAME VALUE, wait SECONDS, back; NAME of an element on this page)");
                // An unknown command skips the screen print.
                continue;
            }
            Print(app.RootFrame);
        }
        PhoneApplicationService.Current.Close();
    }

    // The current page's class, then each named element that shows
    static void Print(PhoneApplicationFrame frame)
    {
        var page = (PhoneApplicationPage)frame.Content;
        Console.WriteLine(page.GetType().Name);
        // The stub lists the topmost first; reversed, that is tree order, with each parent before
        // its children and siblings in XAML order. Collapsed elements and their contents are
        // absent.
        foreach (UIElement e in VisualTreeHelper.FindElementsInHostCoordinates(new Rect(0, 0, 480, 800), page).Reverse())
        {
            if (e.Name == null)
                continue;
            string line = "  " + e.Name;
            if (e is TextBlock)
                line += " \"" + ((TextBlock)e).Text + "\"";
            if (e is ContentControl)
                line += " \"" + ((ContentControl)e).Content + "\"";
            if (e is RadioButton && ((RadioButton)e).IsChecked == true)
                line += " checked";
            if (e is Slider)
                line += " " + ((Slider)e).Value;
            if (e is Control && !((Control)e).IsEnabled)
                line += " disabled";
            // Keys of page resources whose value is this element's Style, showing state the game
            // keeps in styles, such as coloredRed against unColoredRed.
            foreach (var resource in page.Resources.Where(r => r.Value == e.Style))
                line += " " + resource.Key;
            Console.WriteLine(line);
        }
    }
}
