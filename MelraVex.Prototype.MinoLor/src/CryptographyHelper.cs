using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Класс-обертка для шифрования, дешифрования и хеширования
    /// </summary>
    /// <remarks>
    /// Реализован на основе стандарта Advanced Encryption Standard (AES). Подробно об этом почитайте здесь: http://ru.wikipedia.org/wiki/AES
    /// Для шифрования используется пароль, который передается методам шифрования и расшифрования в качестве параметра.
    /// </remarks>
    public static class CryptographyHelper
    {
        private static readonly string DefaultPassword = "<default-password>";

        /// <summary>
        /// Вычисляет значение md5-хеша для указанной строки
        /// </summary>
        /// <param name="input">Входная строка</param>
        /// <returns>Возвращает 16-ричное представление md5-хеша для указаной строки</returns>
        public static string GetMd5Hash(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            using (var md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));

                // Создадим новый Stringbuilder (Изменяемую строку) для набора байт
                StringBuilder sBuilder = new StringBuilder();

                // Преобразуем каждый байт хешированных данных в
                // шестнадцатиричную строку
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }

                // Возвращаем шестнадцатиричную строку.
                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Проверяет соответствует ли полученный md5-хеш-код указанной входной строке
        /// </summary>
        /// <param name="input">Входная строка</param>
        /// <param name="hash">Хеш-код для сравнения</param>
        public static bool VerifyMd5Hash(string input, string hash)
        {
            // Хеш входящей строки
            string hashOfInput = GetMd5Hash(input);

            // Создадим компаратор для сравнения хешей
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (comparer.Compare(hashOfInput, hash) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Шифрует входную строку по алгоритму AES с использованием указанного пароля
        /// </summary>
        /// <param name="input">Входная строка</param>
        /// <param name="password">Пароль для шифрования</param>
        public static string EncryptText(string input, string password = null)
        {
            if (password == null) password = DefaultPassword;
            // Get the bytes of the string
            byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(input);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);

            // Hash the password with SHA256
            passwordBytes = SHA256.Create().ComputeHash(passwordBytes);

            byte[] bytesEncrypted = AES_Encrypt(bytesToBeEncrypted, passwordBytes);

            return Convert.ToBase64String(bytesEncrypted);
        }

        /// <summary>
        /// Расшифровывает входную строку по алгоритму AES с использованием указанного пароля
        /// </summary>
        /// <param name="input">Входная строка</param>
        /// <param name="password">Пароль для расшифровки</param>
        public static string DecryptText(string input, string password = null)
        {
            if (password == null) password = DefaultPassword;
            try
            {
                byte[] bytesToBeDecrypted = Convert.FromBase64String(input);
                byte[] passwordBytes = Encoding.UTF8.GetBytes(password);

                passwordBytes = SHA256.Create().ComputeHash(passwordBytes);

                byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);

                return Encoding.UTF8.GetString(bytesDecrypted);
            }
            catch { return null; }
        }

        internal static RijndaelManaged GetCryptoProvider(string password = null)
        {
            if (password == null) password = DefaultPassword;
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
            return GetCryptoProvider(passwordBytes);
        }

        static byte[] saltBytes = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        internal static RijndaelManaged GetCryptoProvider(byte[] passwordBytes)
        {
            RijndaelManaged AES = new RijndaelManaged();

            var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
            AES.Key = key.GetBytes(32);
            AES.IV = key.GetBytes(16);
            AES.Mode = CipherMode.CBC;
            return AES;
        }

        private static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
        {
            byte[] encryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = GetCryptoProvider(passwordBytes))
                {
                    using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        cs.Close();
                    }
                    encryptedBytes = ms.ToArray();
                }
            }

            return encryptedBytes;
        }

        private static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
        {
            byte[] decryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = GetCryptoProvider(passwordBytes))
                {
                    using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        cs.Close();
                    }
                    decryptedBytes = ms.ToArray();
                }
            }

            return decryptedBytes;
        }

        public static CryptoStream GetCryptoStream(Stream sourceStream, CryptoStreamMode mode, string password = null)
        {
            var AES = GetCryptoProvider(password);
            var transform = mode == CryptoStreamMode.Write ? AES.CreateEncryptor() : AES.CreateDecryptor();
            return new CryptoStream(sourceStream, transform, mode);
        }
    }
}
