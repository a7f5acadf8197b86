/*
 * Stands in for the missing designSupport control library: DiagonalLabel, a column header whose
 * text lines are drawn slanted, each line one column further right. Written here from its caller
 * (the header over the notification rows of the settings dialog).
 */
using System.Drawing;
using System.Windows.Forms;

namespace designSupport
{
    /// <summary>
    /// Line i of Text rises at 45 degrees from the bottom edge, starting at the middle of column i,
    /// that is at x = (i + 1/2) * LineOffset.
    /// </summary>
    public class DiagonalLabel : Control
    {
        private int _lineOffset = 20;

        public DiagonalLabel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>Width of one column, the horizontal step between the lines.</summary>
        public int LineOffset
        {
            get { return _lineOffset; }
            set { _lineOffset = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string[] lines = (Text ?? "").Replace("\r\n", "\n").Split('\n');
            Graphics g = e.Graphics;
            using (Brush b = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    g.ResetTransform();
                    g.TranslateTransform(i * _lineOffset + _lineOffset / 2, Height - 2);
                    g.RotateTransform(-45);
                    g.DrawString(lines[i], Font, b, 0, -Font.Height / 2);
                }
            }
            g.ResetTransform();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
