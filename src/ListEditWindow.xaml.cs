/*
 * Edits a named launch list of characters for one server. Each character of the server becomes a
 * checkable item keyed as "ServerName|CharacterName", and items whose key appears in an existing
 * list start checked. A dropdown offers lists tied to this server or to no server, and picking one
 * reloads the items. Save gathers the checked keys into a new LaunchList that carries the current
 * server's Id.
 */
using CharacterLauncher.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CharacterLauncher
{
    /// <summary>
    /// Логика взаимодействия для ListEditWindow.xaml
    /// </summary>
    public partial class ListEditWindow : Window
    {
        public LaunchList Result { get; private set; }

        private List<LaunchList> AllLists;
        private Server CurrentServer;

        public ListEditWindow(Server server, List<LaunchList> allLists = null, LaunchList existing = null)
        {
            InitializeComponent();
            CurrentServer = server;

            // A null argument becomes an empty list, so the LINQ calls below need no null checks.
            AllLists = allLists ?? new List<LaunchList>();

            // Populate existing lists dropdown (only lists for this server or global names)
            if (AllLists != null && AllLists.Count > 0)
            {
                // A list with an empty ServerId counts for every server. Names are not
                // deduplicated, so two lists with the same name both appear.
                var names = AllLists.Where(l => string.IsNullOrEmpty(l.ServerId) || l.ServerId == server?.Id)
                                    .Select(l => l.Name)
                                    .ToList();
                if (names.Any())
                {
                    ExistingListsComboBox.ItemsSource = names;
                    ExistingListsComboBox.Visibility = Visibility.Visible;
                    ExistingListsComboBox.SelectionChanged += ExistingListCombo_SelectionChanged;
                    // Leaving nothing selected means no list is loaded until the user picks one.
                    ExistingListsComboBox.SelectedIndex = -1;
                }
            }

            RefreshAvailableItems(server, existing);
        }

        private class ItemWrapper
        {
            /// <summary>
            /// The key joins the server and character names. For example, server "Alpha" and
            /// character "Bob" give "Alpha|Bob", so renaming either leaves stored keys that no
            /// longer match, and those items show unchecked.
            /// </summary>
            public string Key { get; set; } // internal key: server|character
            public string Display { get; set; }
            public bool IsSelected { get; set; }
        }

        private void ExistingListCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;
            var name = combo?.SelectedItem as string;
            if (string.IsNullOrEmpty(name)) return;
            // Matched by name among the lists the dropdown offers, so another server's list with
            // the same name is never loaded.
            var found = AllLists.FirstOrDefault(l => l.Name == name && (string.IsNullOrEmpty(l.ServerId) || l.ServerId == CurrentServer?.Id));
            if (found != null)
            {
                RefreshAvailableItems(CurrentServer, found);
            }
        }

        private void RefreshAvailableItems(Server server, LaunchList existing)
        {
            // The wrappers are rebuilt on every call, so loading another list drops the current
            // check marks.
            var items = new List<ItemWrapper>();
            if (server != null)
            {
                foreach (var c in server.Characters)
                {
                    var key = server.Name + "|" + c.Name;
                    items.Add(new ItemWrapper { Key = key, Display = server.Name + " - " + c.Name, IsSelected = false });
                }
            }

            if (existing != null)
            {
                // The name box is overwritten with the loaded list's name, so saving right after a
                // load keeps that name.
                NameTextBox.Text = existing.Name;
                foreach (var it in items)
                {
                    if (existing.ServerId == server?.Id)
                    {
                        // Membership is an exact string match on the key.
                        if (existing.Items.Contains(it.Key)) it.IsSelected = true;
                    }
                    else
                    {
                        if (existing.Items.Contains(it.Key)) it.IsSelected = true;
                    }
                }
            }

            // SaveButton_Click reads IsSelected back from this same collection.
            AvailableListBox.ItemsSource = items;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var name = NameTextBox.Text?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("Введите название списка");
                return;
            }

            // If ItemsSource is not a sequence of ItemWrapper, the result is an empty selection
            // instead of an exception.
            var selected = (AvailableListBox.ItemsSource as IEnumerable<ItemWrapper>)?
                .Where(i => i.IsSelected)
                .Select(i => i.Key)
                .ToList() ?? new List<string>();

            // A list saved with no server gets an empty ServerId, which the dropdown filter then
            // treats as belonging to every server.
            Result = new LaunchList
            {
                Name = name,
                Items = selected,
                ServerId = CurrentServer?.Id ?? string.Empty
            };

            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Result stays null on cancel, because only SaveButton_Click assigns it.
            DialogResult = false;
            Close();
        }
    }
}
