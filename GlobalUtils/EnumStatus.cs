/*
 * Life cycle of one download row; the numeric values index EnumStatusStrings' text table.
 */
namespace GlobalUtils {
    public enum EnumStatus {
        None = 0,
        Started,
        Downloading,
        Finished,
        Failed
    }
}
