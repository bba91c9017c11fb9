/*
 * Shows a start command built from the exe path, login, password and role in a text box. The
 * launch button passes the same four stored values to ProcessHelper.StartGame on their own and
 * then closes the window.
 */
using CharacterLauncher.Helpers;
using System.Windows;

namespace CharacterLauncher
{
    public partial class CommandPreviewWindow : Window
    {
        private string ExePath;
        private string Login;
        private string Password;
        private string Role;

        public CommandPreviewWindow(string exePath, string login, string password, string role)
        {
            InitializeComponent();

            ExePath = exePath;
            Login = login;
            Password = password;
            Role = role;

            // Формируем только аргументы, без start и кавычек exe
            string arguments = $"startbypatcher user:{Login} pwd:{Password} role:{Role}";
            // This text is only for display. Launching uses the stored fields, so edits made in
            // the box have no effect.
            CommandTextBox.Text = $"start \"{ExePath}\" {arguments}"; // только для отображения
        }

        private void LaunchButton_Click(object sender, RoutedEventArgs e)
        {
            // Запускаем напрямую через ProcessHelper
            ProcessHelper.StartGame(ExePath, Login, Password, Role);
            Close();
        }
    }
}
