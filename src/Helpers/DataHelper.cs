/*
 * Reads and writes the whole LauncherData as JSON at one path; callers load once and save the
 * complete object after every change.
 */
using CharacterLauncher.Classes;
using System.IO;
using System.Text.Json;

namespace CharacterLauncher.Helpers
{
    public static class DataHelper
    {
        // Нет файла - нет серверов и списков
        public static LauncherData Load(string path)
        {
            if (!File.Exists(path)) return new LauncherData();
            // No serializer options are passed, so property names must match exactly, as Save
            // writes them.
            return JsonSerializer.Deserialize<LauncherData>(File.ReadAllText(path));
        }

        public static void Save(string path, LauncherData data)
        {
            // Creates missing parent folders so the first save into a fresh folder succeeds.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
