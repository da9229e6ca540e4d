using Microsoft.Win32;

namespace GlobalUtils {
    public class ViewOptions : Options {
        public bool ShowDescriptionPanel = false;
        public bool ShowDownloadPanel = false;
        public bool ShowSearchPanel = false;

        public ViewOptions(string productName)
            : base(productName) {
            KeyName = TextHelper.DecodeBase64("SABLAEUAWQBfAEMAVQBSAFIARQBOAFQAXwBVAFMARQBSAFwA") + productName + TextHelper.DecodeBase64("XABWAGkAZQB3AE8AcAB0AGkAbwBuAHMA");
        }

        public override void Save() {
            Save(TextHelper.DecodeBase64("UwBoAG8AdwBEAGUAcwBjAHIAaQBwAHQAaQBvAG4AUABhAG4AZQBsAA=="), ShowDescriptionPanel);
            Save(TextHelper.DecodeBase64("UwBoAG8AdwBEAG8AdwBuAGwAbwBhAGQAUABhAG4AZQBsAA=="), ShowDownloadPanel);
            Save(TextHelper.DecodeBase64("UwBoAG8AdwBTAGUAYQByAGMAaABQAGEAbgBlAGwA"), ShowSearchPanel);
        }

        public override void Load() {
            Load(ref ShowDescriptionPanel, TextHelper.DecodeBase64("UwBoAG8AdwBEAGUAcwBjAHIAaQBwAHQAaQBvAG4AUABhAG4AZQBsAA=="));
            Load(ref ShowDownloadPanel, TextHelper.DecodeBase64("UwBoAG8AdwBEAG8AdwBuAGwAbwBhAGQAUABhAG4AZQBsAA=="));
            Load(ref ShowSearchPanel, TextHelper.DecodeBase64("UwBoAG8AdwBTAGUAYQByAGMAaABQAGEAbgBlAGwA"));
            ShowSearchPanel = true;
        }
    }
}
