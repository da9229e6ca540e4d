/*
 * Holds the settings of a search and saves and restores them through the Options base, under a key
 * name built from the product name. Save and Load pass the same encoded name for each field, so a
 * name changed in one method must be changed in the other. Until Load runs, Query is an empty
 * string and ItemsPerPage is 20.
 */
using Microsoft.Win32;

namespace GlobalUtils {
    public class SearchOptions : Options {
        public string Query = "";
        public string Author;
        public string Category = StringCodec.DecodeBase64("");
        public string SearchSource = StringCodec.DecodeBase64("RABlAGYAYQB1AGwAdAAgAFYAaQBkAGUAbwA=");
        public string SortResultBy;
        public int ItemsPerPage = 20;

        public SearchOptions(string productName)
            : base(productName) {
            // The key name is a decoded prefix, the product name and a decoded suffix joined with
            // no separator added, so each product name yields its own key name.
            KeyName = StringCodec.DecodeBase64("SABLAEUAWQBfAEMAVQBSAFIARQBOAFQAXwBVAFMARQBSAFwA") + productName + StringCodec.DecodeBase64("XABTAGUAYQByAGMAaABPAHAAdABpAG8AbgBzAA==");
        }

        public override void Save() {
            Save(StringCodec.DecodeBase64("UQB1AGUAcgB5AA=="), Query);
            Save(StringCodec.DecodeBase64("QQB1AHQAaABvAHIA"), Author);
            Save(StringCodec.DecodeBase64("QwBhAHQAZQBnAG8AcgB5"), Category);
            Save(StringCodec.DecodeBase64("UwBlAGEAcgBjAGgAUwBvAHUAcgBjAGUA"), SearchSource);
            Save(StringCodec.DecodeBase64("UwBvAHIAdABSAGUAcwB1AGwAdABCAHkA"), SortResultBy);
            // ItemsPerPage is an int, so a different Save overload is chosen for it than for the
            // string fields.
            Save(StringCodec.DecodeBase64("SQB0AGUAbQBzAFAAZQByAFAAYQBnAGUA"), ItemsPerPage);
        }

        public override void Load() {
            Load(ref Query, StringCodec.DecodeBase64("UQB1AGUAcgB5AA=="));
            Load(ref Author, StringCodec.DecodeBase64("QQB1AHQAaABvAHIA"));
            Load(ref Category, StringCodec.DecodeBase64("QwBhAHQAZQBnAG8AcgB5"));
            Load(ref SearchSource, StringCodec.DecodeBase64("UwBlAGEAcgBjAGgAUwBvAHUAcgBjAGUA"));
            Load(ref SortResultBy, StringCodec.DecodeBase64("UwBvAHIAdABSAGUAcwB1AGwAdABCAHkA"));
            Load(ref ItemsPerPage, StringCodec.DecodeBase64("SQB0AGUAbQBzAFAAZQByAFAAYQBnAGUA"));
        }
    }
}
