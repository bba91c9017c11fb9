/*
 * Holds one stored account; its Name is also the role passed to the client at launch.
 */
namespace CharacterLauncher.Classes
{
    public class Character
    {
        public string Name { get; set; }
        public string Login { get; set; }
        // Пароль, защищённый EncryptionHelper.ProtectString
        public string Password { get; set; }
        public string Description { get; set; }
    }
}
