/*
 * Starts the game client with a command line built from a server's executable path and a
 * character's login, decrypted password and name. StartList matches each list key against every
 * server and starts each match in turn. No launch waits for the client to exit, so several clients
 * run at once.
 */
using CharacterLauncher.Classes;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CharacterLauncher.Helpers
{
    public static class ProcessHelper
    {
        // Запускает клиент напрямую, рабочая папка - папка клиента
        public static void StartGame(string exePath, string login, string password, string role)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = exePath,
                Arguments = $"startbypatcher user:{login} pwd:{password} role:{role}",
                WorkingDirectory = Path.GetDirectoryName(exePath),
                UseShellExecute = false
            };
            // Dispose frees only this Process handle; the started client keeps running. Start may
            // return null, hence the null check.
            Process.Start(startInfo)?.Dispose();
        }

        // Запуск одного персонажа: имя персонажа - роль
        public static void StartCharacter(Server server, Character c)
        {
            StartGame(server.ElementClientPath, c.Login, EncryptionHelper.UnprotectString(c.Password), c.Name);
        }

        // Запускает каждого персонажа списка по ключу "сервер|персонаж"; ключ без совпадения пропускается
        public static void StartList(LaunchList list, List<Server> servers)
        {
            foreach (var key in list.Items)
            {
                foreach (var server in servers)
                {
                    // The key is rebuilt as server name, a bar, then character name, e.g. "A|B";
                    // every server named "A" having a character "B" gets its own launch.
                    var c = server.Characters.FirstOrDefault(ch => server.Name + "|" + ch.Name == key);
                    if (c != null) StartCharacter(server, c);
                }
            }
        }
    }
}
