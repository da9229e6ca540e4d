using Microsoft.Win32;

namespace GlobalUtils {
    public class SearchOptions : Options {
        public string Query = "";
        public string Author;
        public string Category = TextHelper.DecodeBase64("");
        public string SearchSource = TextHelper.DecodeBase64("RABlAGYAYQB1AGwAdAAgAFYAaQBkAGUAbwA=");
        public string SortResultBy;
        public int ItemsPerPage = 20;

        public SearchOptions(string productName)
            : base(productName) {
            KeyName = TextHelper.DecodeBase64("SABLAEUAWQBfAEMAVQBSAFIARQBOAFQAXwBVAFMARQBSAFwA") + productName + TextHelper.DecodeBase64("XABTAGUAYQByAGMAaABPAHAAdABpAG8AbgBzAA==");
        }

        public override void Save() {
            Save(TextHelper.DecodeBase64("UQB1AGUAcgB5AA=="), Query);
            Save(TextHelper.DecodeBase64("QQB1AHQAaABvAHIA"), Author);
            Save(TextHelper.DecodeBase64("QwBhAHQAZQBnAG8AcgB5"), Category);
            Save(TextHelper.DecodeBase64("UwBlAGEAcgBjAGgAUwBvAHUAcgBjAGUA"), SearchSource);
            Save(TextHelper.DecodeBase64("UwBvAHIAdABSAGUAcwB1AGwAdABCAHkA"), SortResultBy);
            Save(TextHelper.DecodeBase64("SQB0AGUAbQBzAFAAZQByAFAAYQBnAGUA"), ItemsPerPage);
        }

        public override void Load() {
            Load(ref Query, TextHelper.DecodeBase64("UQB1AGUAcgB5AA=="));
            Load(ref Author, TextHelper.DecodeBase64("QQB1AHQAaABvAHIA"));
            Load(ref Category, TextHelper.DecodeBase64("QwBhAHQAZQBnAG8AcgB5"));
            Load(ref SearchSource, TextHelper.DecodeBase64("UwBlAGEAcgBjAGgAUwBvAHUAcgBjAGUA"));
            Load(ref SortResultBy, TextHelper.DecodeBase64("UwBvAHIAdABSAGUAcwB1AGwAdABCAHkA"));
            Load(ref ItemsPerPage, TextHelper.DecodeBase64("SQB0AGUAbQBzAFAAZQByAFAAYQBnAGUA"));
        }
    }
}
