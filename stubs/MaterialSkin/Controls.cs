// Stand-in for the MaterialSkin library: each control is its plain Windows Forms counterpart
// plus the members that the program sets; those only hold their values, except that a text box
// draws its Hint while it is empty.
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialForm : Form
    {
        public bool Sizable
        {
            get => FormBorderStyle == FormBorderStyle.Sizable;
            // Here Sizable only switches the Windows border style between sizable and fixed;
            // MaterialSkin's own form is borderless and draws its frame itself.
            set => FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
        }
    }

    public class MaterialLabel : Label
    {
        public int Depth { get; set; }
        public MaterialSkinManager.fontType FontType { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialButton : Button
    {
        public enum MaterialButtonDensity { Default }
        public enum MaterialButtonType { Outlined, Contained }

        public MaterialButtonDensity Density { get; set; }
        public int Depth { get; set; }
        public bool HighEmphasis { get; set; }
        public Image Icon { get => Image; set => Image = value; }
        public MouseState MouseState { get; set; }
        public Color NoAccentTextColor { get; set; }
        public MaterialButtonType Type { get; set; }
        public bool UseAccentColor { get; set; }
    }

    public class MaterialComboBox : ComboBox
    {
        public bool AutoResize { get; set; }
        public int Depth { get; set; }
        public string Hint { get; set; }
        public MouseState MouseState { get; set; }
        public int StartIndex { get; set; }
        public bool UseTallSize { get; set; }

        // The program sets DrawMode.OwnerDrawVariable, so the items are drawn here.
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = ItemHeight;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class MaterialTextBox2 : TextBox
    {
        public bool AnimateReadOnly { get; set; }
        public int Depth { get; set; }
        public string Hint { get; set; }
        public Image LeadingIcon { get; set; }
        public Image TrailingIcon { get; set; }
        public MouseState MouseState { get; set; }
        public string PrefixSuffixText { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            HintPainter.AfterMessage(this, Hint, m);
        }
    }

    public class MaterialTextBox : TextBox
    {
        public bool AnimateReadOnly { get; set; }
        public int Depth { get; set; }
        public string Hint { get; set; }
        public Image LeadingIcon { get; set; }
        public Image TrailingIcon { get; set; }
        public MouseState MouseState { get; set; }

        public bool Password
        {
            get => PasswordChar != '\0';
            set => PasswordChar = value ? '*' : '\0';
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            HintPainter.AfterMessage(this, Hint, m);
        }
    }

    // After a text box has painted itself (WM_PAINT), draws its hint in grey while it is empty.
    internal static class HintPainter
    {
        private const int WM_PAINT = 0x000F;

        internal static void AfterMessage(TextBox box, string hint, Message m)
        {
            if (m.Msg != WM_PAINT || box.Text.Length > 0 || string.IsNullOrEmpty(hint))
                return;
            using (Graphics g = box.CreateGraphics())
                TextRenderer.DrawText(g, hint, box.Font, box.ClientRectangle, SystemColors.GrayText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public class MaterialCard : Panel
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialListBox : ListBox
    {
        public Color BorderColor { get; set; }
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialListBoxItem
    {
        public MaterialListBoxItem(string text) { Text = text; }

        public string Text { get; set; }
        public object Tag { get; set; }

        public override string ToString() => Text;
    }

    public static class MaterialMessageBox
    {
        /// <summary>
        /// Shows the standard Windows message box, while MaterialSkin opens a themed dialog form of
        /// its own; owner, text, caption, buttons and icon are passed straight through.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => MessageBox.Show(owner, text, caption, buttons, icon);
    }
}
