using System.Text;
using Tizen.NUI.BaseComponents;

namespace Oobe.Common.Controls
{
    /// <summary>
    /// A text field for a password: unless revealed, its Text shows one mask character per
    /// character typed, and the typed text is kept in Password.
    /// </summary>
    public class PasswordEntry : TextField
    {
        private const char MaskChar = '\u25CF';

        private string password = string.Empty;
        private bool revealed;

        public PasswordEntry()
        {
            TextChanged += OnTextChanged;
        }

        public string Password
        {
            get
            {
                return password;
            }
        }

        /// <summary>
        /// Shows the password as typed when true, masked when false.
        /// </summary>
        public bool Revealed
        {
            get
            {
                return revealed;
            }
            set
            {
                revealed = value;
                ShowPassword();
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string text = Text ?? string.Empty;
            if (revealed)
            {
                password = text;
                return;
            }

            // A mask character stands for the password character at its place and any other
            // character is typed anew, so typing after the mask appends, deleting shortens and a
            // new text replaces the password.
            var typed = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                typed.Append(text[i] == MaskChar && i < password.Length ? password[i] : text[i]);
            }

            password = typed.ToString();
            ShowPassword();
        }

        private void ShowPassword()
        {
            string shown = revealed ? password : new string(MaskChar, password.Length);
            if (Text != shown)
            {
                Text = shown;
            }
        }
    }
}
