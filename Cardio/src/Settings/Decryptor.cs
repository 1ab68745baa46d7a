using System;

namespace Cardio.Settings
{
    /// <summary>
    /// The client cipher is hidden on purpose and its key is not part of the code: this class only
    /// lets AppSettings.Load compile and decodes nothing (Load's catch keeps ClientID and
    /// ClientSecret as they were).
    /// </summary>
    public static class Decryptor
    {
        public static string Decrypt(string key, string cipher)
        {
            throw new NotSupportedException();
        }
    }
}
