/*
 * Runs Form1, which switches the registered server DLLs between two SDKs, against a registry
 * folder of its own. It checks which DLLs the form reports and registers. The static constructor
 * points MONO_REGISTRY_PATH at that folder and puts this assembly's folder first on PATH. Each
 * instance then builds a fresh program-files folder holding four DLL headers. A test seeds the
 * registry with SetRegistry, opens the form with Open and may click through Switch. It reads
 * results with Saved for values the form writes and with Registered for values regsvr32 writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using SDK_COM_Switch;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs Form1 with the regsvr32 stand-in (copied beside this assembly) in a registry folder of
    /// its own. Mono caches registry keys per process, so what regsvr32 writes is read from the
    /// registry folder's files.
    /// </summary>
    public class SDKCOMSwitchTests : IDisposable
    {
        /// <summary>
        /// Key paths relative to HKEY_LOCAL_MACHINE, shared by SetRegistry, Saved and Registered.
        /// </summary>
        private const string Server32Key = @"SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32";
        private const string Server64Key = @"SOFTWARE\Classes\TypeLib\{81480671-9287-43D4-8A21-F0CB0157077F}\1.1\0\win64";
        private const string OldKey = @"SOFTWARE\DRADEVIO\CA-S40";
        /// <summary>
        /// Static, so all tests in the process share one registry folder. SetRegistry rewrites all
        /// four seeded values, so each test starts from values it sets itself.
        /// </summary>
        private static readonly string RegistryFolder = NewFolder();

        private readonly string cai32;
        private readonly string cai64;
        private readonly string old32;
        private readonly string old64;
        private Form1 form;

        static SDKCOMSwitchTests()
        {
            // The static constructor runs before the first test, so the variable is set before any
            // registry access here. Putting the base directory first on PATH makes the regsvr32
            // copied there the one found.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", RegistryFolder);
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public SDKCOMSwitchTests()
        {
            // xUnit builds a new instance for each test, so every test gets its own
            // ProgramFiles(x86) folder and fresh DLLs. The cai paths keep backslashes, which
            // matches the paths the tests expect in messages and in the registry.
            string programFiles = NewFolder();
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", programFiles);
            cai32 = programFiles + @"\DRADEVIO\CA-S40\CA-SDK2\x86\lib\ca200srvr.dll";
            cai64 = programFiles + @"\DRADEVIO\CA-S40\CA-SDK2\x64\lib\ca200srvr.dll";
            old32 = Path.Combine(programFiles, "old32.dll");
            old64 = Path.Combine(programFiles, "old64.dll");
            // The 32 and 64 files get different machine values, so each header matches the bitness
            // given by its path and variable name.
            WriteDll(cai32, 0x14C);
            WriteDll(cai64, 0x8664);
            WriteDll(old32, 0x14C);
            WriteDll(old64, 0x8664);
        }

        public void Dispose()
        {
            // form is null when a test never opened it.
            form?.Dispose();
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A few bytes of PE header: the signature's offset at 0x3C, then "PE\0\0" and the machine.
        /// </summary>
        private static void WriteDll(string path, ushort machine)
        {
            // Backslashes become slashes so that the folders are created as nested directories on
            // a Unix file system.
            path = path.Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The 0x46 bytes end right after the machine field. The 0x40 stored at 0x3C points to
            // the signature, and 0x42 and 0x43 stay zero to complete PE\0\0. The machine value
            // goes little-endian into 0x44 and 0x45, so 0x8664 is written as 0x64 and then 0x86.
            byte[] bytes = new byte[0x46];
            bytes[0x3C] = 0x40;
            bytes[0x40] = (byte)'P';
            bytes[0x41] = (byte)'E';
            bytes[0x44] = (byte)machine;
            bytes[0x45] = (byte)(machine >> 8);
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Sets the registered servers and the saved older paths, and writes them out at once, so
        /// that no later flush of this process overwrites what regsvr32 writes.
        /// </summary>
        private static void SetRegistry(string server32, string server64, string saved32, string saved64)
        {
            // Registry.SetValue creates any missing key, and the empty value name sets the key's
            // default value.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Server32Key, "", server32);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Server64Key, "", server64);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + OldKey, "oldCASDK32", saved32);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + OldKey, "oldCASDK64", saved64);
            foreach (string key in new[] { Server32Key, Server64Key, OldKey })
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(key))
                {
                    registryKey.Flush();
                }
            }
        }

        private static string Saved(string name)
        {
            // The form writes these values in this process, so the registry API returns them.
            return (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + OldKey, name, null);
        }

        /// <summary>
        /// The registered server as the registry folder holds it, which regsvr32 wrote.
        /// </summary>
        private static string Registered(string key)
        {
            // The file path mirrors the key under LocalMachine, lowercased and with slashes. The
            // default value is the entry whose name attribute is empty, and Single fails if there
            // is none or more than one.
            string file = Path.Combine(RegistryFolder, "LocalMachine", key.Replace('\\', '/').ToLowerInvariant(), "values.xml");
            return XDocument.Load(file).Root.Elements("value").Single(value => (string)value.Attribute("name") == "").Value;
        }

        /// <summary>
        /// Runs the action and closes each message box it shows, returning their texts.
        /// </summary>
        private static List<string> Messages(Action action)
        {
            List<string> messages = new List<string>();
            List<Form> boxes = new List<Form>();
            // A Windows Forms timer ticks on the UI thread while the action pumps messages,
            // including inside a modal box's own loop. That lets it close a box the action is
            // still waiting on. boxes remembers the boxes already read, so a box that is still
            // closing is not read twice.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.GetType().Name == "MessageBoxForm" && !boxes.Contains(open)).ToList())
                    {
                        boxes.Add(box);
                        // The text is read from the box's private msgbox_text field by reflection.
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                // A box shown after the action returns is not caught, because the timer is
                // disposed when the using block ends.
                action();
            }
            return messages;
        }

        private List<string> Open()
        {
            form = new Form1();
            // The first Show raises Load, so the returned texts are the boxes shown while the form
            // loads.
            return Messages(form.Show);
        }

        private T Control<T>(string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        private string Label(string name)
        {
            return Control<Label>(name).Text;
        }

        private List<string> Switch(string sdkButton)
        {
            // Checking the radio button picks the target SDK. PerformClick on button1 then runs
            // the switch, and Messages captures its boxes.
            Control<RadioButton>(sdkButton).Checked = true;
            return Messages(Control<Button>("button1").PerformClick);
        }

        [Fact]
        public void LoadSavesTheOlderSdkPathsAndChecksItsButton()
        {
            // Both servers are the older DLLs and nothing is saved, so loading should save both
            // paths and show no box.
            SetRegistry(old32, old64, "", "");
            Assert.Empty(Open());
            Assert.Equal(old32, Saved("oldCASDK32"));
            Assert.Equal(old64, Saved("oldCASDK64"));
            Assert.True(Control<RadioButton>("ca310Button").Checked);
            Assert.True(Control<RadioButton>("ca310Button").Enabled && Control<Button>("button1").Enabled);
        }

        [Fact]
        public void LoadWithNoOlderPathOffersOnlyCaSdk2()
        {
            // Only the cai DLLs are registered and no older path is saved. The expected result is
            // one box with the ca31032BitNotFoundLabel text, with caiButton as the only choice.
            SetRegistry(cai32, cai64, "", "");
            List<string> messages = Open();
            Assert.Equal(new[] { Label("ca31032BitNotFoundLabel") }, messages);
            Assert.True(Control<RadioButton>("caiButton").Checked);
            Assert.False(Control<RadioButton>("ca310Button").Enabled);
            Assert.True(Control<Button>("button1").Enabled);
        }

        [Fact]
        public void LoadWithAServerOfNeitherSdkDisablesTheSwitch()
        {
            // A third file with the 32 machine value that is neither a cai DLL nor a saved older
            // DLL. Registering it should disable the switch and show the diffDllSetLabel text.
            string other = old32 + ".other";
            WriteDll(other, 0x14C);
            SetRegistry(other, old64, old32, old64);
            List<string> messages = Open();
            Assert.Equal(new[] { Label("diffDllSetLabel") }, messages);
            Assert.False(Control<RadioButton>("caiButton").Checked || Control<RadioButton>("ca310Button").Checked);
            Assert.False(Control<Button>("button1").Enabled);
        }

        [Fact]
        public void SwitchToCaSdk2RegistersBothDlls()
        {
            SetRegistry(old32, old64, old32, old64);
            Open();
            // The switch goes through regsvr32, so its result is read from the folder's files by
            // Registered.
            Assert.Equal(new[] { Label("regUpdatedLabel") }, Switch("caiButton"));
            Assert.Equal(cai32, Registered(Server32Key));
            Assert.Equal(cai64, Registered(Server64Key));
        }

        [Fact]
        public void SwitchToTheOlderSdkRegistersItsDlls()
        {
            SetRegistry(cai32, cai64, old32, old64);
            Open();
            Assert.True(Control<RadioButton>("caiButton").Checked);
            Assert.Equal(new[] { Label("regUpdatedLabel") }, Switch("ca310Button"));
            Assert.Equal(old32, Registered(Server32Key));
            Assert.Equal(old64, Registered(Server64Key));
        }

        [Fact]
        public void OlderSdkWithout64BitDllUnregistersCaSdk2ThereAndSwitchingBackRegistersIt()
        {
            // The saved older SDK has no 64-bit DLL, since saved64 is empty, while the cai 64-bit
            // server is registered. Loading still checks ca310Button.
            SetRegistry(old32, cai64, old32, "");
            Assert.Empty(Open());
            Assert.True(Control<RadioButton>("ca310Button").Checked);

            // Switching to the older SDK sets the 64-bit server to an empty value rather than
            // keeping cai64. Switching back restores both cai DLLs.
            Assert.Equal(new[] { Label("regUpdatedLabel") }, Switch("ca310Button"));
            Assert.Equal(old32, Registered(Server32Key));
            Assert.Equal("", Registered(Server64Key));

            Assert.Equal(new[] { Label("regUpdatedLabel") }, Switch("caiButton"));
            Assert.Equal(cai32, Registered(Server32Key));
            Assert.Equal(cai64, Registered(Server64Key));
        }

        [Fact]
        public void MissingDllFileStopsTheSwitch()
        {
            SetRegistry(old32, old64, old32, old64);
            Open();
            // The slash form deletes the file that WriteDll created. The expected box still shows
            // the backslash path and is followed by the regfail text, and the registry keeps the
            // older DLLs.
            File.Delete(cai64.Replace('\\', '/'));
            Assert.Equal(new[] { Label("sdk64filemissing") + " " + cai64, Label("regfail") }, Switch("caiButton"));
            Assert.Equal(old32, Registered(Server32Key));
            Assert.Equal(old64, Registered(Server64Key));
        }
    }
}
