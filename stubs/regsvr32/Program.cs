// Stand-in for Windows' regsvr32 together with the COM server's self-registration, for running the
// SDK COM Switch under Mono: regsvr32.exe [/u] /s <dll>. The DLL's PE header says its bitness: a
// 32-bit (i386) DLL is registered as the InprocServer32 of the SDK's CLSID, a 64-bit (AMD64) one
// as the win64 entry of its type library. /u clears that value. Exit code 0 on success, 3 when
// the file is missing or is no PE file. Mono keeps the registry in the folder MONO_REGISTRY_PATH
// names.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

internal static class Program
{
    private const string Server32Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{006B0650-AF9A-4EE1-B18F-B5740004D7CE}\InprocServer32";
    private const string Server64Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\TypeLib\{81480671-9287-43D4-8A21-F0CB0157077F}\1.1\0\win64";
    private const int MachineI386 = 0x14C;
    private const int MachineAmd64 = 0x8664;

    private static int Main(string[] args)
    {
        string dllPath = args.LastOrDefault();
        int machine = ReadMachine(dllPath);
        string key = machine == MachineI386 ? Server32Key : machine == MachineAmd64 ? Server64Key : null;
        if (key == null)
        {
            return 3;
        }
        Registry.SetValue(key, "", args.Contains("/u") ? "" : dllPath);
        return 0;
    }

    /// <summary>
    /// The machine field of the PE header: the 2 bytes after the "PE\0\0" signature, whose offset
    /// is stored at 0x3C. 0 when the file is missing or has no PE header.
    /// </summary>
    private static int ReadMachine(string path)
    {
        if (!File.Exists(path))
        {
            return 0;
        }
        byte[] bytes = File.ReadAllBytes(path);
        if (bytes.Length < 0x40)
        {
            return 0;
        }
        int offset = BitConverter.ToInt32(bytes, 0x3C);
        if (offset < 0 || offset > bytes.Length - 6 || bytes[offset] != 'P' || bytes[offset + 1] != 'E' || bytes[offset + 2] != 0 || bytes[offset + 3] != 0)
        {
            return 0;
        }
        return BitConverter.ToUInt16(bytes, offset + 4);
    }
}
