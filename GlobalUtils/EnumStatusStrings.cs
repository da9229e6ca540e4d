namespace GlobalUtils {
    //texts of the Status column (as ApplyProperty's Status case lists them), in the order of EnumStatus
    public class EnumStatusStrings {
        private static readonly string[] strings = {
            "",
            "VwBhAGkAdABpAG4AZwA=",
            "RABvAHcAbgBsAG8AYQBkAGkAbgBnAA==",
            "RABvAG4AZQA=",
            "RgBhAGkAbABlAGQA"
        };

        public static string GetString(EnumStatus status) {
            return StringCodec.DecodeBase64(strings[(int)status]);
        }

        public static EnumStatus GetStatus(string text) {
            for (int i = 0; i < strings.Length; ++i) {
                if (GetString((EnumStatus)i) == text)
                    return (EnumStatus)i;
            }
            return EnumStatus.None;
        }
    }
}
