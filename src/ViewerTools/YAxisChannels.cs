/*
 * Builds a y axis with one labelled tick per listed channel, each tick centred in an equal band of
 * the plot height.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FileViewer.ViewerTools
{
    public class YAxisChannels : YAxis
    {
        internal int NumberOfYTicks { get; private set; }

        public YAxisChannels(int numberOfChannels)
        {
            NumberOfYTicks = numberOfChannels;
        }

        public void UpdateYAxis(List<int> listOfChannels, int widthYAxis, int heightYMinusX)
        {
            yAxisTickLabels = new List<string>(100);
            yAxisTickLocations = new List<float>(100);

            NumberOfYTicks = listOfChannels.Count;
            // Example: four channels over a height of 400 give bands of 100 and ticks at 50, 150,
            // 250 and 350, labelled with the channel numbers in list order.
            float distanceBetweenYTicks = ((float)heightYMinusX) / ((float)NumberOfYTicks);
            float yTickLocation = distanceBetweenYTicks / 2;
            for (int i=0; i<listOfChannels.Count; i++)
            {
                yAxisTickLocations.Add(yTickLocation);
                yAxisTickLabels.Add(listOfChannels[i].ToString());
                yTickLocation += distanceBetweenYTicks;
            }
        }
    }
}
