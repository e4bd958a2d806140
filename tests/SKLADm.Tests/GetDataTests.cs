using System.Windows.Forms;
using OzonInternalLabelPrinter;
using SKLADm.Properties;
using Xunit;

namespace SKLADm.Tests
{
    /// <summary>"Получить данные" against the seller API stand-in.</summary>
    public class GetDataTests
    {
        public GetDataTests() => SellerApi.PointTheProgramAtIt();

        /// <summary>Opens the main window with one store saved through the store dialog, and asks for an article.</summary>
        internal static Form1 LoadProduct(string apiKey, string article)
        {
            // Replaces whatever store list is saved with this single store, so the main window
            // created next has exactly one store, and it is selected.
            Ui.SaveOneStore("100200", apiKey);
            var form = new Form1();
            form.Show();
            Ui.Get<TextBox>(form, "txtOfferId").Text = article;
            Ui.Click(form, "btnGetData");
            // The answer arrives while WaitUntil pumps messages, so the labels read afterwards
            // hold the finished result. If the status never leaves its waiting text, the test
            // fails with a TimeoutException after 15 seconds.
            Ui.WaitUntil(() => Ui.Text(form, "lblStatus") != "Запрос данных...");
            return form;
        }

        [Theory]
        [InlineData(" AB 12/3", "AB123", "Кружка керамическая 350 мл", "4601234567893")]
        [InlineData("ЁЛКА-150", "ЁЛКА-150", "Ёлка искусственная 150 см", "OZN150150150")]
        public void AnArticleTypedWithSpacesAndSlashesIsCleanedAndItsProductShown(string typed, string article, string name, string barcode)
        {
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (Form1 form = LoadProduct("test-api-key-100200", typed))
            {
                // " AB 12/3" must come back as "AB123", with the leading space, the inner space
                // and the slash all removed. "ЁЛКА-150" must stay as it is, so Cyrillic letters
                // and the hyphen survive the cleaning.
                Assert.Equal(article, Ui.Text(form, "txtOfferId"));
                Assert.Equal("Название: " + name, Ui.Text(form, "lblProductName"));
                Assert.Equal("Артикул: " + article, Ui.Text(form, "lblProductSku"));
                Assert.Equal("Штрихкод: " + barcode, Ui.Text(form, "lblProductBarcode"));
                Assert.True(Ui.Enabled(form, "btnPrintLabel"));
                // A successful load must raise no dialog at all.
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void AnEmptyBarcodeFallsBackToTheFirstOfBarcodes()
        {
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (Form1 form = LoadProduct("test-api-key-100200", "TSHIRT-M"))
            {
                // The product's own barcode is empty here, so the label must show the first entry
                // of its barcodes list.
                Assert.Equal("Штрихкод: 4607654321091", Ui.Text(form, "lblProductBarcode"));
                Assert.True(Ui.Enabled(form, "btnPrintLabel"));
            }
        }

        [Theory]
        [InlineData("test-api-key-100200", "NO-SUCH-ARTICLE", "Ошибка API Ozon: Ответ API не содержит списка товаров.\n{\"items\":[]}")]
        [InlineData("wrong-key", "AB123", "Ошибка API Ozon: Ошибка API: Unauthorized\nClient-Id or Api-Key is invalid")]
        public void AnUnknownArticleOrAWrongKeyShowsTheErrorAndLeavesPrintingDisabled(string apiKey, string article, string error)
        {
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (Form1 form = LoadProduct(apiKey, article))
            {
                // Exactly one dialog is expected. Its caption "Ошибка API Ozon" is followed by the
                // message: for an empty items list, the program's text plus the raw response body;
                // for a wrong key, the HTTP status name plus the server's message.
                Assert.Equal(new[] { error }, dialogs.Shown);
                Assert.Equal("Ошибка API.", Ui.Text(form, "lblStatus"));
                // The name label keeps only its prefix, so no product data from an earlier request
                // is left showing.
                Assert.Equal("Название:", Ui.Text(form, "lblProductName"));
                Assert.False(Ui.Enabled(form, "btnPrintLabel"));
            }
        }

        [Fact]
        public void AKeyThatCannotBeDecryptedStopsTheRequest()
        {
            // Written straight into the setting rather than through the dialog, so the stored key
            // value is one the program cannot decrypt.
            Settings.Default.SavedStoresJson = "[{\"StoreName\":\"Магазин\",\"ClientId\":\"100200\",\"EncryptedApiKey\":\"AAAA\"}]";
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (var form = new Form1())
            {
                form.Show();
                Ui.Get<TextBox>(form, "txtOfferId").Text = "AB123";
                // There is no WaitUntil here. The error dialog and the status are read right after
                // the click, so the key failure must be reported within the click itself, while
                // the modal message box lets the Dialogs timer answer it.
                Ui.Click(form, "btnGetData");

                Assert.StartsWith("Ошибка ключа: Не удалось дешифровать Api-Key для магазина 'Магазин'", Assert.Single(dialogs.Shown));
                Assert.Equal("Ошибка ключа API.", Ui.Text(form, "lblStatus"));
            }
        }
    }
}
