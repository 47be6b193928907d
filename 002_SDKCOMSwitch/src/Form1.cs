/*
 * Lets the user switch which of two SDK COM server DLLs, the ca310 one or the cai one, is
 * registered on the machine. Form1_Load builds the cai paths from fixed Program Files folders,
 * recovers the ca310 paths from the oldCASDK32 and oldCASDK64 values under HKLM or, failing that,
 * from the currently registered server, and saves them there. It then checks the radio button that
 * matches the registered server. The fields it fills (paths, os64, oldAvailable, the missing-DLL
 * flags, loaded) are read later by button1_Click, which checks that the files exist and calls
 * Program.Register_Dll and Program.Unregister_Dll. Paths are always compared in short form and
 * upper case, so two spellings of one file match.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// 
/// Requires the Program.cs file for the following functions found below:
/// Register_Dll
/// Unregister_Dll
/// 
/// Requires Windows.Forms
/// 
/// </summary>

namespace SDK_COM_Switch
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ca310 paths as read from the registry, their short form, and the upper-cased short form
        /// used in every comparison. On a 32-bit OS the fallback in Form1_Load replaces the long
        /// field with the short form as well.
        /// </summary>
        private string ca31032RegistryPath;
        private string ca31064RegistryPath;
        private string ca31032RegistryPathUpper;
        private string ca31064RegistryPathUpper;
        private string ca31032RegistryPathShort;
        private string ca31064RegistryPathShort;

        /// <summary>
        /// cai paths, built in Form1_Load by joining CAIX32PATH or CAIX64PATH with CASDK2DLLNAME,
        /// and kept in the same three forms as the ca310 ones.
        /// </summary>
        private string cai32RegistryPath;
        private string cai64RegistryPath;
        private string cai32RegistryPathUpper;
        private string cai64RegistryPathUpper;
        private string cai32RegistryPathShort;
        private string cai64RegistryPathShort;

        private const string CASDK2DLLNAME = "ca200srvr.dll";

        /// <summary>
        /// Copy of the registrationError label text, taken in the constructor; being static, it can
        /// be read without a form instance.
        /// </summary>
        public static string errorReg = "";
        /// <summary>
        /// False while Form1_Load runs, so the CheckedChanged handlers, which fire when load code
        /// sets Checked, leave button1 alone until load has finished.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Whether the ca310 choice can be offered; if it is still false at the end of load,
        /// ca310Button is disabled and caiButton is forced on.
        /// </summary>
        private bool oldAvailable;
        private bool os64;

        /// <summary>
        /// Set only on a 64-bit OS when a ca310 path is known for just one bitness; button1_Click
        /// then skips that side's file check and registration and unregisters the cai DLL of that
        /// bitness instead.
        /// </summary>
        private bool ca310x64DLLMissing;
        private bool ca310x86DLLMissing;

        /// <summary>
        /// Both folders end in a backslash so the DLL name can be appended directly; on a 32-bit OS
        /// Form1_Load rebuilds the x86 path from %PROGRAMFILES%.
        /// </summary>
        private string CAIX64PATH = Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%") + @"\DRADEVIO\CA-S40\CA-SDK2\x64\lib\";
        private string CAIX32PATH = Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%") + @"\DRADEVIO\CA-S40\CA-SDK2\x86\lib\";

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetShortPathNameW([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string path,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] StringBuilder shortPath, int shortPathLength);
        

        private const int MAX_PATH = 260;

        /// <summary>
        /// Returns the 8.3 short form of a path, so the same file reached through a long or a short
        /// spelling compares equal once upper-cased. The buffer holds MAX_PATH (260) characters; a
        /// path that can't be shortened, a missing file or one too long for it, is returned as it is.
        /// </summary>
        private static string GetShortPath(string path)
        {
            var shortPath = new StringBuilder(MAX_PATH);
            int length = GetShortPathNameW(path, shortPath, MAX_PATH);
            if (length == 0 || length >= MAX_PATH)
            {
                return path;
            }

            return shortPath.ToString();
        }
                
        /// <summary>
        /// InitializeComponent must run first, because the label's text is only set when resources
        /// are applied there.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            errorReg = registrationError.Text;
        }

        /// <summary>
        /// Runs once when the form loads and decides the starting selection. Every flag and path is
        /// reset first because later steps only ever set them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            ca310x64DLLMissing = false;
            ca310x86DLLMissing = false;

            bool dllMismatch = false;

            loaded = false;
            // Despite their names, these flags turn true when a ca310 path of that bitness is
            // known; the check after the two OS branches reads them.
            Boolean cai32Exists = false;
            Boolean cai64Exists = false;

            ca31032RegistryPath = "";
            ca31064RegistryPath = "";

            ca31032RegistryPathUpper = "";
            ca31064RegistryPathUpper = "";

            cai32RegistryPath = "";
            cai64RegistryPath = "";

            cai32RegistryPathUpper = "";
            cai64RegistryPathUpper = "";

            object objValue;

            // Key under HKLM that stores the saved ca310 paths in the values oldCASDK32 and
            // oldCASDK64.
            const string softwareKey = @"SOFTWARE\DRADEVIO\CA-S40\"; //CA-SDK COM/CLSID/Path Location.

            bool backup32NotFound = false;
            bool backup64NotFound = false;

            // Decides whether any 64-bit lookups, checks and registrations happen at all.
            os64 = Environment.Is64BitOperatingSystem;

            // On a 32-bit OS the x86 library folder is under %PROGRAMFILES% rather than
            // %ProgramFiles(x86)%.
            if (!os64)
            {
                CAIX32PATH = Environment.ExpandEnvironmentVariables("%PROGRAMFILES%") + @"\DRADEVIO\CA-S40\CA-SDK2\x86\lib\";
            }

            oldAvailable = true;

            String pathRet;
            String pathTest = "";
            
            // The cai paths are built before any lookup because the later steps compare registry
            // paths against their upper-cased short forms. For a file that doesn't exist
            // GetShortPath returns the long path unchanged, so such a comparison matches only a
            // registered path spelled the same long way.
            cai32RegistryPath = CAIX32PATH + CASDK2DLLNAME;
            cai64RegistryPath = CAIX64PATH + CASDK2DLLNAME;

            cai32RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(cai32RegistryPath);
            cai64RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(cai64RegistryPath);

            cai32RegistryPathUpper = cai32RegistryPathShort.ToUpper();
            cai64RegistryPathUpper = cai64RegistryPathShort.ToUpper();

            if (os64)
            {
                //lookup oldCASDK value if it exists in registry.
                

                objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", "");
                // Registry.GetValue returns null when the key is missing and the default "" when
                // only the value is missing; both leave the path empty and the exists flag false.
                if (objValue == null)
                {
                    ca31032RegistryPath = "";
                }
                else if (!(objValue.ToString()).Equals(""))
                {
                    cai32Exists = true;
                    ca31032RegistryPath = objValue.ToString();
                    ca31032RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(ca31032RegistryPath);
                    ca31032RegistryPathUpper = ca31032RegistryPathShort.ToUpper();
                }

                objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK64", "");
                if (objValue == null)
                {
                    ca31064RegistryPath = "";
                }
                else if (!(objValue.ToString()).Equals(""))
                {
                    cai64Exists = true;
                    ca31064RegistryPath = objValue.ToString();
                    ca31064RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(ca31064RegistryPath);
                    ca31064RegistryPathUpper = ca31064RegistryPathShort.ToUpper();
                }

                //Copy the CA310 x64 DLL installation path from the registry into a string and convert to upper case.
                if ((ca31032RegistryPath == "") || (ca31064RegistryPath == ""))
                {
                    pathTest = "";
                    // The default value of this COM class's InprocServer32 key is the path of the
                    // DLL currently registered as its server.
                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                    }
                    pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                    pathRet = pathTest.ToUpper();

                    // If the registered 32-bit server is already the cai DLL, no ca310 path can be
                    // recovered, so the backup counts as not found and ca310 is not offered.
                    // Otherwise the registered path is saved as oldCASDK32; an empty path is saved
                    // too, but is also flagged as not found.
                    if ((pathRet).Equals(cai32RegistryPathUpper) && (ca31032RegistryPath == ""))
                    {
                        backup32NotFound = true;
                        oldAvailable = false;
                    }
                    else if(ca31032RegistryPath == "")
                    {
                        if (pathTest.Equals(""))
                        {
                            backup32NotFound = true;
                            oldAvailable = false;
                        }

                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", pathTest);
                        ca31032RegistryPath = pathTest;
                    }

                    ca31032RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(ca31032RegistryPath);
                    ca31032RegistryPathUpper = ca31032RegistryPathShort.ToUpper();

                    if (!(ca31032RegistryPathUpper).Equals(""))
                    {
                        cai32Exists = true;
                    }

                    objValue = "";
                    // The 64-bit ca310 path is taken from the type library's win64 value rather
                    // than from the class key. A match with either cai path means no ca310 64-bit
                    // backup exists.
                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{81480671-9287-43D4-8A21-F0CB0157077F}\1.1\0\win64", "", "");
                    pathTest = "";
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                    }
                    else { pathTest = ""; }

                    pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                    pathRet = pathTest;
                    pathRet = pathRet.ToUpper();


                    // Example: if that value shortens and upper-cases to the same string as
                    // cai64RegistryPathUpper and oldCASDK64 was empty, backup64NotFound and
                    // oldAvailable become true and false, and nothing is written.
                    if (((pathRet).Equals(cai64RegistryPathUpper) || (pathRet).Equals(cai32RegistryPathUpper)) && (ca31064RegistryPath == ""))
                    {
                        backup64NotFound = true;
                        oldAvailable = false;
                    }
                    else if (ca31064RegistryPath == "")
                    {
                        if (pathTest.Equals(""))
                        {
                            backup64NotFound = true;
                            oldAvailable = false;
                        }
                        else { cai64Exists = true; }

                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK64", pathTest);
                        ca31064RegistryPath = pathTest;
                    }
                }

                // Picks the starting selection by comparing the registered 32-bit server with the
                // ca310 and cai 32-bit paths; the 64-bit state read below does not change which
                // button is checked.
                objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");

                if (objValue != null)
                {
                    pathTest = objValue.ToString();
                    pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                } else { pathTest = ""; }

                pathRet = pathTest.ToUpper();

                //Strings are converted to upper case for comparison purposes.
                if (ca31032RegistryPathUpper.Equals(pathRet))
                {
                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{81480671-9287-43D4-8A21-F0CB0157077F}\1.1\0\win64", "", "");
                    pathTest = "";
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                        pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                    }


                    if (ca31064RegistryPathUpper.Equals(""))
                    {
                        ca310Button.Checked = true;
                    }
                    else
                    {
                        ca310Button.Checked = true;
                    }
                }
                else if (cai32RegistryPathUpper.Equals(pathRet))
                {
                    caiButton.Checked = true;
                }

                // A known ca310 path whose exists flag was never set is written back to the
                // registry, and ca310 is selected.
                if(!ca31032RegistryPath.Equals("") && !cai32Exists)
                {
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", ca31032RegistryPath);
                    ca310Button.Checked = true;
                }

                if (!ca31064RegistryPath.Equals("") && !cai64Exists)
                {
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK64", ca31064RegistryPath);
                    ca310Button.Checked = true;
                }


                if (dllMismatch)
                {
                    MessageBox.Show(dllMismatchLabel.Text);
                }
                else if (!caiButton.Checked && !ca310Button.Checked)
                {
                    MessageBox.Show(diffDllSetLabel.Text);
                    button1.Enabled = false;
                }

                // The not-found message is shown only when neither bitness of ca310 could be
                // recovered.
                if(backup32NotFound && backup64NotFound)
                {
                    MessageBox.Show(ca31032BitNotFoundLabel.Text);
                }
            }
            else
            {
                //lookup oldCASDK value if it exists in registry.
                objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", "");
                if (objValue == null)
                {
                    ca31032RegistryPath = "";
                }
                else if (!(objValue.ToString()).Equals(""))
                {
                    cai32Exists = true;
                    ca31032RegistryPath = objValue.ToString();
                    ca31032RegistryPathShort = SDK_COM_Switch.Form1.GetShortPath(ca31032RegistryPath);
                    ca31032RegistryPathUpper = ca31032RegistryPathShort.ToUpper();
                }

                if (ca31032RegistryPath == "")
                {
                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                    }
                    else { pathTest = ""; }
                    pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                    pathRet = pathTest.ToUpper();

                    //Copy the CA310 x86 DLL installation path from the registry into a string and convert to upper case.

                    if (pathRet.Equals(cai32RegistryPathUpper))
                    {
                        MessageBox.Show(ca31032BitNotFoundLabel.Text);
                        oldAvailable = false;
                    }
                    else if (pathRet.Equals(""))
                    {
                        MessageBox.Show(ca31032BitNotFoundLabel.Text);
                        oldAvailable = false;
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", pathTest);
                        ca31032RegistryPath = pathTest;
                    }
                    else
                    {
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", pathTest);
                        ca310Button.Checked = true;
                        ca31032RegistryPath = pathTest;
                    }

                    // In this branch the long-form field itself is replaced by the short form, so
                    // button1_Click later registers the short path.
                    ca31032RegistryPath = SDK_COM_Switch.Form1.GetShortPath(ca31032RegistryPath);
                    ca31032RegistryPathUpper = ca31032RegistryPath.ToUpper();
                }
                
                objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");
                if (objValue != null)
                {
                    pathTest = objValue.ToString();
                } else { pathTest = ""; }
                pathTest = SDK_COM_Switch.Form1.GetShortPath(pathTest);
                pathRet = pathTest.ToUpper();

                //Strings are converted to upper case for comparison purposes.
                if (ca31032RegistryPathUpper.Equals(pathRet))
                {
                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                    } else { pathTest = ""; }

                    ca310Button.Checked = true;
                }
                else if (cai32RegistryPathUpper.Equals(pathRet))
                {

                    objValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32", "", "");
                    if (objValue != null)
                    {
                        pathTest = objValue.ToString();
                    } else { pathTest = ""; }

                    pathRet = pathTest.ToUpper();
                    caiButton.Checked = true;
                }

                if (!ca31032RegistryPath.Equals("") && !cai32Exists)
                {
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + softwareKey, "oldCASDK32", ca31032RegistryPath);
                    cai32Exists = true;
                }

                if (!caiButton.Checked && !ca310Button.Checked)
                {
                    MessageBox.Show(diffDllSetLabel.Text);
                    button1.Enabled = false;
                }
            }

            // On a 64-bit OS, ca310 stays available when only one bitness was found, with the
            // other side flagged as missing. Example: oldCASDK32 holds a path, oldCASDK64 is empty
            // and the win64 value is empty; then backup64NotFound is set, oldAvailable is false,
            // cai32Exists is true and cai64Exists is false, so oldAvailable goes back to true and
            // ca310x64DLLMissing is set.
            if(os64 && !oldAvailable && cai32Exists && !cai64Exists)
            {
                oldAvailable = true;
                ca310x64DLLMissing = true;
            }
            else if(os64 && !oldAvailable && cai64Exists && !cai32Exists)
            {
                oldAvailable = true;
                ca310x86DLLMissing = true;
            }

            // Without a usable ca310 path, only cai can be chosen.
            if (!oldAvailable)
            {
                ca310Button.Enabled = false;
                caiButton.Checked = true;
            }

            // Re-enables the button if load disabled it and a selection was forced afterwards, for
            // example by the step above.
            if (caiButton.Checked || ca310Button.Checked) { button1.Enabled = true; }

            loaded = true;
        }

        /// <summary>
        /// Applies the chosen version: it picks the path pair, checks that the files exist,
        /// registers the 64-bit DLL and then the 32-bit one, and finally reports either failure or
        /// success.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool testFail = false;
            String dllPath;
            String dllPath64;

            if (caiButton.Checked)
            {
                dllPath = cai32RegistryPath;
                dllPath64 = cai64RegistryPath;
            }
            else
            {
                dllPath = ca31032RegistryPath;
                dllPath64 = ca31064RegistryPath;
            }

            bool pass32 = true;
            bool pass64 = true;

            if (os64)
            {
                // The 64-bit file is checked unless ca310 is chosen and has no 64-bit DLL.
                if (caiButton.Checked || !ca310x64DLLMissing)
                {               
                    dllPath64.Replace("\\", "\\\\");
                    if (!File.Exists(dllPath64))
                    {
                        testFail = true;
                        pass64 = false;
                        MessageBox.Show(sdk64filemissing.Text + " " + dllPath64);
                    }
                }
            }

            dllPath.Replace("\\", "\\\\");
            // Likewise, the 32-bit check is skipped when ca310 is chosen and has no 32-bit DLL, so
            // pass32 stays true even if that path is empty.
            if (caiButton.Checked || !ca310x86DLLMissing)
            {
                if (!File.Exists(dllPath))
                {
                    pass32 = false;
                    testFail = true;
                    MessageBox.Show(sdk32filemissing.Text + " " + dllPath);
                }
            }


            // Older SDK without a 64-bit DLL: once its 32-bit file is found, the newer 64-bit
            // server is unregistered so it is not left registered on that side.
            if (os64 && !caiButton.Checked && ca310x64DLLMissing && pass32)
            {
                Program.Unregister_Dll(cai64RegistryPathShort);
            }

            // On a 64-bit OS nothing is registered unless both file checks passed. A true return
            // from Register_Dll is treated as a failure.
            if (os64 & pass64 & pass32)
            {
                bool successReg64 = caiButton.Checked || !ca310x64DLLMissing;
                if (successReg64)
                {
                    if (Program.Register_Dll(dllPath64, false))
                    {
                        MessageBox.Show(registrationError.Text + " " + dllPath64);
                        testFail = true;
                    }
                }
            }

            if (pass32)
            {
                // When the 64-bit check failed, the 32-bit side is left as it is, so the two sides
                // are not switched to different versions.
                if (os64 && !pass64)
                {
                    //don't do 32 bit registration
                }
                else
                {
                    // ca310 without a 32-bit DLL: the cai 32-bit server is unregistered instead of
                    // registering anything on that side.
                    if (os64 && ca310x86DLLMissing && !caiButton.Checked)
                    {
                        Program.Unregister_Dll(cai32RegistryPathShort);
                    }
                    else if (Program.Register_Dll(dllPath, false))
                    {
                        testFail = true;
                        MessageBox.Show(registrationError.Text + " " + dllPath);
                    }
                }
            }
            

            // A single summary message follows any per-file messages already shown.
            if (testFail)
            {
                MessageBox.Show(regfail.Text);
            }
            else
            {
                MessageBox.Show(regUpdatedLabel.Text);
            }
        }

        /// <summary>
        /// Once load has finished, any change of selection re-enables button1, which load may have
        /// disabled when the registered server matched neither version.
        /// </summary>
        private void caiButton_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && !button1.Enabled)
            {
                button1.Enabled = true;
            }
        }

        /// <summary>
        /// Same rule as the cai handler, so selecting either version makes the switch available
        /// again.
        /// </summary>
        private void ca310Button_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded && !button1.Enabled)
            {
                button1.Enabled = true;
            }
        }
    }
}
