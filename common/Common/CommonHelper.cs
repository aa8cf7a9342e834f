using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Helpers shared by the connectors: property containers, navigation in the configuration and
    /// the encryption of connection strings.
    /// </summary>
    public class CommonHelper
    {
        #region Constants

        /// <summary>
        /// Name of the link from a configuration to its connection list.
        /// </summary>
        private const string ConnectionListLink = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList";

        /// <summary>
        /// The first project version that stores connection strings encrypted.
        /// </summary>
        private const string EncryptedMinimumVersion = "7.5";

        /// <summary>
        /// Pass phrase from which the key of the connection-string encryption is derived.
        /// </summary>
        private const string EncryptionPassPhrase = "Siemens.Welrator.Hmi.WinCCIDB";

        #endregion

        #region Fields

        private static readonly CommonHelper m_SingletonInstance = new CommonHelper();

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor: use SingletonInstance.
        /// </summary>
        private CommonHelper()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The one instance.
        /// </summary>
        public static CommonHelper SingletonInstance
        {
            get { return m_SingletonInstance; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the property container of a core object, or null.
        /// </summary>
        /// <param name="coreObject">The core object</param>
        /// <returns>Its property container</returns>
        public IPropertyContainer RetrievePropertyContainer(ICoreObject coreObject)
        {
            return coreObject as IPropertyContainer;
        }

        /// <summary>
        /// Returns the settings that a connection belongs to.
        /// </summary>
        /// <param name="connection">A provider or consumer connection</param>
        /// <returns>The settings object, or null</returns>
        public ICoreObject SettingsFromConnection(ICoreObject connection)
        {
            return connection == null ? null : connection.GetParent();
        }

        /// <summary>
        /// Returns the provider configuration beside the given settings.
        /// </summary>
        /// <param name="settings">The settings object</param>
        /// <returns>The provider configuration, or null</returns>
        public ICoreObject ProviderConfigFromSettings(ICoreObject settings)
        {
            return ConfigurationFromSettings(settings, false);
        }

        /// <summary>
        /// Returns the consumer configuration of a consumer connection or of its settings.
        /// </summary>
        /// <param name="connectionOrSettings">A consumer connection or the settings object</param>
        /// <returns>The consumer configuration, or null</returns>
        public ICoreObject ConsumerConfigFromConsumerConnection(ICoreObject connectionOrSettings)
        {
            if (connectionOrSettings == null)
            {
                return null;
            }
            bool isSettings = connectionOrSettings.GetAttributeSet(typeof(ISettingsData), false) != null;
            return ConfigurationFromSettings(isSettings ? connectionOrSettings : connectionOrSettings.GetParent(), true);
        }

        /// <summary>
        /// Returns the connection list of the configuration that the settings belong to.
        /// </summary>
        /// <param name="settings">The settings object</param>
        /// <returns>The connections, or null</returns>
        public ICoreObjectCollection ConnectionsFromSettings(ICoreObject settings)
        {
            if (settings == null || settings.GetParent() == null)
            {
                return null;
            }
            return settings.GetParent().GetLinkedObject(ConnectionListLink, (GetLinkedObjectsFlags)11) as ICoreObjectCollection;
        }

        /// <summary>
        /// Encrypts a connection string for the export.
        /// </summary>
        /// <param name="plainText">The connection string</param>
        /// <returns>The encrypted string, Base64 encoded</returns>
        public string EncryptString(string plainText)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Decrypts a connection string encrypted by EncryptString.
        /// </summary>
        /// <param name="encryptedText">The encrypted string, Base64 encoded</param>
        /// <returns>The connection string</returns>
        public string DecryptString(string encryptedText)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor())
            {
                byte[] encrypted = Convert.FromBase64String(encryptedText ?? string.Empty);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));
            }
        }

        /// <summary>
        /// Tells whether a project of the given version stores its connection strings encrypted.
        /// </summary>
        /// <param name="version">The project version, e.g. "V7.5"</param>
        /// <returns>true from EncryptedMinimumVersion on</returns>
        public static bool CheckEncryptedVersion(string version)
        {
            Version projectVersion;
            return Version.TryParse((version ?? string.Empty).TrimStart('V', 'v'), out projectVersion)
                && projectVersion >= new Version(EncryptedMinimumVersion);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the configuration object (provider or consumer) beside the settings.
        /// The consumer configuration is the one that carries IDoInsert.
        /// </summary>
        private static ICoreObject ConfigurationFromSettings(ICoreObject settings, bool isConsumer)
        {
            ICoreObjectCollection configuration = settings == null ? null : settings.GetParent() as ICoreObjectCollection;
            if (configuration == null)
            {
                return null;
            }
            return configuration.FirstOrDefault(child => child.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) != null
                && (child.GetAttributeSet(typeof(IDoInsert), false) != null) == isConsumer);
        }

        /// <summary>
        /// Creates the cipher with the key and IV derived from the pass phrase, so that the same string
        /// always gives the same export.
        /// </summary>
        private static SymmetricAlgorithm CreateAlgorithm()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(EncryptionPassPhrase, Encoding.UTF8.GetBytes("WinCCIDB-UA"), 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        #endregion
    }
}
