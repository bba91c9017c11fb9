/*
 * Turns a password into Base64 text bound to the current Windows user through DPAPI, and back.
 * ProtectString output is what Character.Password stores, and UnprotectString recovers the plain
 * password just before a launch or preview.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CharacterLauncher.Helpers
{
    public static class EncryptionHelper
    {
        // Шифрование для текущего пользователя Windows (DPAPI), результат в Base64
        public static string ProtectString(string text)
        {
            var data = Encoding.UTF8.GetBytes(text);
            var protectedData = ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(protectedData);
        }

        public static string UnprotectString(string protectedText)
        {
            // Throws on text that is not Base64 or was protected for another user, so such a
            // stored password cannot be recovered.
            var data = ProtectedData.Unprotect(Convert.FromBase64String(protectedText), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
