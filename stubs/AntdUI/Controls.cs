// Stand-in for the AntdUI library, which no registry here serves: plain Windows Forms controls
// with only the members that src/ calls.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace AntdUI
{
    public class TimelineItem
    {
        public string Text { get; set; }
        public TTypeMini Type { get; set; }
    }

    public class Timeline : Control
    {
        public Timeline()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Items.CollectionChanged += (sender, e) => Invalidate();
        }

        public ObservableCollection<TimelineItem> Items { get; } = new ObservableCollection<TimelineItem>();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 10;
            Size area = new Size(Width - 44, int.MaxValue);
            foreach (TimelineItem item in Items)
            {
                Size size = TextRenderer.MeasureText(e.Graphics, item.Text, Font, area, TextFormatFlags.WordBreak);
                using (var brush = new SolidBrush(Style.Of(item.Type)))
                {
                    e.Graphics.FillEllipse(brush, 14, y + size.Height / 2 - 5, 10, 10);
                }
                TextRenderer.DrawText(e.Graphics, item.Text, Font, new Rectangle(34, y, area.Width, size.Height), ForeColor, TextFormatFlags.WordBreak);
                y += size.Height + 10;
            }
        }
    }

    public class Alert : Control
    {
        /// <summary>
        /// Icon is never read in this stub: the alert is always drawn in the info colour with an
        /// "i" mark, whereas AntdUI draws the icon that Icon names.
        /// </summary>
        public TType Icon { get; set; }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color color = Style.Of(TTypeMini.Info);
            e.Graphics.Clear(Color.FromArgb(230, 244, 255));
            using (var pen = new Pen(color))
            using (var brush = new SolidBrush(color))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                e.Graphics.FillEllipse(brush, 8, 10, 14, 14);
            }
            TextRenderer.DrawText(e.Graphics, "i", Font, new Rectangle(8, 10, 14, 14), Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(28, 6, Width - 34, Height - 12), ForeColor, TextFormatFlags.WordBreak);
        }
    }

    public class Button : Control
    {
        public TTypeMini Type { get; set; }
        public float BorderWidth { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color color = Style.Of(Type);
            using (var pen = new Pen(color, BorderWidth))
            {
                e.Graphics.DrawRectangle(pen, BorderWidth / 2, BorderWidth / 2, Width - BorderWidth, Height - BorderWidth);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
