using System;
using System.Collections.Generic;
using System.Linq;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Down sample data on the X axis from zero to the max scrollbar value
    /// </summary>
    public static class PlotScaling
    {
        /// <summary>
        /// Calculate the Max and Min value of the pixel by min-max decimation. Decimates data by 2x in order
        /// to plot waveforms in Viewer's main window.
        /// </summary>
        /// <param name="numPixelsToDisplay">Width of the sytem viewer.</param>
        /// <param name="dataToDownsample">Neural or analog data to downsample.</param>
        /// <returns></returns>
        public static List<List<float>> DownsampleYData(int numPixelsToDisplay, List<float[]> dataToDownsample, int pointsPerChannelToDisplay)
        {
            // Points per pixel uses one less than the point count, so the last point lands exactly
            // on the last pixel. Example: 601 points on 300 px gives 2.
            float numPointsPerPixel = CalculateNumPointsPerPixel(pointsPerChannelToDisplay, numPixelsToDisplay);

            const int RequiredMinimumNumberOfPoints = 2;
            List<List<float>> minMaxDecimatedData;

            // With at most one point per pixel the data is used as is, one value per point.
            if (numPointsPerPixel <= 1)
            {
                minMaxDecimatedData = new List<List<float>>(dataToDownsample.Count);
                for (int i = 0; i < dataToDownsample.Count; i++)
                {
                    minMaxDecimatedData.Add(dataToDownsample[i].ToList());

                    // because plotting starts at x zero
                    // need at least two points to draw a line
                    if (dataToDownsample[i].Length < RequiredMinimumNumberOfPoints)
                    {
                        // A single sample is repeated so there are enough points to draw a line;
                        // an empty array would throw here.
                        minMaxDecimatedData[i].AddRange(new float[] { dataToDownsample[i][0], dataToDownsample[i][0] });
                    }
                }
            }
            else
            {
                List<float[]> minMaxList = new List<float[]>(dataToDownsample.Count);
                minMaxDecimatedData = new List<List<float>>(dataToDownsample.Count);

                int[] pixelStartIndices = GetPixelStartIndices(numPixelsToDisplay, numPointsPerPixel);
                // Pixel ranges are taken from the first channel's length, so every channel must be
                // at least that long.
                int[] pixelEndIndices = GetPixelEndIndices(pixelStartIndices, dataToDownsample[0].Length);

                for (int currentChannel = 0; currentChannel < dataToDownsample.Count; currentChannel++)
                {
                    // Each pixel holds a min then a max, so a steep edge within one pixel shows as
                    // a vertical stroke.
                    minMaxList.Add(new float[numPixelsToDisplay * 2]);
                    float[] data = dataToDownsample[currentChannel];

                    for (int pixelLocIdx = 0; pixelLocIdx < pixelStartIndices.Length; pixelLocIdx++)
                    {
                        int sourceIndex = pixelStartIndices[pixelLocIdx];
                        int lengthOfCopiedData = pixelEndIndices[pixelLocIdx] - pixelStartIndices[pixelLocIdx];
                        float[] destinationArray = new float[pixelEndIndices[pixelLocIdx] - pixelStartIndices[pixelLocIdx]];

                        try
                        {
                            Array.Copy(data, sourceIndex, destinationArray, 0, lengthOfCopiedData);
                        }
                        catch (ArgumentException)
                        {
                            throw;
                        }
                        catch (ArithmeticException)
                        {
                            throw;
                        }

                        // An empty range, possible when a pixel's start equals the next pixel's
                        // start, makes Min throw.
                        minMaxList[currentChannel][pixelLocIdx * 2] = destinationArray.Min();
                        minMaxList[currentChannel][(pixelLocIdx * 2) + 1] = destinationArray.Max();
                    }
                }

                for (int currentChannel = 0; currentChannel < dataToDownsample.Count; currentChannel++)
                {
                    minMaxDecimatedData.Add(minMaxList[currentChannel].ToList());
                }
            }
            return minMaxDecimatedData;
        }

        /// <summary>
        /// Compute X-values for plotting of the Y-values
        /// </summary>
        /// <param name="numPixelsToDisplay"> Number of pixel-wide plot regions </param>
        /// <param name="pointsPerChannelToDisplay"> Number of points per channel to display </param>
        /// <param name="numberOfNullPoints"></param>
        /// <returns></returns>
        public static List<int> DownsampleXData(int numPixelsToDisplay, int numberOfNullPoints, int pointsPerChannelToDisplay)
        {
            float numPointsPerPixel = CalculateNumPointsPerPixel(pointsPerChannelToDisplay, numPixelsToDisplay);

            const int RequiredMinimumNumberOfPoints = 2;
            List<int> xValues;

            // Each point maps to the pixel floor(index / pointsPerPixel), so x values spread
            // points across the width.
            if (numPointsPerPixel <= 1)
            {
                // pointsPerChannelToDisplay - numberOfNullPoints == total number of data points to display
                // for each of the N points, find the pixel to which it maps
                xValues = new List<int>(numPixelsToDisplay * 2);
                for (int i = 0; i < pointsPerChannelToDisplay - numberOfNullPoints; i++)
                {
                    xValues.Add(CalculatePixelValueOfPoint(i, numPointsPerPixel));
                }

                // because plotting starts at x zero (where zero is
                // the start of the region of plot pixels for the first waveform value
                // to be displayed)
                // need at least two points to draw a line
                if (pointsPerChannelToDisplay < RequiredMinimumNumberOfPoints)
                {
                    // Pads a one point series to a line from 0 to the full width, matching the
                    // repeated y value in DownsampleYData.
                    xValues.AddRange(new int[] { 0, numPixelsToDisplay });
                }
            }
            else
            {
                // pixelEndIndices[lastPixel] ==> must be equal to total number of data points to display
                xValues = new List<int>(numPixelsToDisplay * 2);
                // Leading null points take whole pixels, rounded up, at the end of the width.
                int numberOfNullPixels = (int)Math.Ceiling(numberOfNullPoints / numPointsPerPixel);
                for (int i = 0; i < (numPixelsToDisplay - numberOfNullPixels); i++)
                {
                    // Each pixel is added twice to pair with the min and max y values.
                    xValues.Add(i);
                    xValues.Add(i);
                }
            }
            return xValues;
        }

        private static int[] GetPixelStartIndices(int numberOfPixels, float numPointsPerPixel)
        {
            int[] pixelStartIndices = new int[numberOfPixels];
            for (int pixelIdx = 0; pixelIdx < numberOfPixels; pixelIdx++)
            {
                pixelStartIndices[pixelIdx] = CalculateFirstPointIndexOfPixel(pixelIdx, numPointsPerPixel);
            }
            return pixelStartIndices;
        }

        /// <summary>
        /// Each pixel's range ends where the next one starts; the last ends at the data length, so
        /// every point belongs to exactly one pixel.
        /// </summary>
        private static int[] GetPixelEndIndices(int[] pixelStartIndices, int lengthOfNeuralData)
        {
            int[] pixelEndIndices = new int[pixelStartIndices.Length];
            int j = 0;
            for (int i = 1; i < pixelStartIndices.Length; i++)
            {
                pixelEndIndices[j] = pixelStartIndices[i];
                j++;
            }
            pixelEndIndices[pixelEndIndices.Length - 1] = lengthOfNeuralData;
            return pixelEndIndices;
        }

        /// <summary>
        /// Calculate the number of data points per pixel
        /// </summary>
        /// <param name="pointsPerChannelToDisplay"></param>
        /// <param name="numPixelsInDisplay"></param>
        /// <returns></returns>
        private static float CalculateNumPointsPerPixel(float pointsPerChannelToDisplay, int numPixelsInDisplay)
        {
            return (pointsPerChannelToDisplay - 1) / numPixelsInDisplay;
        }

        /// <summary>
        /// Calculate a pixel index given a data point index
        /// </summary>
        /// <param name="dataPtIdx"></param>
        /// <param name="numPointsPerPixel"></param>
        /// <returns></returns>
        private static int CalculatePixelValueOfPoint(int dataPtIdx, float numPointsPerPixel)
        {
            if (numPointsPerPixel == 0)
            {
                return 0;
            }
            else
            {
                // Example: at 0.5 points per pixel, point 3 maps to pixel 6.
                return (int)Math.Floor(dataPtIdx / numPointsPerPixel);
            }
        }

        /// <summary>
        /// Calculate the first index in a pixel region for a given pixel location.
        /// </summary>
        /// <param name="pixelValue"></param>
        /// <param name="numPointsPerPixel"></param>
        /// <returns></returns>
        private static int CalculateFirstPointIndexOfPixel(int pixelValue, float numPointsPerPixel)
        {
            // Rounding up keeps pixel ranges from overlapping. Example: 2.5 points per pixel gives
            // pixel 1 a start of 3.
            return (int)Math.Ceiling(pixelValue * numPointsPerPixel);
        }

        /// <summary>
        /// Scale yData values to the correct place for plotting in the viewing window
        /// (shifting down) according to the location in which they will be plotted.
        /// </summary>
        /// <param name="yData"> Data to be adjusted </param>
        /// <param name="heightOfView"> Height of the viewing window </param>
        /// <returns></returns>
        internal static List<List<float>> ScaleYData(List<List<float>> yData, int heightOfView)
        {
            int totalNumberOfChannels = yData.Count;
            List<List<float>> yDataShiftedDown = new List<List<float>>(totalNumberOfChannels);

            // Start from the bottom of the viewing window and plot downwards because the origin of the
            // y axis is at the top of the viewing window (coordinate 0) and increases downward towards
            // the max height of the window (coordinate height)
            float increment = heightOfView / (float)totalNumberOfChannels;
            for (int channel = 0; channel < totalNumberOfChannels; channel++)
            {
                float[] shiftedDownCoordinates = new float[yData[channel].Count];
                for (int i = 0; i < yData[channel].Count; i++)
                {
                    shiftedDownCoordinates[i] =
                        heightOfView - (yData[channel][i]) * increment / 2 - increment / 2
                        - increment * (totalNumberOfChannels - channel - 1);
                }
                yDataShiftedDown.Add(shiftedDownCoordinates.ToList());
            }
            return yDataShiftedDown;
        }
    }
}
