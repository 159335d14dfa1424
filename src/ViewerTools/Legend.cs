/*
 * Paints a boxed legend on a black background, with one row per color: a short line in that color,
 * followed by its label drawn through AxisDrawing.DrawYLabel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Contains a method to paint the legend
    /// </summary>
    public static class Legend
    {
        /// <summary>
        /// Labels are indexed by color position, so labels needs at least as many entries as
        /// colors; extra labels only tighten the spacing.
        /// </summary>
        public static void PaintLegend(PaintEventArgs e, Color[] colors, Size size, string[] labels)
        {
            const int XStartPoint = 5;
            const int XEndPoint = 15;
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            int noOfLegends = labels.Length;
            const int fontSize = 6;
            // Integer split into label count plus one parts, so rows sit at inner points: height
            // 30 with two labels gives 10, and rows at y 10 and 20.
            int divisionSize = size.Height / (noOfLegends + 1);

            using (Pen pen = new Pen(Color.White))
            {
                // One pixel is taken off each side so the outline's right and bottom edges fall
                // inside the box.
                Size modifiedSize = new Size(size.Width - 1, size.Height - 1);
                g.DrawRectangle(pen, 0, 0, modifiedSize.Width, modifiedSize.Height);
            }

            for (int i = 0; i < colors.Length; i++)
            {
                using (Pen pen = new Pen(colors[i], 2))
                {
                    g.DrawLine(pen, XStartPoint, divisionSize * (i + 1), XEndPoint, divisionSize * (i + 1));
                }

                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    AxisDrawing.DrawYLabel(g, sb, labels[i], XEndPoint + 1, divisionSize * (i + 1), fontSize);
                }
            }
        }
    }
}
