/*
 * Main window that loads the data file once at startup, shows servers, their characters and launch
 * lists, and sends each button to an edit dialog or a launch. Every accepted dialog changes the
 * shared in-memory LauncherData, refreshes the affected control and writes the whole file back.
 * Stored passwords are decrypted only at the moment of a launch or a command preview.
 */
using CharacterLauncher.Classes;
using CharacterLauncher.Helpers;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CharacterLauncher
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Per-user location under the roaming application data folder; DataHelper.Save creates the
        /// CharacterLauncher folder if it is missing.
        /// </summary>
        private static readonly string DataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CharacterLauncher", "data.json");

        /// <summary>
        /// One shared instance: the combo boxes are bound straight to its lists, so what is shown
        /// is exactly what gets saved.
        /// </summary>
        private LauncherData Data;

        /// <summary>
        /// Each of these is null when nothing is selected, so handlers check before use.
        /// </summary>
        private Server SelectedServer => ServersComboBox.SelectedItem as Server;
        private Character SelectedCharacter => CharactersListBox.SelectedItem as Character;
        private LaunchList SelectedList => ListsComboBox.SelectedItem as LaunchList;

        public MainWindow()
        {
            InitializeComponent();
            Data = DataHelper.Load(DataPath);
            // Plain List raises no change notifications, so later edits need ShowItems or
            // Items.Refresh to become visible.
            ServersComboBox.ItemsSource = Data.Servers;
            ListsComboBox.ItemsSource = Data.Lists;
        }

        // Перерисовывает выпадающий список после изменений и выбирает элемент
        private static void ShowItems(ComboBox combo, IEnumerable items, object selected)
        {
            // Setting the same list instance again would be ignored, so clearing first forces the
            // combo to rebuild its items and show added or renamed entries.
            combo.ItemsSource = null;
            combo.ItemsSource = items;
            // Rebinding drops the selection, so the given item is selected again afterwards.
            combo.SelectedItem = selected;
        }

        private void ServersComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no server selected the character list becomes empty.
            CharactersListBox.ItemsSource = SelectedServer?.Characters;
        }

        private void AddServerButton_Click(object sender, RoutedEventArgs e)
        {
            var w = new ServerEditWindow { Owner = this };
            if (w.ShowDialog() == true)
            {
                Data.Servers.Add(w.Server);
                ShowItems(ServersComboBox, Data.Servers, w.Server);
                DataHelper.Save(DataPath, Data);
            }
        }

        private void EditServerButton_Click(object sender, RoutedEventArgs e)
        {
            var server = SelectedServer;
            if (server == null) return;
            var w = new ServerEditWindow(server) { Owner = this };
            if (w.ShowDialog() == true)
            {
                // Сервер изменён на месте, показываем новое имя
                ShowItems(ServersComboBox, Data.Servers, server);
                DataHelper.Save(DataPath, Data);
            }
        }

        private void AddCharacterButton_Click(object sender, RoutedEventArgs e)
        {
            OpenCharacterWindow(null);
        }

        private void EditCharacterButton_Click(object sender, RoutedEventArgs e)
        {
            var old = SelectedCharacter;
            if (old == null) return;
            OpenCharacterWindow(old);
        }

        // Окно всегда возвращает нового персонажа: он добавляется или встаёт на место старого
        private void OpenCharacterWindow(Character old)
        {
            // Server names fill the dialog's picker; the chosen name is mapped back to a Server
            // below.
            var names = Data.Servers.Select(s => s.Name).ToList();
            var w = new CharacterEditWindow(names, SelectedServer?.Name, old) { Owner = this };
            if (w.ShowDialog() != true) return;

            var server = Data.Servers.FirstOrDefault(s => s.Name == w.SelectedServerName);
            // If no server has the chosen name, nothing is changed or saved.
            if (server == null) return;
            // Character does not override Equals, so IndexOf finds only the exact old object; for
            // a new character old is null, the index is -1 and the result is appended.
            var index = server.Characters.IndexOf(old);
            if (index >= 0) server.Characters[index] = w.Character;
            else server.Characters.Add(w.Character);

            // The ListBox is still bound to this same Characters list, so a refresh is enough.
            CharactersListBox.Items.Refresh();
            DataHelper.Save(DataPath, Data);
        }

        private void CommandButton_Click(object sender, RoutedEventArgs e)
        {
            var server = SelectedServer;
            var c = SelectedCharacter;
            if (server == null || c == null) return;
            // The preview gets the same values StartCharacter would pass, including the decrypted
            // password.
            var w = new CommandPreviewWindow(server.ElementClientPath, c.Login, EncryptionHelper.UnprotectString(c.Password), c.Name) { Owner = this };
            w.ShowDialog();
        }

        private void LaunchButton_Click(object sender, RoutedEventArgs e)
        {
            var server = SelectedServer;
            var c = SelectedCharacter;
            if (server == null || c == null) return;
            ProcessHelper.StartCharacter(server, c);
        }

        private void NewListButton_Click(object sender, RoutedEventArgs e)
        {
            OpenListWindow(SelectedServer, null);
        }

        private void EditListButton_Click(object sender, RoutedEventArgs e)
        {
            var list = SelectedList;
            if (list == null) return;
            // The list's own server is used when its ServerId matches one; otherwise the current
            // selection is used, which may be null.
            var server = Data.Servers.FirstOrDefault(s => s.Id == list.ServerId) ?? SelectedServer;
            OpenListWindow(server, list);
        }

        // Результат заменяет сохранённый список с тем же именем (общий или этого сервера), иначе добавляется
        private void OpenListWindow(Server server, LaunchList existing)
        {
            var w = new ListEditWindow(server, Data.Lists, existing) { Owner = this };
            if (w.ShowDialog() != true) return;

            // A match needs the same Name and either a shared list (empty ServerId) or the same
            // ServerId. E.g. a result "Party" for server "id-1" replaces a shared "Party" or
            // id-1's "Party", but not id-2's; the first match wins.
            var index = Data.Lists.FindIndex(l => l.Name == w.Result.Name && (string.IsNullOrEmpty(l.ServerId) || l.ServerId == w.Result.ServerId));
            if (index >= 0) Data.Lists[index] = w.Result;
            else Data.Lists.Add(w.Result);

            ShowItems(ListsComboBox, Data.Lists, w.Result);
            DataHelper.Save(DataPath, Data);
        }

        private void LaunchListButton_Click(object sender, RoutedEventArgs e)
        {
            var list = SelectedList;
            if (list == null) return;
            // Keys are looked up across all servers, not just the selected one.
            ProcessHelper.StartList(list, Data.Servers);
        }
    }
}
