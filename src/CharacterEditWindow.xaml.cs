/*
 * Lets the user create or edit a character: it fills the fields from an existing Character or
 * starts them blank, keeps a placeholder text in the description box, and switches the password
 * between a masked box and a plain text box. On save it checks the input and builds a new
 * Character whose password goes through EncryptionHelper.ProtectString. The caller reads Character
 * and SelectedServerName only after the dialog returns true. A stored password is unprotected on
 * load, so the user edits plain text and it is protected again on save.
 */
using CharacterLauncher.Classes;
using CharacterLauncher.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;

namespace CharacterLauncher
{
    /// <summary>
    /// Логика взаимодействия для CharacterEditWindow.xaml
    /// </summary>
    public partial class CharacterEditWindow : Window
    {
        /// <summary>
        /// The placeholder is matched by exact string equality, so a description typed to be
        /// exactly this text is saved as empty.
        /// </summary>
        private const string DescriptionPlaceholder = "Класс/Уровень/Назначение и т.д.";
        public Character Character { get; private set; }

        // Имя выбранного сервера (Name)
        public string SelectedServerName { get; private set; }

        public CharacterEditWindow(List<string> serverNames, string currentServer = null, Character character = null)
        {
            InitializeComponent();

            // This is the only place SelectedServerName is set, so a window opened without a
            // server can never be saved.
            SelectedServerName = currentServer;

            if (character != null)
            {
                NameTextBox.Text = character.Name;
                LoginTextBox.Text = character.Login;
                // Character.Password holds the protected form. It is unprotected here for editing,
                // and SaveButton_Click protects it again.
                PasswordBox.Password = EncryptionHelper.UnprotectString(character.Password);
                // A description that is empty or only whitespace shows the placeholder instead of
                // blank text.
                DescriptionTextBox.Text = string.IsNullOrWhiteSpace(character.Description) ? DescriptionPlaceholder : character.Description;

                // Показываем имя сервера в заголовке, если передано
                if (!string.IsNullOrEmpty(currentServer))
                {
                    Title = $"Редактирование персонажа на {currentServer}";
                }
                else
                {
                    Title = "Редактировать персонажа";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(currentServer)) Title = $"Создание персонажа на {currentServer}";
                else Title = "Добавить персонажа";

                // новый персонаж - показываем плейсхолдер
                DescriptionTextBox.Text = DescriptionPlaceholder;
            }

            // Обработчики для поведения плейсхолдера
            DescriptionTextBox.GotFocus += DescriptionTextBox_GotFocus;
            // The handlers are attached after the first text is set, so setting the placeholder
            // above does not trigger them.
            DescriptionTextBox.LostFocus += DescriptionTextBox_LostFocus;
        }

        private void DescriptionTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The box is cleared only when it shows the placeholder, so real text is never erased
            // when it gets focus.
            if (DescriptionTextBox.Text == DescriptionPlaceholder)
            {
                DescriptionTextBox.Text = string.Empty;
            }
        }

        private void DescriptionTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Whitespace left on blur is replaced by the placeholder, which SaveButton_Click later
            // turns back into an empty description.
            if (string.IsNullOrWhiteSpace(DescriptionTextBox.Text))
            {
                DescriptionTextBox.Text = DescriptionPlaceholder;
            }
        }

        /// <summary>
        /// Records which of the two password controls is on screen. The hidden one keeps stale text
        /// until the next toggle copies the value across.
        /// </summary>
        private bool IsPasswordVisible = false;

        private void TogglePasswordButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsPasswordVisible)
            {
                // показать пароль
                VisiblePasswordBox.Text = PasswordBox.Password;
                VisiblePasswordBox.Visibility = Visibility.Visible;
                PasswordBox.Visibility = Visibility.Collapsed;
                IsPasswordVisible = true;
                TogglePasswordButton.Content = "🔒"; // меняем иконку
            }
            else
            {
                // скрыть пароль
                PasswordBox.Password = VisiblePasswordBox.Text;
                VisiblePasswordBox.Visibility = Visibility.Collapsed;
                PasswordBox.Visibility = Visibility.Visible;
                IsPasswordVisible = false;
                TogglePasswordButton.Content = "👁️";
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(SelectedServerName))
            {
                MessageBox.Show("Сервер не выбран (выберите сервер на главном окне)");
                return;
            }

            if (string.IsNullOrWhiteSpace(NameTextBox.Text) ||
            string.IsNullOrWhiteSpace(LoginTextBox.Text) )
            {
                MessageBox.Show("Заполните все обязательные поля!");
                return;
            }

            // The value is read from whichever control is visible, because edits in that control
            // have not been copied into the hidden one.
            string passwordToSave = IsPasswordVisible ? VisiblePasswordBox.Text : PasswordBox.Password;

            string desc = DescriptionTextBox.Text;
            if (desc == DescriptionPlaceholder) desc = string.Empty;

            // A new Character is built rather than changing the one passed in, and only these four
            // properties are set. Name is trimmed but Login is not.
            Character = new Character
            {
                Name = NameTextBox.Text.Trim(),
                Login = LoginTextBox.Text,
                Password = EncryptionHelper.ProtectString(passwordToSave),
                Description = desc
            };

            DialogResult = true;
            Close();
        }
    }
}
