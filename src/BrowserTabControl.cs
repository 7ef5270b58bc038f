using System.Drawing;
using System.Windows.Forms;

namespace Wave.UserInterface.Controls
{
    /// <summary>
    /// A tab strip that draws its own tab buttons: the selected one filled with ButtonActiveColor,
    /// the others outlined in ButtonInactiveColor on the strip's BackColor, with TextInactiveColor
    /// text. IDEPixelArea leaves a pixel of space around each button.
    /// </summary>
    public class BrowserTabControl : TabControl
    {
        public enum Positions
        {
            Top,
            Bottom
        };

        public Color ButtonActiveColor { get; set; }
        public Color ButtonInactiveColor { get; set; }
        public Color TextInactiveColor { get; set; }
        public bool IDEPixelArea { get; set; }

        private Color backColor = SystemColors.Control;

        /// <summary>
        /// The colour behind the tab buttons; a plain TabControl ignores it.
        /// </summary>
        public override Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Invalidate(); }
        }

        public BrowserTabControl()
        {
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Positions Orientation
        {
            get { return this.Alignment == TabAlignment.Bottom ? Positions.Bottom : Positions.Top; }
            set { this.Alignment = value == Positions.Bottom ? TabAlignment.Bottom : TabAlignment.Top; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle r = e.Bounds;
            if(IDEPixelArea)
            {
                r.Inflate(-1, -1);
            }
            bool selected = e.Index == this.SelectedIndex;
            using(Brush back = new SolidBrush(selected ? ButtonActiveColor : BackColor))
            {
                e.Graphics.FillRectangle(back, r);
            }
            if(!selected)
            {
                using(Pen outline = new Pen(ButtonInactiveColor))
                {
                    e.Graphics.DrawRectangle(outline, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
            }
            TextRenderer.DrawText(e.Graphics, this.TabPages[e.Index].Text, this.Font, r,
                selected ? this.ForeColor : TextInactiveColor);
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// A page of the BrowserTabControl, in the usual control colour rather than the strip's.
    /// </summary>
    public class BrowserTabPage : TabPage
    {
        public BrowserTabPage()
        {
            this.BackColor = SystemColors.Control;
        }
    }
}
