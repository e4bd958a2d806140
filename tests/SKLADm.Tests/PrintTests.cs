using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OzonInternalLabelPrinter;
using Xunit;
using ZXing;

namespace SKLADm.Tests
{
    /// <summary>Printer setup and the label that pd_PrintPage draws.</summary>
    public class PrintTests
    {
        public PrintTests() => SellerApi.PointTheProgramAtIt();

        /// <summary>
        /// Draws one page into a bitmap through the document's PrintPage handler, with the page settings of a
        /// 58 x 40 mm label on a 203 dpi label printer. Mono never fills PrintableArea, so the test sets what
        /// a Windows driver reports.
        /// </summary>
        private static (Bitmap label, bool cancelled) DrawLabel(Form1 form)
        {
            var label = new Bitmap(463, 320);
            label.SetResolution(203, 203);
            var page = new PageSettings { PaperSize = new PaperSize("58 x 40 mm", 228, 157) };
            typeof(PageSettings).GetField("printableArea", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(page, new RectangleF(0, 0, 228, 157));
            using (Graphics g = Graphics.FromImage(label))
            {
                g.Clear(Color.White);
                // A printer's Graphics counts in hundredths of an inch (libgdiplus ignores PageScale when it draws text).
                g.ScaleTransform(2.03f, 2.03f);
                var e = new PrintPageEventArgs(g, Rectangle.Empty, new Rectangle(0, 0, 228, 157), page);
                Ui.Call(form, "pd_PrintPage", Ui.Get<PrintDocument>(form, "_printDocForSetup"), e);
                return (label, e.Cancel);
            }
        }

        [Theory]
        [InlineData("AB123", "4601234567893", BarcodeFormat.EAN_13)]
        [InlineData("CABLE_2M", "OZN123456789", BarcodeFormat.CODE_128)]
        public void TheLabelCarriesTheNameAndAReadableBarcode(string article, string barcode, BarcodeFormat format)
        {
            using (var dialogs = new Dialogs(DialogResult.OK))
            using (Form1 form = GetDataTests.LoadProduct("test-api-key-100200", article))
            {
                (Bitmap label, bool cancelled) = DrawLabel(form);

                Assert.False(cancelled);
                Result read = new BarcodeReader { Options = { TryHarder = true } }.Decode(label);
                Assert.Equal(barcode, read?.Text);
                Assert.Equal(format, read.BarcodeFormat);
                // The name is drawn in the top strip, above the barcode.
                Assert.Contains(Enumerable.Range(0, 40).SelectMany(y => Enumerable.Range(0, label.Width).Select(x => label.GetPixel(x, y))), c => c.R < 128);
            }
        }

        [Fact]
        public void WithoutAProductThePageIsCancelled()
        {
            Ui.SaveOneStore("100200", "test-api-key-100200");
            using (var form = new Form1())
            {
                Assert.True(DrawLabel(form).cancelled);
            }
        }

        [Fact]
        public void CancellingThePageSetupDialogOnTheSharedDocumentIsReported()
        {
            Ui.SaveOneStore("100200", "test-api-key-100200");
            using (var dialogs = new Dialogs(DialogResult.Cancel))
            using (var form = new Form1())
            {
                form.Show();
                Ui.Click(form, "btnPageSetup");

                Assert.Single(dialogs.Shown);
                Assert.Same(Ui.Get<PrintDocument>(form, "_printDocForSetup"), Ui.Get<PageSetupDialog>(form, "pageSetupDialog1").Document);
                Assert.Equal("Настройка принтера отменена.", Ui.Text(form, "lblStatus"));
            }
        }
    }
}
