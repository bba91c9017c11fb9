/*
 * Adds or edits a server's name and client path. The editing constructor keeps a reference to the
 * passed Server, and save writes into that same object, so the caller's instance changes in place.
 * When adding, save creates a new Server with a fresh GUID Id. Browse fills the path from a file
 * picker.
 */
using CharacterLauncher.Classes;
using System;
using System.Windows;
using Microsoft.Win32;

namespace CharacterLauncher
{
    /// <summary>
    /// Логика взаимодействия для ServerEditWindow.xaml
    /// </summary>
    public partial class ServerEditWindow : Window
    {
        public Server Server { get; private set; }

        public ServerEditWindow()
        {
            InitializeComponent();
            Title = "Добавить сервер";
        }

        public ServerEditWindow(Server server)
        {
            InitializeComponent();
            // A null here is allowed, and save then creates a new Server as in add mode.
            Server = server;
            Title = "Редактировать сервер";
            if (Server != null)
            {
                NameTextBox.Text = Server.Name;
                PathTextBox.Text = Server.ElementClientPath;
            }
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Executable|*.exe|All files|*.*"
            };
            // ShowDialog returns bool?. Only true replaces the path, so cancelling keeps the old
            // text.
            if (dialog.ShowDialog() == true)
            {
                PathTextBox.Text = dialog.FileName;
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(NameTextBox.Text))
            {
                MessageBox.Show("Название сервера не может быть пустым!");
                return;
            }

            if (Server == null) Server = new Server();
            // Ensure Id is set (important for list selection matching)
            if (string.IsNullOrWhiteSpace(Server.Id)) Server.Id = Guid.NewGuid().ToString();

            Server.Name = NameTextBox.Text.Trim();
            // The path is neither trimmed nor checked, so an empty path is accepted.
            Server.ElementClientPath = PathTextBox.Text ?? string.Empty;

            DialogResult = true;
            Close();
        }
    }
}
