/*
 * Checks what the main window shows straight after construction, without calling Show(). With two
 * saved stores, the combo box lists them in saved order with the first one selected, the article
 * box and printer setup are enabled, and the request and print buttons are not. An empty or
 * unparsable setting leaves every control disabled.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using OzonInternalLabelPrinter;
using SKLADm.Properties;
using Xunit;

namespace SKLADm.Tests
{
    /// <summary>The main window lists the saved stores at start.</summary>
    public class StartTests
    {
        [Fact]
        public void SavedStoresAreListedAndEnableTheArticleAndThePrinterSetup()
        {
            Settings.Default.SavedStoresJson = JsonConvert.SerializeObject(new[] { new OzonStore("Склад 1", "1", ""), new OzonStore("Склад 2", "2", "") });
            using (var form = new Form1())
            {
                Assert.Equal(new[] { "Склад 1", "Склад 2" }, Ui.Stores(form));
                Assert.Equal(0, Ui.Get<ComboBox>(form, "cmbStores").SelectedIndex);
                Assert.True(Ui.Enabled(form, "txtOfferId"));
                Assert.True(Ui.Enabled(form, "btnPageSetup"));
                Assert.False(Ui.Enabled(form, "btnGetData"));
                Assert.False(Ui.Enabled(form, "btnPrintLabel"));
            }
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("{ not json", true)]
        public void WithoutStoresTheControlsStayDisabled(string savedJson, bool warns)
        {
            // An empty string gives no stores and no dialog. "{ not json" gives no stores and
            // exactly one dialog whose text starts with the store-list loading error.
            Settings.Default.SavedStoresJson = savedJson;
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (var form = new Form1())
            {
                Assert.Empty(Ui.Stores(form));
                Assert.False(Ui.Enabled(form, "cmbStores"));
                Assert.False(Ui.Enabled(form, "txtOfferId"));
                Assert.False(Ui.Enabled(form, "btnPageSetup"));
                Assert.Equal(warns ? 1 : 0, dialogs.Shown.Count);
                Assert.All(dialogs.Shown, shown => Assert.StartsWith("Ошибка: Ошибка загрузки списка магазинов", shown));
            }
        }
    }
}
