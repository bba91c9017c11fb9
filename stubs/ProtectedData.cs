// Stand-in for System.Security.Cryptography.ProtectedData (Windows DPAPI), which does not exist on
// Linux; only the tests compile it. Real AES encryption under a key made from the current user's name.
namespace System.Security.Cryptography
{
    public enum DataProtectionScope
    {
        CurrentUser
    }

    public static class ProtectedData
    {
        private static byte[] UserKey()
        {
            return SHA256.HashData(Text.Encoding.UTF8.GetBytes(Environment.UserName));
        }

        public static byte[] Protect(byte[] userData, byte[] optionalEntropy, DataProtectionScope scope)
        {
            using var aes = Aes.Create();
            aes.Key = UserKey();
            // Случайный IV идёт перед шифротекстом
            var cipher = aes.EncryptCbc(userData, aes.IV);
            return [.. aes.IV, .. cipher];
        }

        public static byte[] Unprotect(byte[] encryptedData, byte[] optionalEntropy, DataProtectionScope scope)
        {
            using var aes = Aes.Create();
            aes.Key = UserKey();
            return aes.DecryptCbc(encryptedData.AsSpan(16), encryptedData.AsSpan(0, 16));
        }
    }
}
