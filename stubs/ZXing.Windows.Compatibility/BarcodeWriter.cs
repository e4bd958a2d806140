// Stand-in for the ZXing.Windows.Compatibility binding: for net48 ZXing.Net's own
// ZXing.BarcodeWriter already renders a System.Drawing.Bitmap, so this adds nothing.
namespace ZXing.Windows.Compatibility
{
    public class BarcodeWriter : ZXing.BarcodeWriter
    {
    }
}
