using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Oobe.Common.Controls;
using Oobe.Common.Resources;
using Oobe.Common.ViewModels;
using Oobe.Common.Views;
using Oobe.Common.Views.Extensions;
using Oobe.Managers;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Oobe.Tests
{
    public class CommonViewsTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can reinstall the resource manager that was in use before the test.
        /// </summary>
        private readonly ResourceManager savedTranslations = NUIApplication.MultilingualResourceManager;
        private View shown;

        public CommonViewsTests()
        {
            // As Program.SetupLanguage does.
            NUIApplication.MultilingualResourceManager = new MultiResourceManager("Oobe.Common.Resources.Translations", typeof(Translations).Assembly);
        }

        public void Dispose()
        {
            if (shown != null)
            {
                Window.Instance.GetDefaultLayer().Remove(shown);
            }

            // 1920x1080 is the landscape design size, as the halves and three quarters below show,
            // so later tests start unscaled.
            StandInHost.Resize(1920, 1080);
            NUIApplication.MultilingualResourceManager = savedTranslations;
        }

        [Fact]
        public void BasePageShowsTitleAndRunsItsButtonsCommands()
        {
            var runs = new List<string>();
            var model = new BasePageViewModel
            {
                TitleTranslatableText = "TERMS_AND_CONDITIONS",
                CommandBack = new Command(() => runs.Add("back")),
                CommandStart = new Command(() => runs.Add("start")),
                CommandNext = new Command(() => runs.Add("next")),
            };
            var page = Show(new BasePage { BindingContext = model });
            var buttons = page.Buttons.Children.Cast<CustomButton>().ToList();

            Assert.Equal("Terms and conditions", page.Title.Text);
            // IsNextButtonEnabled starts false, so this pass records only back and start. Next is
            // recorded once, by the click made while it is enabled.
            buttons.ForEach(StandInHost.Click);
            model.IsNextButtonEnabled = true;
            StandInHost.Click(buttons[2]);
            model.IsNextButtonEnabled = false;
            StandInHost.Click(buttons[2]);

            Assert.Equal(new[] { "back", "start", "next" }, runs);
        }

        [Fact]
        public void BasePageButtonMarginsFollowOrientation()
        {
            var page = Show(new BasePage());

            // Portrait: 64 design pixels at the sides, landscape 104; 80 below, all scaled.
            StandInHost.Resize(540, 1440);
            StandInHost.Frame();
            // 540x1440 is half the width and three quarters the height of a 1080x1920 portrait, so
            // 64 gives 32 and 80 gives 60. 960x810 is the same share of 1920x1080, so 104 gives
            // 52.
            Assert.Equal(new Extents(32, 32, 0, 60), page.Buttons.Margin);
            StandInHost.Resize(960, 810);
            StandInHost.Frame();
            Assert.Equal(new Extents(52, 52, 0, 60), page.Buttons.Margin);
        }

        [Fact]
        public void TermsCanBeAgreedOnlyAfterScrollingToTheirEnd()
        {
            var choices = new List<bool>();
            var terms = Show(new TermsView(string.Join(" ", Enumerable.Repeat("Terms.", 3000)), choices.Add));
            float end = terms.TermsLabel.SizeHeight - terms.Scroller.Scrollbar.SizeHeight;

            StandInHost.Scroll(terms.Scroller, end / 2);
            // Halfway down, tapping the label and clicking the box record nothing, and the box
            // stays disabled.
            StandInHost.Tap(terms.AgreeLabel);
            StandInHost.Click(terms.AgreeCheckBox);
            Assert.False(terms.AgreeCheckBox.IsEnabled);

            StandInHost.Scroll(terms.Scroller, end);
            StandInHost.Tap(terms.AgreeLabel);
            StandInHost.Tap(terms.AgreeLabel);
            StandInHost.Click(terms.AgreeCheckBox);

            // From the end, the first tap agrees (true), the second withdraws (false) and the box
            // click agrees again (true).
            Assert.True(terms.AgreeCheckBox.IsSelected);
            Assert.Equal(new[] { true, false, true }, choices);
        }

        [Theory]
        [InlineData(960, 810, 832, 426)]
        [InlineData(540, 1440, 412, 1104)]
        public void MarkupExtensionsScaleWithWindow(int width, int height, float componentWidth, float componentHeight)
        {
            // Both windows are half as wide and three quarters as high as the design.
            StandInHost.Resize(width, height);
            var component = new ComponentSizeExtension { Width = 1664, Height = 568, WidthPortrait = 824, HeightPortrait = 1472, ChangeOnPortraitMode = true };
            var page = Show(new BasePage());

            // In landscape 960x810, 1664 x 0.5 = 832 and 568 x 0.75 = 426. Portrait 540x1440 uses
            // the portrait sizes, so 824 x 0.5 = 412 and 1472 x 0.75 = 1104.
            Assert.Equal(new Size(componentWidth, componentHeight), component.ProvideValue(null));
            // Widths scale by 0.5 and heights by 0.75: 104 gives 52, 64 gives 32 and 80 gives 60,
            // while 22 gives 16.5, which comes out as 16 in the whole-number Extents.
            Assert.Equal(new Extents(52, 32, 16, 60), new ExtentsExtension { Start = 104, End = 64, Top = 22, Bottom = 80 }.ProvideValue(null));
            // SizeExtension scales both sides by 0.5 in both windows, so the height 32 gives 16,
            // not the 24 that the 0.75 height factor would give.
            Assert.Equal(new Size(36, 16), new SizeExtension { Width = 72, Height = 32 }.ProvideValue(null));
            Assert.Equal(19.5f, page.Title.PixelSize);
            var next = (CustomButton)page.Buttons.Children[2];
            Assert.Equal(new Size(171, 78), next.Size);
            Assert.Equal(12f, next.PointSize);
        }

        private T Show<T>(T view) where T : View
        {
            shown = view;
            Window.Instance.GetDefaultLayer().Add(view);
            StandInHost.Frame();
            return view;
        }
    }
}
