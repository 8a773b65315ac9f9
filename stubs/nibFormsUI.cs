// Stand-in for the nibFormsUI skin library, which no package registry serves. It keeps the
// properties that the designer sets; nibFormSkin paints a title strip with a close box, since the
// forms that use it have no window border. Rounding, shading, collapsing and resizing are not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace nibFormsUI
{
    public enum ThemeColor
    {
        Default
    }

    public class CornerRounding
    {
        public int LowerLeft { get; set; }
        public int LowerRight { get; set; }
        public int UpperLeft { get; set; }
        public int UpperRight { get; set; }
    }

    public class nibPanel : Panel
    {
        private readonly CornerRounding cornerRounding = new CornerRounding();

        public int BackgroundShade { get; set; }
        public bool Collapsable { get; set; }
        public Orientation CollapseDirection { get; set; }
        public CornerRounding CornerRounding { get { return this.cornerRounding; } }
        public int DisabledShade { get; set; }
        public Control GrowthContainer { get; set; }
        public ThemeColor ThemeColor { get; set; }
    }

    public class nibFormSkin : nibPanel
    {
        // Height of the title strip, matching where the designer places the docked children.
        private const int TitleHeight = 25;

        public Color PrimarySchemeColor { get; set; }
        public Color AlternateSchemeColor1 { get; set; }
        public Color AlternateSchemeColor2 { get; set; }
        public int BorderShade { get; set; }
        public int BorderWidth { get; set; }
        public bool CloseButton { get; set; }
        public string FormTitle { get; set; }
        public bool MaximizeButton { get; set; }
        public bool MinimizeButton { get; set; }
        public Size MinSize { get; set; }
        public bool Resizable { get; set; }

        public nibFormSkin()
        {
            this.ResizeRedraw = true;
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                // Docked children fill what is left below the title strip.
                Rectangle rect = base.DisplayRectangle;
                return new Rectangle(rect.X, rect.Y + TitleHeight, rect.Width, rect.Height - TitleHeight);
            }
        }

        private Rectangle CloseBox
        {
            get { return new Rectangle(this.Width - TitleHeight, 0, TitleHeight, TitleHeight); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush strip = new SolidBrush(this.PrimarySchemeColor))
            {
                e.Graphics.FillRectangle(strip, 0, 0, this.Width, TitleHeight);
            }
            TextRenderer.DrawText(e.Graphics, this.FormTitle, this.Font, new Point(6, 4), this.ForeColor);
            if (this.CloseButton)
            {
                TextRenderer.DrawText(e.Graphics, "X", this.Font, this.CloseBox, this.ForeColor);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this.CloseButton && this.CloseBox.Contains(e.Location))
            {
                this.FindForm().Close();
            }
        }
    }
}
