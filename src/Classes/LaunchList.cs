/*
 * A named set of character keys to start together, optionally tied to one server through ServerId.
 */
using System.Collections.Generic;

namespace CharacterLauncher.Classes
{
    public class LaunchList
    {
        public string Name { get; set; }
        // Ключи вида "сервер|персонаж"
        public List<string> Items { get; set; } = new List<string>();
        public string ServerId { get; set; }
    }
}
