using System.Diagnostics;
using System.IO;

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
            Process.Start(startInfo)?.Dispose();
        }
    }
}
