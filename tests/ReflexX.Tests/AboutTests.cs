/*
 * Checks that the About page's email line opens the mail composer for the support address and
 * subject. It catches the composer's console print by swapping Console.Out around the tap.
 */
using System;
using System.IO;
using Xunit;

namespace ReflexX.Tests
{
    public class AboutTests
    {
        [Fact]
        public void EmailLineComposesAQuestionToSupport()
        {
            App app = Phone.Start();
            app.Tap("bAbout");
            TextWriter console = Console.Out;
            var mail = new StringWriter();
            Console.SetOut(mail);
            app.Tap("bemail");
            Console.SetOut(console);
            Assert.Equal("mail to support@mail.example, subject \"ReflexX Question\"", mail.ToString().Trim());
        }
    }
}
