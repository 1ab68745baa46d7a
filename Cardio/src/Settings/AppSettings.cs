/*
 * Holds the server address and license credentials as attribute-described settings handled by
 * ConfigData. Host, port and the license cipher are saved. ClientID and ClientSecret are marked
 * NotSave, are hidden from property browsers and are filled from the cipher whenever Load runs.
 */
using System.ComponentModel;
using Cardio.Model;

namespace Cardio.Settings
{
    public class AppSettings : ConfigData
    {
        #region ConstantValues
        private const string DefaultHost = @"https://server.example";

        private const string DefaultPort = @"9443";
        #endregion
        /////////////////////////////////////////////////////////////////////////////////////////////
        // Server settings
        /////////////////////////////////////////////////////////////////////////////////////////////
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName(@"TCP/IP Host")]
        [Description(@"Specify TCP/IP Host as IP address. You may use localhost")]
        [ConfigDataVerificatorString(Default = DefaultHost)]
        [Category("Server")]
        public string ServerHost { get; set; }

        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName(@"TCP/IP Port")]
        [Description(@"Specify initial communication TCP/IP port number")]
        [ConfigDataVerificatorString(Default = DefaultPort)]
        [Category("Server")]
        public string ServerPort { get; set; }

        /// <summary>
        /// Only this combined form of the credentials is stored; Load decrypts it and splits the
        /// text at ':' into ClientID and ClientSecret.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [DisplayName(@"ClientInfo")]
        [Description(@"Client info cipher (ClientID:ClientSecret)")]
        [ConfigDataVerificatorString(Default = "")]
        [Category("License")]
        public string ClientCipher { get; set; }

        /// <summary>
        /// Not saved; its value comes from ClientCipher in Load or from direct assignment.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
        [NotSave]
        [DisplayName(@"Client ID")]
        [Description(@"Specify client ID associated with device. Will be compared to device serial number")]
        [ConfigDataVerificatorString(Default = "")]
        [Category("License")]
        public string ClientID { get; set; }

        [Browsable(false)]
        [ReadOnly(false)]
        [NotSave]
        [DisplayName(@"Client secret")]
        [Description(@"Specify client secret needed to gain server access token")]
        [ConfigDataVerificatorString(Default = "")]
        [Category("License")]
        public string ClientSecret { get; set; }

        public AppSettings() : base(@"AppSettings")
        {

        }

        /// <summary>
        /// Loads stored settings (host and port as stored; the defaults apply when none are stored),
        /// then fills the license fields. The return value is
        /// only what base.Load gave, so a bad license string never makes Load fail.
        /// </summary>
        public override bool Load(string folderName)
        {
            bool retVal = base.Load(folderName);

            // Any exception while decrypting or splitting is swallowed, so the license fields keep
            // their previous values.
            try
            {
                string[] l_values =
                    Decryptor.Decrypt("<DECRYPTION_KEY>", ClientCipher).Split(':');
                // Decrypted text "id:secret" gives two parts and fills both fields; text with no
                // colon or with two colons gives one or three parts and changes neither field.
                if (l_values.Length == 2)
                {
                    ClientID = l_values[0];
                    ClientSecret = l_values[1];
                }
            }
            catch
            {}
            return retVal;
        }
    }
}
