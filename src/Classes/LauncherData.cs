/*
 * Root object written to and read from the JSON data file: all servers with their characters, plus
 * launch lists.
 */
using System.Collections.Generic;

namespace CharacterLauncher.Classes
{
    // Содержимое файла данных
    public class LauncherData
    {
        public List<Server> Servers { get; set; } = new List<Server>();
        public List<LaunchList> Lists { get; set; } = new List<LaunchList>();
    }
}
