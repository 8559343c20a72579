// Stand-in for the framework the program was written against: registry access.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    /// <summary>
    /// One registry key. Every call uses a short-lived key: Mono drops an open key's handle when
    /// another key on the same path is closed after a write, so no key is held open.
    /// </summary>
    public class Regedit
    {
        public enum HKEY { HKEY_CURRENT_USER }

        private readonly RegistryKey root;
        private readonly string path;
        private readonly bool create;

        public Regedit(HKEY hkey, string path, bool create)
        {
            root = Root(hkey);
            this.path = path;
            this.create = create;
        }

        /// <summary>True when the key exists (creating it when constructed with create).</summary>
        public bool Open(bool writable)
        {
            using (RegistryKey key = create ? root.CreateSubKey(path) : root.OpenSubKey(path, writable))
                return key != null;
        }

        public void Close() { }

        public int GetValue(string name, int defaultValue) { return ToInt(Use(false, k => k.GetValue(name)), defaultValue); }

        public string GetValue(string name, string defaultValue)
        {
            object value = Use(false, k => k.GetValue(name));
            return value == null ? defaultValue : value.ToString();
        }

        public void SetValue(string name, bool value) { Use<object>(true, k => { k.SetValue(name, value ? 1 : 0); return null; }); }

        public void SetValue(string name, string value) { Use<object>(true, k => { k.SetValue(name, value ?? ""); return null; }); }

        /// <summary>The names of the key's subkeys, null when the key does not exist.</summary>
        public IList<string> GetSubkeyNames() { return Use(false, k => k.GetSubKeyNames()); }

        public static int ReadInt(bool localMachine, string path, string name, int defaultValue)
        {
            using (RegistryKey k = (localMachine ? Registry.LocalMachine : Registry.CurrentUser).OpenSubKey(path))
                return k == null ? defaultValue : ToInt(k.GetValue(name), defaultValue);
        }

        public static bool DoesKeyExist(HKEY hkey, string path)
        {
            using (RegistryKey k = Root(hkey).OpenSubKey(path))
                return k != null;
        }

        private T Use<T>(bool write, Func<RegistryKey, T> action)
        {
            using (RegistryKey k = write ? root.CreateSubKey(path) : root.OpenSubKey(path))
                return k == null ? default(T) : action(k);
        }

        private static RegistryKey Root(HKEY hkey) { return Registry.CurrentUser; }

        private static int ToInt(object value, int defaultValue)
        {
            int n;
            if (value is int)
                return (int)value;
            return value != null && int.TryParse(value.ToString(), out n) ? n : defaultValue;
        }
    }
}
