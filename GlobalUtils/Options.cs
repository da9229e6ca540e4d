/*
 * Base for settings classes that keep their fields under one registry key, made from a decoded
 * prefix plus the product name. Subclasses implement Save and Load by calling the protected
 * helpers once per field. Strings are stored as string values, ints as DWORDs, and bools as DWORD
 * 0 or 1. When a value is missing, Load leaves the field as it was, so defaults survive the first
 * run.
 */
using Microsoft.Win32;

namespace GlobalUtils {
    //base of the option classes: keeps named values under KeyName in the registry
    public abstract class Options {
        public string KeyName;

        protected Options(string productName) {
            KeyName = StringCodec.DecodeBase64("SABLAEUAWQBfAEMAVQBSAFIARQBOAFQAXwBVAFMARQBSAFwA") + productName;
        }

        public abstract void Save();

        public abstract void Load();

        protected void Save(string name, string value) {
            // A null string is stored as empty, so after Load the field reads empty rather than
            // null.
            Registry.SetValue(KeyName, name, value == null ? "" : value);
        }

        protected void Save(string name, int value) {
            Registry.SetValue(KeyName, name, value, RegistryValueKind.DWord);
        }

        protected void Save(string name, bool value) {
            Save(name, value ? 1 : 0);
        }

        protected void Load(ref string field, string name) {
            object value = Registry.GetValue(KeyName, name, null);
            if (value != null)
                field = (string)value;
        }

        protected void Load(ref int field, string name) {
            object value = Registry.GetValue(KeyName, name, null);
            if (value != null)
                field = (int)value;
        }

        protected void Load(ref bool field, string name) {
            int value = field ? 1 : 0;
            Load(ref value, name);
            field = value != 0;
        }
    }
}
