/*
 * Tests launches against a client copied from the test output folder into its own temp folder.
 * Each launch is read back as one line of launches.log in that folder, holding the working
 * directory followed by the arguments, as the expected strings show. WaitForLaunches polls that
 * log because StartGame returns without waiting for the client.
 */
using CharacterLauncher.Classes;
using CharacterLauncher.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace CharacterLauncher.Tests
{
    public class LaunchTests
    {
        // Копирует заглушку клиента в новую папку
        internal static string NewClient()
        {
            // A new folder per test keeps each test's log separate.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var exe = Path.Combine(folder, "game-client");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "game-client"), exe);
            return exe;
        }

        // Ждёт, пока клиент запишет count строк
        internal static string[] WaitForLaunches(string exe, int count)
        {
            var log = Path.Combine(Path.GetDirectoryName(exe), "launches.log");
            // Up to 100 checks, 100 ms apart (about 10 seconds), before a timeout naming the log
            // path.
            for (var i = 0; i < 100; i++)
            {
                if (File.Exists(log) && File.ReadAllLines(log).Length >= count)
                {
                    // The extra pause lets late launches finish writing, so a count above the
                    // expected one is still seen by the caller.
                    Thread.Sleep(300);
                    return File.ReadAllLines(log);
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(log);
        }

        [Fact]
        public void StartGame_RunsClientInItsFolderWithUnprotectedPassword()
        {
            var exe = NewClient();
            var stored = EncryptionHelper.ProtectString("секрет!");
            // The stored form must not contain the plain password.
            Assert.DoesNotContain("секрет", stored);

            // Decrypting first mirrors what StartCharacter does before calling StartGame.
            ProcessHelper.StartGame(exe, "hero", EncryptionHelper.UnprotectString(stored), "Воин");

            var line = Assert.Single(WaitForLaunches(exe, 1));
            // The folder printed first shows the client ran with its own folder as working
            // directory.
            Assert.Equal($"{Path.GetDirectoryName(exe)} startbypatcher user:hero pwd:секрет! role:Воин", line);
        }

        [Fact]
        public void StartList_StartsEachListedCharacterAndSkipsUnknownKey()
        {
            var exe = NewClient();
            var server = new Server { Name = "Сервер", ElementClientPath = exe };
            foreach (var name in new[] { "Воин", "Маг", "Жрец" })
            {
                server.Characters.Add(new Character { Name = name, Login = "login-" + name, Password = EncryptionHelper.ProtectString("pwd-" + name) });
            }
            // The middle key matches no character, so only 2 launches are expected.
            var list = new LaunchList { Name = "Пати", Items = { "Сервер|Воин", "Сервер|Нет такого", "Сервер|Маг" } };

            ProcessHelper.StartList(list, new List<Server> { server });

            var lines = WaitForLaunches(exe, 2);
            var folder = Path.GetDirectoryName(exe);
            // The exact count proves the unknown key launched nothing; Contains is used because
            // the clients may write their lines in any order.
            Assert.Equal(2, lines.Length);
            Assert.Contains($"{folder} startbypatcher user:login-Воин pwd:pwd-Воин role:Воин", lines);
            Assert.Contains($"{folder} startbypatcher user:login-Маг pwd:pwd-Маг role:Маг", lines);
        }
    }
}
