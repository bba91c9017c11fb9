/*
 * A game server entry: its client executable path and its characters; list keys refer to it by
 * Name, while lists refer to it by Id.
 */
using System.Collections.Generic;

namespace CharacterLauncher.Classes
{
    public class Server
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ElementClientPath { get; set; }
        public List<Character> Characters { get; set; } = new List<Character>();
    }
}
