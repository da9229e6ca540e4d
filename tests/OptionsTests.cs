/*
 * Saves option objects under a random product name in the current user's registry, loads them into
 * new objects with that name and compares the values. A second, never-saved random name shows the
 * defaults Load gives when nothing is stored. Dispose removes the saved subtree after each test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GlobalUtils;
using Microsoft.Win32;
using Xunit;

public class OptionsTests : IDisposable {
    private readonly string product = Guid.NewGuid().ToString();

    public void Dispose() {
        // The false argument keeps this from throwing when a test saved nothing.
        Registry.CurrentUser.DeleteSubKeyTree(product, false);
    }

    [Fact]
    public void GeneralOptionsSaveAndLoad() {
        Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(12, 34), Size = new Size(456, 321) };
        // The saved bounds come from the form, as the assertions after loading show.
        GeneralOptions saved = new GeneralOptions(form, product) { AutoStart = true };
        saved.Save();
        GeneralOptions loaded = new GeneralOptions(product);
        loaded.Load();
        Assert.Equal(new[] { 12, 34, 456, 321 }, new[] { loaded.X, loaded.Y, loaded.Width, loaded.Height });
        Assert.True(loaded.AutoStart);
        Assert.False(loaded.FullScreen);

        GeneralOptions other = new GeneralOptions(Guid.NewGuid().ToString());
        other.Load();
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { other.X, other.Y, other.Width, other.Height });
        Assert.True(other.FullScreen);
    }

    [Fact]
    public void SearchOptionsSaveAndLoad() {
        SearchOptions saved = new SearchOptions(product) { Query = "q", Author = "a", Category = "c", SearchSource = "s", ItemsPerPage = 7 };
        saved.Save();
        SearchOptions loaded = new SearchOptions(product);
        loaded.Load();
        // SortResultBy was never set, yet loads as an empty string.
        Assert.Equal(new object[] { "q", "a", "c", "s", "", 7 },
            new object[] { loaded.Query, loaded.Author, loaded.Category, loaded.SearchSource, loaded.SortResultBy, loaded.ItemsPerPage });

        SearchOptions other = new SearchOptions(Guid.NewGuid().ToString());
        other.Load();
        // An unsaved source falls back to the same default a freshly built object holds.
        Assert.Equal(new SearchOptions(product).SearchSource, other.SearchSource);
        Assert.Null(other.Author);
        Assert.Equal(20, other.ItemsPerPage);
    }

    [Fact]
    public void ViewOptionsSaveAndLoad() {
        new ViewOptions(product) { ShowDescriptionPanel = true }.Save();
        ViewOptions loaded = new ViewOptions(product);
        loaded.Load();
        Assert.True(loaded.ShowDescriptionPanel);
        // Panels left unset keep their defaults through the round trip: download off, search on.
        Assert.False(loaded.ShowDownloadPanel);
        Assert.True(loaded.ShowSearchPanel);

        ViewOptions other = new ViewOptions(Guid.NewGuid().ToString());
        other.Load();
        Assert.False(other.ShowDescriptionPanel);
    }
}
