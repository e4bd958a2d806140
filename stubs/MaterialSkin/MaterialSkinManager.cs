// Stand-in for the MaterialSkin library: only the members that the program calls.
// Theming is not reproduced; the forms keep the plain Windows Forms look.
namespace MaterialSkin
{
    public enum MouseState { HOVER, OUT }

    public class MaterialSkinManager
    {
        public enum fontType { Caption }

        public static MaterialSkinManager Instance { get; } = new MaterialSkinManager();

        private MaterialSkinManager() { }

        public void AddFormToManage(Controls.MaterialForm materialForm) { }
    }
}
