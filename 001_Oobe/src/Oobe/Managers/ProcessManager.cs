using System.IO;
using Oobe.Common.ViewModels;
using Oobe.Common.Views;
using Oobe.Controls;
using Oobe.Views;
using Oobe.Welcome;
using Tizen.Applications;
using Tizen.Network.WiFi;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Log = Tizen.Log;

namespace Oobe.Managers
{
    /// <summary>
    /// Shows the setup steps in order (terms and conditions, Wi-Fi, welcome) in a page stack the
    /// size of the window, and records when setup is finished.
    /// </summary>
    public class ProcessManager
    {
        private ViewStack stack;
        private int step = -1;

        /// <summary>
        /// The marker file whose existence means setup was finished.
        /// </summary>
        internal static string DoneFile => Application.Current.DirectoryInfo.Data + "oobe_done";

        /// <summary>
        /// True once setup was finished on this device.
        /// </summary>
        public static bool IsDone()
        {
            return File.Exists(DoneFile);
        }

        public void Start()
        {
            stack = new ViewStack();
            stack.Size2D = Window.Instance.WindowSize;
            Window.Instance.GetDefaultLayer().Add(stack);
            Next();
        }

        private void Next()
        {
            step++;
            var viewModel = new BasePageViewModel();
            var basePage = new BasePage();
            View content;
            // Every step but the first can go back; pages are made anew on each Next, because a
            // popped page is disposed.
            if (step > 0)
            {
                viewModel.CommandBack = new Command(Back);
            }

            if (step == 0)
            {
                viewModel.TitleTranslatableText = "TERMS_AND_CONDITIONS";
                viewModel.CommandNext = new Command(Next);
                var terms = File.ReadAllText(Application.Current.DirectoryInfo.Resource + "terms/terms.txt");
                content = new TermsView(terms, agreed => viewModel.IsNextButtonEnabled = agreed);
            }
            else if (step == 1)
            {
                viewModel.TitleTranslatableText = "CHOOSE_WIFI_NETWORK";
                viewModel.CommandNext = new Command(Next);
                viewModel.IsNextButtonEnabled = true;
                content = new WifiView(WiFiManager.IsActive);
            }
            else
            {
                viewModel.TitleTranslatableText = "WELCOME_TITLE";
                viewModel.CommandStart = new Command(Finish);
                content = new WelcomeView();
            }

            basePage.BindingContext = viewModel;
            basePage.Content.Add(content);
            stack.Push(new Page { Content = basePage });
            Log.Debug("oobe", "showing " + viewModel.TitleTranslatableText);
        }

        private void Back()
        {
            step--;
            stack.Pop();
            Log.Debug("oobe", "back to step " + step);
        }

        private void Finish()
        {
            Log.Debug("oobe", "setup finished");
            File.WriteAllText(DoneFile, string.Empty);
            Application.Current.Exit();
        }
    }
}
