using System;
using System.Collections.Generic;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Tick labels for a numeric range, with the top value at pixel 0, counting down to the bottom
    /// value.
    /// </summary>
    public class YAxisValues : YAxis
    {
        /// <summary>
        /// Number of ticks for Y Axis.
        /// </summary>
        internal readonly int numberOfYTicks;

        /// <summary>
        /// Constructor for y axis derived class.
        /// </summary>
        public YAxisValues(int numberOfValues)
        {
            numberOfYTicks = numberOfValues;
        }

        /// <summary>
        /// Updates y tick locations and labels for the given value range.
        /// </summary>
        /// <param name="maximumValue">Value at the top of the axis.</param>
        /// <param name="minimumValue">Value at the bottom of the axis. If null, the axis
        /// is symmetric around zero.
        /// </param>
        public void UpdateYAxis(float maximumValue, int widthYAxis, int heightYMinusX, 
            int numberOfDecimalsToDisplay, float? minimumValue = null)
        {
            yAxisTickLabels = new List<string>(100);
            yAxisTickLocations = new List<float>(100);
            float distanceBetweenYTicks;
            // With no minimum the range runs from +max to -max. Example: max 1 with 5 ticks gives
            // a step of 2/4 = 0.5, so the labels are 1, 0.5, 0, -0.5, -1.
            if (minimumValue == null)
                distanceBetweenYTicks = ((float)maximumValue * 2) / ((float)(numberOfYTicks-1));
            else
                distanceBetweenYTicks = ((float)maximumValue - (float)minimumValue) / ((float)(numberOfYTicks - 1));

            // Ticks include both ends, so there are numberOfYTicks-1 gaps. A tick count of 1
            // divides by zero here and above.
            float pixelLocationBetweenTicks = ((float)heightYMinusX) / ((float)(numberOfYTicks - 1));
            float yTickLocation = 0;
            float yTickInUnits = maximumValue;
            for (int i = 0; i < numberOfYTicks; i++)
            {
                yAxisTickLocations.Add(yTickLocation);
                if (numberOfDecimalsToDisplay == 0)
                    yAxisTickLabels.Add(((int)Math.Round(yTickInUnits, MidpointRounding.AwayFromZero)).ToString());
                else
                {
                    // A format such as "0.##" shows at most that many decimals and drops trailing
                    // zeros, so 0.5 shows as "0.5", not "0.50".
                    string formatString = "0.";
                    for (int decimalPoints = 0; decimalPoints < numberOfDecimalsToDisplay; decimalPoints++)
                    {
                        formatString += "#";
                    }
                    yAxisTickLabels.Add(yTickInUnits.ToString(formatString));
                }
                yTickLocation += pixelLocationBetweenTicks;
                yTickInUnits -= distanceBetweenYTicks;
            }
        }
    }
}
