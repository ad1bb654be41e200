// Stand-in for Windows' reg.exe, which Linux lacks: it does only the LOAD, ADD and UNLOAD calls the
// program makes, plus ADD of string values to seed a profile list. Keys outside a loaded hive go to
// Mono's registry; a loaded hive is this stand-in's own plain text file, one line a key
// ("<path>") or a value ("<path>\t<name>\t<type>\t<data>"), paths relative to the hive's root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace RegStandIn
{
    internal static class Program
    {
        #region Constants

        /// <summary>
        /// File in a mount folder that holds the path of the loaded hive file.
        /// </summary>
        private const string HiveFileRecord = "hive.path";

        #endregion

        #region Methods

        private static int Main(string[] args)
        {
            try
            {
                string operation = args[0].ToUpperInvariant();
                string[] key = SplitKey(args[1]);

                if (operation == "LOAD")
                {
                    Load(key, args[2]);
                }
                else if (operation == "UNLOAD")
                {
                    Unload(key);
                }
                else if (operation == "ADD")
                {
                    Add(key, Option(args, "/v"), Option(args, "/t") ?? "REG_SZ", Option(args, "/d") ?? string.Empty);
                }
                else
                {
                    throw new ArgumentException("Operazione non valida: " + args[0]);
                }

                return (0);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ERRORE: " + ex.Message);

                return (1);
            }
        }

        /// <summary>
        /// Splits "HKLM\A\B" into its root, "HKLM", and the path below it, "A\B".
        /// </summary>
        private static string[] SplitKey(string key)
        {
            string[] parts = key.Split(new[] { '\\' }, 2);
            string root = parts[0].ToUpperInvariant();

            if (root == "HKEY_LOCAL_MACHINE")
            {
                root = "HKLM";
            }

            if (root != "HKLM" && root != "HKCU")
            {
                throw new ArgumentException("Chiave non valida: " + key);
            }

            return (new[] { root, parts.Length > 1 ? parts[1].Trim('\\') : string.Empty });
        }

        private static string Option(string[] args, string name)
        {
            int index = Array.FindIndex(args, arg => string.Equals(arg, name, StringComparison.OrdinalIgnoreCase));

            return ((index >= 0 && index + 1 < args.Length) ? args[index + 1] : null);
        }

        /// <summary>
        /// Mono's machine store, where each HKLM key is a folder under "LocalMachine".
        /// </summary>
        private static string LocalMachineFolder()
        {
            string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");

            if (string.IsNullOrEmpty(store))
            {
                string configFolder = Path.GetDirectoryName(RuntimeEnvironment.SystemConfigurationFile);
                store = Path.Combine(Path.GetDirectoryName(configFolder), "registry");
            }

            return (Path.Combine(store, "LocalMachine"));
        }

        /// <summary>
        /// The mount folder of a hive loaded as HKLM\name; Mono lists it among the HKLM subkeys
        /// with its case kept.
        /// </summary>
        private static string MountFolder(string name)
        {
            if (name.Length == 0 || name.Contains("\\"))
            {
                throw new ArgumentException("Nome di hive non valido: " + name);
            }

            return (Path.Combine(LocalMachineFolder(), name));
        }

        private static void Load(string[] key, string hiveFile)
        {
            string mountFolder = MountFolder(key[1]);

            if (key[0] != "HKLM" || !File.Exists(hiveFile) || Directory.Exists(mountFolder))
            {
                throw new InvalidOperationException("Impossibile caricare " + hiveFile + " in " + key[1]);
            }

            Directory.CreateDirectory(mountFolder);
            File.WriteAllText(Path.Combine(mountFolder, HiveFileRecord), Path.GetFullPath(hiveFile));
        }

        private static void Unload(string[] key)
        {
            string mountFolder = MountFolder(key[1]);

            if (key[0] != "HKLM" || !File.Exists(Path.Combine(mountFolder, HiveFileRecord)))
            {
                throw new InvalidOperationException("Hive non caricato: " + key[1]);
            }

            Directory.Delete(mountFolder, true);
        }

        private static void Add(string[] key, string valueName, string kind, string data)
        {
            object value;
            RegistryValueKind valueKind;

            if (string.Equals(kind, "REG_DWORD", StringComparison.OrdinalIgnoreCase))
            {
                // As reg.exe reads it: hex after "0x", else decimal.
                value = unchecked((int)(data.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? Convert.ToUInt32(data.Substring(2), 16)
                    : uint.Parse(data)));
                valueKind = RegistryValueKind.DWord;
            }
            else if (string.Equals(kind, "REG_SZ", StringComparison.OrdinalIgnoreCase))
            {
                value = data;
                valueKind = RegistryValueKind.String;
            }
            else if (string.Equals(kind, "REG_EXPAND_SZ", StringComparison.OrdinalIgnoreCase))
            {
                value = data;
                valueKind = RegistryValueKind.ExpandString;
            }
            else
            {
                throw new ArgumentException("Tipo non valido: " + kind);
            }

            string[] hive = key[1].Split(new[] { '\\' }, 2);
            string hiveRecord = key[0] == "HKLM" && hive[0].Length > 0 ? Path.Combine(MountFolder(hive[0]), HiveFileRecord) : null;

            if (hiveRecord != null && File.Exists(hiveRecord))
            {
                AddToHiveFile(File.ReadAllText(hiveRecord), hive.Length > 1 ? hive[1] : string.Empty, valueName, kind.ToUpperInvariant(), value);
            }
            else
            {
                RegistryKey root = key[0] == "HKLM" ? Registry.LocalMachine : Registry.CurrentUser;

                using (RegistryKey registryKey = root.CreateSubKey(key[1]))
                {
                    if (valueName != null)
                    {
                        registryKey.SetValue(valueName, value, valueKind);
                    }
                }
            }
        }

        private static void AddToHiveFile(string hiveFile, string path, string valueName, string kind, object value)
        {
            List<string> lines = File.ReadAllLines(hiveFile).ToList();

            if (!lines.Any(line => string.Equals(line, path, StringComparison.OrdinalIgnoreCase)))
            {
                lines.Add(path);
            }

            if (valueName != null)
            {
                string prefix = path + "\t" + valueName + "\t";

                lines.RemoveAll(line => line.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
                lines.Add(prefix + kind + "\t" + value);
            }

            File.WriteAllLines(hiveFile, lines);
        }

        #endregion
    }
}
