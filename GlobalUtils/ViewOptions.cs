/*
 * Keeps three panel visibility flags, all false by default, and stores them through the Options
 * base under a key made from the product name. Save and Load use matching encoded names for each
 * flag, so the two methods must change together.
 */
using Microsoft.Win32;

namespace GlobalUtils {
    public class ViewOptions : Options {
        public bool ShowDescriptionPanel = false;
        public bool ShowDownloadPanel = false;
        public bool ShowSearchPanel = false;

        public ViewOptions(string productName)
            : base(productName) {
            // Joins a decoded prefix, the product name and a decoded suffix, so each product name
            // gets its own key name.
            KeyName = StringCodec.DecodeBase64("SABLAEUAWQBfAEMAVQBSAFIARQBOAFQAXwBVAFMARQBSAFwA") + productName + StringCodec.DecodeBase64("XABWAGkAZQB3AE8AcAB0AGkAbwBuAHMA");
        }

        public override void Save() {
            Save(StringCodec.DecodeBase64("UwBoAG8AdwBEAGUAcwBjAHIAaQBwAHQAaQBvAG4AUABhAG4AZQBsAA=="), ShowDescriptionPanel);
            Save(StringCodec.DecodeBase64("UwBoAG8AdwBEAG8AdwBuAGwAbwBhAGQAUABhAG4AZQBsAA=="), ShowDownloadPanel);
            Save(StringCodec.DecodeBase64("UwBoAG8AdwBTAGUAYQByAGMAaABQAGEAbgBlAGwA"), ShowSearchPanel);
        }

        public override void Load() {
            Load(ref ShowDescriptionPanel, StringCodec.DecodeBase64("UwBoAG8AdwBEAGUAcwBjAHIAaQBwAHQAaQBvAG4AUABhAG4AZQBsAA=="));
            Load(ref ShowDownloadPanel, StringCodec.DecodeBase64("UwBoAG8AdwBEAG8AdwBuAGwAbwBhAGQAUABhAG4AZQBsAA=="));
            Load(ref ShowSearchPanel, StringCodec.DecodeBase64("UwBoAG8AdwBTAGUAYQByAGMAaABQAGEAbgBlAGwA"));
            // Runs after the stored values are read, so ShowSearchPanel is true after every Load
            // whatever was saved for it.
            ShowSearchPanel = true;
        }
    }
}
