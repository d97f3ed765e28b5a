/*
 * Runs the app: on creation it exits at once if ProcessManager.IsDone is true, otherwise it loads
 * translations, makes the window a high-level notification and starts a ProcessManager. The UI
 * culture follows the system locale language and is reapplied whenever that setting changes.
 */
using System;
using Tizen.NUI.Components;
using Tizen.System;
using Tizen.NUI;
using Oobe.Welcome;
using Oobe.Managers;
using Oobe.Common.Resources;
using Tizen.Applications;
using System.Globalization;
using Log = Tizen.Log;

namespace Oobe
{
    class Program : NUIApplication
    {
        private ProcessManager processManager;

        protected override void OnCreate()
        {
            // When this is true, base.OnCreate is skipped, so no window setup or ProcessManager is
            // created.
            if (ProcessManager.IsDone())
            {
                Tizen.Applications.Application.Current.Exit();
            }
            else
            {
                base.OnCreate();
                Initialize();
            }
        }

        void Initialize()
        {
            SetupLanguage();

            var window = Window.Instance;
            window.Type = WindowType.Notification;
            window.SetNotificationLevel(NotificationLevel.High);

            processManager = new ProcessManager();
            processManager.Start();
        }

        void SetupLanguage()
        {
            Tizen.NUI.NUIApplication.MultilingualResourceManager = new Managers.MultiResourceManager("Oobe.Common.Resources.Translations", typeof(Common.Resources.Translations).Assembly);
            SystemSettings.LocaleLanguageChanged += (s, e) => SetLanguage();
            SetLanguage();
        }

        static void Main(string[] args)
        {
            var app = new Program();
            app.Run(args);
        }

        internal static void SetLanguage()
        {
            try
            {
                // System locales use underscores, for example en_US, while CultureInfo expects
                // en-US.
                CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(SystemSettings.LocaleLanguage.Replace("_", "-"));
                CultureInfo.CurrentCulture = cultureInfo;
                Translations.Culture = cultureInfo;
                Common.Resources.Wifi.Translations.Culture = cultureInfo;
            }
            catch (Exception e)
            {
                // An unparsable locale leaves the previous cultures in place; the failure is only
                // logged.
                Log.Debug("oobe", "Setting Language failed:" + e.Message);
            }
        }
    }
}
