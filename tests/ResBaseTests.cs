/*
 * Reads every public static property of the resource class by reflection, expecting exactly 26,
 * each returning a Bitmap.
 */
using System.Drawing;
using System.Reflection;
using ILib;
using Xunit;

public class ResBaseTests {
    [Fact]
    public void EveryPropertyGivesABitmap() {
        PropertyInfo[] properties = typeof(ResBase).GetProperties(BindingFlags.Public | BindingFlags.Static);
        Assert.Equal(26, properties.Length);
        foreach (PropertyInfo property in properties)
            Assert.IsType<Bitmap>(property.GetValue(null));
    }
}
