/*
 * Registers a crafting planner with the game's plugin host, gives the host a Windows Forms UI, and
 * turns a Base64 payload and a password into plaintext. The host calls Initialize, which builds
 * the UI wrapper and its form; GetPluginUI returns null until then. The UI wrapper takes its sizes
 * from the form it owns. CryptoHelper keeps no state apart from its two static fields.
 */
using System;
using System.Drawing;
using System.Text;
using VoK.Sdk.Plugins;
using System.Windows.Forms;
using VoK.Sdk.Ddo;
using Newtonsoft.Json;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using VoK.Sdk.Ddo.Enums;
using System.Runtime.InteropServices;
using VoK.Sdk;
using VoK.Sdk.Ddo.Models;

namespace LGS
{       
    public class CraftingWizardPlugin : IDdoPlugin
    {
        Guid _pluginId = Guid.Parse("5c6316ac-778a-4448-9f2d-c7044999f130");
        /// <summary>
        /// A new key is made for each plugin instance, while PluginId stays the same on every run.
        /// </summary>
        string _pluginKey = Guid.NewGuid().ToString();
        private IDdoGameDataProvider _dataProvider;
        private CraftingWizardPluginUI _pluginUI;
        private string _dataPath;

        [DllImport("kernel32", EntryPoint = "AllocConsole")]
        private static extern bool AllocConsole();

        public string Name => "LGS";
        public string Description => "Legendary Green Steel Crafting Planner.";
        public string Author => "CalnoNor";
        public Version Version => GetType().Assembly.GetName().Version;
        public Version MinimumVersion() => new Version("2.0.0.0");
        public Guid PluginId => _pluginId;
        public string PluginKey => _pluginKey;
        public GameId Game => GameId.DDONA;
        internal string DataPath => _dataPath;

        public CraftingWizardPlugin()
        {
        }

        public IPluginUI GetPluginUI()
        {
            return _pluginUI;
        }

        public void Initialize(IDdoGameDataProvider dataProvider, string dataPath)
        {
            _dataProvider = dataProvider;
            _dataPath = dataPath;
            // The UI and its form are created here, so Initialize must run before the host asks
            // for the UI.
            _pluginUI = new CraftingWizardPluginUI(this, dataProvider);
        }

        public void Terminate()
        {
            
        }
    }

    public class CraftingWizardPluginUI : IPluginUI
    {
        private CraftingWizardForm _form;

        public CraftingWizardPluginUI(CraftingWizardPlugin plugin, IDdoGameDataProvider dataProvider)
        {
            _form = new CraftingWizardForm(plugin, dataProvider);
        }

        public float? FocusedOpacity => 1f;

        /// <summary>
        /// Each read opens the embedded resource stream again and builds a new Image.
        /// </summary>
        public Image ToolbarImage => Image.FromStream(Assembly.GetAssembly(typeof(CraftingWizardPluginUI)).GetManifestResourceStream("VoK.LGS.Images.LGS.png"));

        public bool EnabledInCharacterSelection => true;

        public object UserInterfaceForm => _form;

        public bool CanResize() => true;

        public Tuple<int, int> MinSize => new Tuple<int, int>(_form.MinimumSize.Width, _form.MinimumSize.Height);

        public Tuple<int, int> InitialSize() => new Tuple<int, int>(_form.Width, _form.Height);
    }

    internal class CryptoHelper
    {
        private static readonly string _initVector = "pz4k82m6l2azl49x";
        private static readonly int _keySize = 256;
#pragma warning disable CS8602
        public static string Decrypt(string payload, string password)
        {
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(_initVector);
            byte[] encrypted = Convert.FromBase64String(payload);

            // The key comes from the password with no salt, so the same password always gives the
            // same key; 256 / 8 gives a 32-byte AES key.
            byte[] key = new PasswordDeriveBytes(password, null).GetBytes(_keySize / 8);

            Aes alg = Aes.Create();
            alg.Mode = CipherMode.CBC;

            // The UTF-8 bytes of the fixed string are the CBC initialization vector.
            ICryptoTransform decryptor = alg.CreateDecryptor(key, initVectorBytes);

            MemoryStream msDecrypt = new MemoryStream(encrypted);
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            // CBC plaintext is never longer than its ciphertext, so a buffer of the ciphertext's
            // length always holds it.
            byte[] decrypted = new byte[encrypted.Length];

            int totalRead = 0;

            // Read can return fewer bytes than asked for, so the loop runs until the buffer is
            // full or Read returns 0 at the end of the stream; totalRead counts the bytes filled.
            while (totalRead < decrypted.Length)
            {
                int bytesRead = csDecrypt.Read(decrypted, totalRead, decrypted.Length - totalRead);

                if (bytesRead == 0)
                {
                    break;
                }
                totalRead += bytesRead;
            }

            msDecrypt.Close();
            csDecrypt.Close();

            // Only the totalRead bytes actually read are decoded, which drops the unused tail of the
            // buffer.
            return Encoding.UTF8.GetString(decrypted, 0, totalRead);
        }
#pragma warning restore
    }
}
