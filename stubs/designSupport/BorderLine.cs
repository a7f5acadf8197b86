/*
 * Stands in for the missing designSupport control library: BorderLine, a thin 3-D separator line
 * across the control. Written here from its caller (the settings dialog).
 */
using System.Drawing;
using System.Windows.Forms;

namespace designSupport
{
    public class BorderLine : Control
    {
        private Border3DStyle _lineStyle = Border3DStyle.Etched;

        public BorderLine()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>3-D style of the line.</summary>
        public Border3DStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, Height / 2 - 1, Width, 2), _lineStyle, Border3DSide.Top);
        }
    }
}
