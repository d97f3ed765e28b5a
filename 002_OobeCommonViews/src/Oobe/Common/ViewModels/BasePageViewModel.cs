using System.ComponentModel;
using System.Windows.Input;

namespace Oobe.Common.ViewModels
{
    /// <summary>
    /// What a BasePage binds to: its title and the commands of its three buttons. A command left
    /// null makes its button do nothing.
    /// </summary>
    public class BasePageViewModel : INotifyPropertyChanged
    {
        private bool isNextButtonEnabled;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The translation key of the page title.
        /// </summary>
        public string TitleTranslatableText { get; set; }

        public ICommand CommandBack { get; set; }

        public ICommand CommandStart { get; set; }

        public ICommand CommandNext { get; set; }

        /// <summary>
        /// Whether Next can be pressed; false until the page enables it. The page's button follows
        /// each change.
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get
            {
                return isNextButtonEnabled;
            }
            set
            {
                if (isNextButtonEnabled != value)
                {
                    isNextButtonEnabled = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsNextButtonEnabled)));
                }
            }
        }
    }
}
