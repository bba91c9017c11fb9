/*
 * Checks that data saved by DataHelper loads back unchanged from a fresh temp folder, and that a
 * missing file loads as empty collections.
 */
using CharacterLauncher.Classes;
using CharacterLauncher.Helpers;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CharacterLauncher.Tests
{
    public class DataTests
    {
        [Fact]
        public void SavedDataLoadsBackTheSame()
        {
            // The CharacterLauncher folder does not exist yet, so this also checks that Save
            // creates it.
            var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "CharacterLauncher", "data.json");
            var data = new LauncherData();
            data.Servers.Add(new Server
            {
                Id = "id-1",
                Name = "Сервер",
                ElementClientPath = @"C:\Game\element\elementclient.exe",
                Characters = { new Character { Name = "Воин", Login = "hero", Password = EncryptionHelper.ProtectString("секрет"), Description = "99 ур." } }
            });
            data.Lists.Add(new LaunchList { Name = "Все", Items = { "Сервер|Воин" }, ServerId = "id-1" });

            DataHelper.Save(path, data);

            // Strict mode fails on missing or extra members as well, so every property, including
            // the encrypted password text, must survive the JSON round trip.
            Assert.Equivalent(data, DataHelper.Load(path), strict: true);
        }

        [Fact]
        public void MissingFileLoadsAsEmpty()
        {
            var data = DataHelper.Load(Path.Combine(Directory.CreateTempSubdirectory().FullName, "data.json"));

            Assert.Empty(data.Servers);
            Assert.Empty(data.Lists);
        }
    }
}
