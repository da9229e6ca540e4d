/*
 * Four integer edges, laid out in left, top, right, bottom field order.
 */
namespace GlobalUtils {
    public struct RECT { public int left, top, right, bottom; }
}
