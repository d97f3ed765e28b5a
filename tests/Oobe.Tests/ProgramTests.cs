using System;
using System.Globalization;
using System.IO;
using Oobe.Common.Resources;
using Oobe.Common.Utils;
using Oobe.Common.Views;
using Oobe.Controls;
using Oobe.Managers;
using Oobe.Views;
using Oobe.Welcome;
using ScalableUI;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.System;
using WifiTranslations = Oobe.Common.Resources.Wifi.Translations;

namespace Oobe.Tests
{
    public class ProgramTests : IDisposable
    {
        private class TestProgram : Program
        {
            public void Create() => OnCreate();
        }

        private readonly Layer layer = Window.Instance.GetDefaultLayer();
        /// <summary>
        /// Layer child count before the test. Dispose removes children from the top until the layer
        /// is back to this count.
        /// </summary>
        private readonly int children;

        public ProgramTests()
        {
            children = layer.Children.Count;
        }

        public void Dispose()
        {
            while (layer.Children.Count > children)
            {
                layer.Remove(layer.Children[^1]);
            }

            File.Delete(ProcessManager.DoneFile);
            Window.Instance.Type = WindowType.Normal;
            Window.Instance.SetNotificationLevel(NotificationLevel.None);
        }

        private ViewStack Start()
        {
            new TestProgram().Create();
            return (ViewStack)layer.Children[^1];
        }

        private static BasePage Top(ViewStack stack) => (BasePage)((Page)stack.Current).Content;

        private static View Step(ViewStack stack) => Assert.Single(Top(stack).Content.Children);

        private static Button PageButton(ViewStack stack, int index) => (Button)Top(stack).Buttons.Children[index];

        [Fact]
        public void StartExitsWhenDoneElseShowsTermsOnNotificationWindow()
        {
            File.WriteAllText(ProcessManager.DoneFile, string.Empty);
            // With the done file present, Run requests exit and leaves the layer as it was.
            new Program().Run(new string[0]);
            Assert.True(StandInHost.ExitRequested);
            Assert.Equal(children, layer.Children.Count);

            File.Delete(ProcessManager.DoneFile);
            var stack = Start();
            Assert.False(StandInHost.ExitRequested);
            Assert.Equal(WindowType.Notification, Window.Instance.Type);
            Assert.Equal(NotificationLevel.High, Window.Instance.GetNotificationLevel());
            Assert.Equal(Window.Instance.WindowSize.Width, stack.Size2D.Width);
            Assert.IsType<TermsView>(Step(stack));
            Assert.Equal(Translations.TERMS_AND_CONDITIONS, Top(stack).Title.Text);
        }

        [Fact]
        public void LanguageFollowsSystemSettings()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                Start();
                // Each set raises LocaleLanguageChanged. The program turns "ko_KR" into the
                // culture "ko-KR" and applies it to the current culture and to both translation
                // classes.
                SystemSettings.LocaleLanguage = "ko_KR";
                Assert.Equal("ko-KR", CultureInfo.CurrentCulture.Name);
                Assert.Equal("ko-KR", Translations.Culture.Name);
                Assert.Equal("ko-KR", WifiTranslations.Culture.Name);
                SystemSettings.LocaleLanguage = "pl_PL";
                Assert.Equal("pl-PL", CultureInfo.CurrentCulture.Name);
                Assert.Equal("pl-PL", WifiTranslations.Culture.Name);
                // A value that is not a culture name is ignored, and pl-PL stays.
                SystemSettings.LocaleLanguage = "not a locale!";
                Assert.Equal("pl-PL", CultureInfo.CurrentCulture.Name);

