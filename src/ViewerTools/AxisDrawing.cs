using System;
using System.Drawing;
using System.Windows.Forms;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Shared drawing of axis lines, tick marks, tick labels and unit labels for the viewer's
    /// picture boxes.
    /// </summary>
    public static class AxisDrawing
    {
        /// <summary>
        /// Draws the x value measure underneath of main viewer window.
        /// </summary>
        /// <param name="xAxis">Positions of x axis ticks along with labels for x axis view.</param>
        /// <param name="e">Objects needed to draw the x axis on the x axis window.</param>
        /// <param name="width">The expected width of x axis picture box.</param>
        public static void DrawXAxis(XAxis xAxis, int width, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            // With no labels only the cleared background is left; the top border line is not drawn
            // either.
            if (xAxis.LabelLocations.Count == 0)
            {
                return;
            }

            using (Pen xPen = new Pen(Color.White))
            {
                g.DrawLine(xPen, new Point(0, 0), new Point(width, 0));

                for (int i = 0; i < xAxis.LabelLocations.Count; i++)
                {
                    float tickX = xAxis.LabelLocations[i].X;

                    string label = xAxis.LabelText[i];
                    g.DrawLine(xPen, new PointF(tickX, 0), new PointF(tickX, 5));

                    SizeF labelSize = new SizeF();
                    labelSize = e.Graphics.MeasureString(label, SystemFonts.DefaultFont);

                    using (SolidBrush sb = new SolidBrush(Color.White))
                    {
                        // Labels are centred horizontally on their tick; the y comes from the
                        // label location, which sits below the tick mark.
                        g.DrawString(label, SystemFonts.DefaultFont, sb, tickX - labelSize.Width / 2, xAxis.LabelLocations[i].Y);
                    }
                }
            }
        }

        public static void DrawYLabel(Graphics g, Brush labelBrush, string key,
            double xStartLocation, double yStartLocation, float fontSize)
        {
            // The label is measured and drawn in the requested font size, so it is centred on
            // its position.
            using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, fontSize))
            {
                SizeF labelSize = g.MeasureString(key, font);

                PointF corner = new PointF(
                    (float)xStartLocation,
                    (float)yStartLocation - labelSize.Height / 2);

                g.DrawString(key, font, labelBrush, corner);
            }
        }

        /// <summary>
        /// Draws the y value measure beside the main viewer window.
        /// </summary>
        /// <param name="yAxis">Positions of y axis ticks along with labels for y axis view.</param>
        /// <param name="width">The expected width of y axis picture box.</param>
        /// <param name="yHeight">The expected height of y axis picture box.</param>
        /// <param name="e">Objects needed to draw the y axis on the y axis window.</param>
        /// <param name="includeNegativeInView">Keeps labels from being drawn above the top of the view.</param>
        /// <param name="xHeight">The expected height of x axis picture box.</param>
        public static void DrawYAxis(YAxis yAxis, int width, int yHeight, PaintEventArgs e,
            bool includeNegativeInView = false, int xHeight = 0)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            using (Pen yPen = new Pen(Color.White, 1))
            {
                g.DrawLine(yPen, new Point(width - 1, 0), new Point(width - 1, yHeight));
            }

            using (Pen yPen = new Pen(Color.White))
            {
                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    for (int i = 0; i < yAxis.yAxisTickLabels.Count; i++)
                    {
                        SizeF tickLabelSize = g.MeasureString(yAxis.yAxisTickLabels[i],
                            SystemFonts.DefaultFont, width);

                        // Labels are right aligned two pixels inside the border and centred
                        // vertically on their tick.
                        PointF corner = new PointF(width - 2 - (tickLabelSize.Width),
                            yAxis.yAxisTickLocations[i] - tickLabelSize.Height / 2);

                        g.DrawLine(yPen,
                            new PointF(width - 1, yAxis.yAxisTickLocations[i]),
                            new PointF(width - 1 - 2, yAxis.yAxisTickLocations[i]));

                        // A label crossing the line where the x axis strip starts is lifted so its
                        // bottom sits on that line and stays inside the plot's height.
                        if (corner.Y + tickLabelSize.Height > yHeight - xHeight
                            && corner.Y < yHeight - xHeight)
                        {
                            corner.Y = yHeight - xHeight - tickLabelSize.Height;
                        }

                        if (includeNegativeInView)
                        {
                            // Optionally keeps labels from going above the top of the strip.
                            corner.Y = Math.Max(0, corner.Y);
                        }

                        g.DrawString(yAxis.yAxisTickLabels[i], SystemFonts.DefaultFont, sb, corner);
                    }
                }
            }
        }

        internal static void DrawYBorder(Graphics g, Size sizeOfPBox)
        {
            using (Pen yPen = new Pen(Color.White))
            {
                g.DrawLine(yPen,
                    new Point(sizeOfPBox.Width - 1, 0),
                    new Point(sizeOfPBox.Width - 1, sizeOfPBox.Height));
            }
        }

        /// <summary>
        /// Draws x-axis unit lines and label at the bottom of the window
        /// </summary>
        /// <param name="g"> Drawing instance </param>
        /// <param name="YAxisSize"> Size of the y axis picture box </param>
        internal static void DrawXUnitLabels(Graphics g, Size YAxisSize, int XAxisHeight, string xAxisLabel)
        {
            using (Pen yPen = new Pen(Color.White))
            {
                // This line marks the height where the x axis strip begins, so the y strip's lower
                // corner lines up with the strip beside it.
                double xAxisStartingHeight = YAxisSize.Height - XAxisHeight;
                g.DrawLine(yPen,
                    new PointF(0.0f, (float)xAxisStartingHeight),
                    new PointF(YAxisSize.Width, (float)xAxisStartingHeight));
            }

            using (Pen yPen = new Pen(Color.White))
            {
                // Diagonal from the bottom left to the top right of the corner cell, splitting it
                // between the y and x unit labels.
                g.DrawLine(yPen,
                    new PointF(0.0f, YAxisSize.Height),
                    new PointF(YAxisSize.Width, YAxisSize.Height - XAxisHeight));
            }

            using (SolidBrush sb = new SolidBrush(Color.White))
            using (Font font = new Font("Arial", 6.0f, FontStyle.Regular))
            {
                string label = xAxisLabel;
                // The x unit label sits in the bottom right of the corner cell, below the
                // diagonal.
                g.DrawString(label, font, sb, new PointF(YAxisSize.Width - g.MeasureString(label, font).Width,
                    YAxisSize.Height - font.Height));
            }
        }

        /// <summary>
        /// Draws the y-axis unit label at the bottom of the window
        /// </summary>
        /// <param name="g"> Drawing instance </param>
        /// <param name="yAxisSize"> Size of the y axis picture box </param>
        internal static void DrawYUnitLabel(Graphics g, Size yAxisSize, int xAxisHeight, string yAxisLabel, int vScrollBarWidth = 0)
        {
            using (SolidBrush sb = new SolidBrush(Color.White))
            using (Font font = new Font("Arial", 6.0f, FontStyle.Regular))
            {
                // The y unit label sits at the top left of the corner cell, shifted right by any
                // scroll bar width.
                g.DrawString(yAxisLabel, font, sb,
                    new PointF(vScrollBarWidth, yAxisSize.Height - xAxisHeight));
            }
        }
    }
}
