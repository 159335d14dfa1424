/*
 * Holds shared read-only plot colors: a palette that runs from pinks and reds through yellows,
 * greens and blues to violets, plus separate fixed colors named for audio, altimeter and
 * thermistor traces.
 */
using System.Drawing;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Colors used for plotting
    /// </summary>
    internal class DrawingTools
    {
        // Colors to be used in the plot;
        public static readonly Color[] ColorPalette =
        {
             Color.MistyRose,
             Color.LightPink,
             Color.LightSalmon,
             Color.DarkRed,
             Color.Red,
             Color.Tomato,
             Color.Orange,
             Color.Gold,
             Color.Yellow,
             Color.LemonChiffon,
             Color.YellowGreen,
             Color.Chartreuse,
             Color.MediumSpringGreen,
             Color.Aquamarine,
             Color.MediumTurquoise,
             Color.Cyan,
             Color.LightSkyBlue,
             Color.Blue,
             Color.RoyalBlue,
             Color.LightSteelBlue,
             Color.BlueViolet,
             Color.Plum,
             Color.DarkOrchid,
             Color.Violet,
             Color.MediumVioletRed,
             Color.Fuchsia,
             Color.HotPink
        };

        /// <summary>
        /// GreenYellow and Pink are not entries of ColorPalette, so these two colors stay distinct
        /// from palette colors.
        /// </summary>
        public static readonly Color AudioColor = Color.GreenYellow;
        public static readonly Color AltimeterColor = Color.Pink;
        /// <summary>
        /// Yellow and Red also appear in ColorPalette.
        /// </summary>
        public static readonly Color[] ThermistorColors = { Color.AliceBlue, Color.Green, Color.Yellow, Color.Red };
    }
}