                // Keys of both translation resources show through the program's resource manager.
                var label = new TextLabel { TranslatableText = "WIFI_SCANNING" };
                Assert.Equal(WifiTranslations.WIFI_SCANNING, label.Text);
                label.TranslatableText = "WELCOME_TEXT";
                Assert.Equal(Translations.WELCOME_TEXT, label.Text);
            }
            finally
            {
                SystemSettings.LocaleLanguage = "en_US";
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FlowGoesFromTermsThroughWifiToWelcomeAndFinishes()
        {
            var stack = Start();
            var terms = (TermsView)Step(stack);
            // On the first step, back changes nothing, and next does nothing before the terms are
            // agreed: the same TermsView stays and next stays disabled.
            StandInHost.Click(PageButton(stack, 0));
            StandInHost.Click(PageButton(stack, 2));
            Assert.Same(terms, Step(stack));
            Assert.False(PageButton(stack, 2).IsEnabled);

            StandInHost.Scroll(terms.Scroller, terms.TermsLabel.SizeHeight);
            StandInHost.Click(terms.AgreeCheckBox);
            Assert.True(PageButton(stack, 2).IsEnabled);
            // Tapping the label withdraws agreement and next turns off. The second tap agrees
            // again.
            StandInHost.Tap(terms.AgreeLabel);
            Assert.False(PageButton(stack, 2).IsEnabled);
            StandInHost.Tap(terms.AgreeLabel);

            StandInHost.Click(PageButton(stack, 2));
            StandInHost.Frame();
            Assert.IsType<WifiView>(Step(stack));
            Assert.Equal(Translations.CHOOSE_WIFI_NETWORK, Top(stack).Title.Text);
            StandInHost.Click(PageButton(stack, 0));
            StandInHost.Frame();
            Assert.Same(terms, Step(stack));

            // The first next goes from terms to Wi-Fi, and the second goes from Wi-Fi to welcome.
            StandInHost.Click(PageButton(stack, 2));
            StandInHost.Click(PageButton(stack, 2));
            StandInHost.Frame();
            Assert.IsType<WelcomeView>(Step(stack));
            Assert.Equal(Translations.WELCOME_TITLE, Top(stack).Title.Text);
            Assert.False(ProcessManager.IsDone());
            // Button 1 on the welcome page writes the done file and requests exit.
            StandInHost.Click(PageButton(stack, 1));
            Assert.True(ProcessManager.IsDone());
            Assert.True(StandInHost.ExitRequested);
        }

        [Fact]
        public void ViewStackPushesAndPops()
        {
            var stack = new ViewStack { Size2D = new Size2D(800, 600), PagesLeftPadding = 100 };
            layer.Add(stack);
            View first = new View(), second = new View();
            stack.Push(first);
            stack.Push(second);
            Assert.Same(second, stack.Current);
            Assert.Same(first, stack.Previous);
            // A pushed page starts at the stack's width, 800, past its right edge. After a frame
            // it is at 0, and the page under it is at -100, the left padding.
            Assert.Equal(800, second.PositionX);
            StandInHost.Frame();
            Assert.Equal(0, second.PositionX);
            Assert.Equal(-100, first.PositionX);
            Assert.Equal(800, second.Size2D.Width);
            Assert.Equal(600, second.Size2D.Height);

            stack.Pop();
            Assert.Same(first, stack.Current);
            Assert.Null(stack.Previous);
            // The popped view still tests true right after Pop and false after the next frame, by
            // which time first is back at 0.
            Assert.True(second);
            StandInHost.Frame();
            Assert.False(second);
            Assert.Equal(0, first.PositionX);
        }

        [Fact]
        public void OrientationalViewSlidesAndFadesPages()
        {
            var view = new OrientationalView { Size2D = new Size2D(800, 600) };
            View first = new View(), second = new View(), third = new View();
            view.Add(first);
            view.Add(second);
            StandInHost.Frame();
            // With second on top, first is faded to opacity 0 and second is at 0.
            Assert.Equal(0, first.Opacity);
            Assert.Equal(0, second.PositionX);

            view.Remove(second);
            StandInHost.Frame();
            Assert.Same(first, view.Current);
            Assert.Equal(1, first.Opacity);
            Assert.False(second);

            // A page below the top leaves the stack and the view.
            view.Add(third);
            view.Remove(first);
            // Removing first takes effect at once, with no frame: third becomes current with
            // nothing under it.
            Assert.Same(third, view.Current);
            Assert.Null(view.Previous);
            Assert.DoesNotContain(first, view.Children);

            view.RemoveLastAdded();
            StandInHost.Frame();
            Assert.Null(view.Current);
            Assert.False(third);
        }

        [Fact]
        public void PageHoldsOneContentOnItsBackground()
        {
            var page = new Page();
            View first = new View(), second = new View();
            page.Content = first;
            page.Content = second;
            page.Content = null;
            // Setting null is ignored and second replaced first, so second is the only child. It
            // fills its parent's width, and the background image exists on disk.
            Assert.Same(second, page.Content);
            Assert.Same(second, Assert.Single(page.Children));
            Assert.Equal(ResizePolicyType.FillToParent, second.WidthResizePolicy);
            Assert.True(File.Exists(page.BackgroundImage));
        }

        [Fact]
        public void ScaledSizeScalesA1280x720DesignToTheWindow()
        {
            var size = Config.ScaledSize(new Size2D(100, 50));
            // At a 1920x1080 window, 1.5 times 1280x720 each way, 100x50 becomes 150x75.
            Assert.Equal(150, size.Width);
            Assert.Equal(75, size.Height);
        }
    }
}
