using System;
using System.Collections.Generic;
using System.Drawing;

namespace FileViewer.ViewerTools
{
    /// <summary>
    /// Tools for creating the horizontal scroll bars and axis labels
    /// along the bottom of the plot to support user zooming through a given recording
    /// </summary>
    public abstract class XAxis
    {
        internal const int tickHeight = 5;

        public System.Collections.Generic.List<System.Drawing.PointF> TickLocationsTop { get; set; }
        public System.Collections.Generic.List<System.Drawing.PointF> LabelLocations { get; set; }
        public System.Collections.Generic.List<string> LabelText { get; protected set; }

        /// <summary>
        /// Get the value of the time / window width
        /// </summary>
        protected float Timespan { get; set; }

        /// <summary>
        /// Tick values for calculation the size of the step for the time pane scrollbar
        /// </summary>
        protected abstract float[] BinLimits { get; }

        /// <summary>
        /// Values for the step size for the time pane scrollbar calculated by measuring the bin limits
        /// </summary>
        protected abstract float[] StepSizeValues { get; }

        /// <summary>
        /// Distance between consecutive ticks
        /// </summary>
        protected float StepSize { get; set; }


        public XAxis(float timeSpan)
        {
            Timespan = timeSpan;
        }

        /// <summary>
        /// Picks the step for the first bin limit not below the span; a span above every limit
        /// returns -1.
        /// </summary>
        protected float ChooseStepSize()
        {
            for (int i = 0; i < BinLimits.Length; i++)
            {
                if (Timespan <= BinLimits[i])
                {
                    return StepSizeValues[i];
                }
            }
            // A negative step would keep the tick loop from ending, so spans must stay within the
            // table.
            return -1;
        }

        /// <summary>
        /// Computes the scroll bar tick locations and labels
        /// </summary>
        /// <param name="width"> Width of all the ticks in the scrollbar panel </param>
        protected abstract void SetXTicks(int width);
    }

    /// <summary>
    /// Tools for creating the horizontal scroll bars and axis labels that are scrollable
    /// along the bottom of the plot to support user zooming through a given recording
    /// </summary>
    internal class XAxisScrollable : XAxis
    {
        // Start time of the scrollbar
        private float StartTime { get; set; }

        /// <summary>
        /// Spans up to 30; each limit pairs with the step at the same index.
        /// </summary>
        protected override float[] BinLimits => new[] { 0.005f, 0.01f, 0.025f, 0.05f, 0.1f, 0.25f, 0.5f, 1.0f, 2.5f, 5.0f, 10.0f, 25.0f, 30.0f };

        protected override float[] StepSizeValues => new[] { 0.0005f, 0.001f, 0.002f, 0.005f, 0.01f, 0.02f, 0.05f, 0.1f, 0.2f, 0.5f, 1f, 2f, 5f };

        public XAxisScrollable(float startTime, float timeSpan) : base(timeSpan)
        {
            StartTime = startTime;
        }

        /// <summary>
        /// Sets the tick locations and labels for the viewer along x axis
        /// </summary>
        public void SetTicksAndLabels(float timeSpan, float startTime, int width)
        {
            Timespan = timeSpan;
            StartTime = startTime;
            StepSize = ChooseStepSize();

            SetXTicks(width);
        }

        protected override void SetXTicks(int width)
        {
            const int maximumNumberOfTicks = 13;
            TickLocationsTop = new List<PointF>(maximumNumberOfTicks);
            LabelLocations = new List<PointF>(maximumNumberOfTicks);
            LabelText = new List<string>(maximumNumberOfTicks);

            // Calculate the first tick position to the nearest time pane increment
            float firstTick = (float)Math.Ceiling(StartTime / StepSize) * StepSize;

            // Give the next step size to compute the xaxes limits
            float endTime = StartTime + Timespan;
            // Ticks stop before the end time; a float step adds error, which "0.####" in the label
            // hides.
            for (float time = firstTick; time < endTime; time += StepSize)
            {
                float tickLocation = ComputeXTickLocation(time, width);

                TickLocationsTop.Add(new PointF(tickLocation, 0));
                LabelText.Add(time.ToString("0.####"));
                LabelLocations.Add(new PointF(tickLocation, tickHeight));
            }
        }

        /// <summary>
        /// Calculates and returns tick location
        /// </summary>
        /// <param name="tickTime"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        private float ComputeXTickLocation(float tickTime, int width)
        {
            // Maps a time to pixels across the width relative to the start. Example: start 1, span
            // 2, width 400, time 2 gives 200.
            return (((tickTime - StartTime) / Timespan) * width);
        }
    }

    /// <summary>
    /// Tools for creating the horizontal axis labels
    /// along the bottom of the plot
    /// </summary>
    internal class XAxisBasic : XAxis
    {
        /// <summary>
        ///  Fix the number of ticks to display in the X-Axis
        /// </summary>
        private const int maximumNumberOfTicks = 13;

        /// <summary>
        /// Spans in ms up to 1000; each limit pairs with the step at the same index, giving at most
        /// ten to twenty ticks.
        /// </summary>
        protected override float[] BinLimits => new[] { 1f, 2f, 5f, 10f, 20f, 50f, 100f, 200f, 500f, 1000f };

        protected override float[] StepSizeValues => new[] { 0.1f, 0.2f, 0.5f, 1f, 2f, 5f, 10f, 20f, 50f, 100f };

        public XAxisBasic(float timeSpan) : base(timeSpan)
        {

        }

        /// <summary>
        /// Sets the tick locations and labels for the viewer along x axis
        /// </summary>
        public void UpdateXAxis(float xLengthInMs, int width)
        {
            Timespan = xLengthInMs;
            StepSize = ChooseStepSize();

            SetXTicks(width);
        }

        protected override void SetXTicks(int width)
        {
            TickLocationsTop = new List<PointF>(maximumNumberOfTicks);
            LabelLocations = new List<PointF>(maximumNumberOfTicks);
            LabelText = new List<string>(maximumNumberOfTicks);

            // Measure the signal from the start, therefore, max = total length of the signal
            float endTime = Timespan;

            // Ticks start at 0 ms; a zero span divides by zero when placing ticks.
            for (float time = 0; time < endTime; time += StepSize)
            {
                float tickLocation = time / Timespan * width;

                TickLocationsTop.Add(new PointF(tickLocation, 0));
                LabelText.Add(time.ToString("0.####"));
                LabelLocations.Add(new PointF(tickLocation, tickHeight));
            }
        }

        /// <summary>
        /// Sets logarithmically spaced ticks; each tick is placed at the first x coordinate
        /// whose value reaches the tick time. TickLocations = x coordinate, LabelText = time
        /// </summary>
        public void SetXLogarithmicAxis(double[] xLogValues, int numberOfTicks)
        {
            // The first value is the base of the logarithmic scale
            double exponentialBase = xLogValues[0];

            TickLocationsTop = new List<PointF>(maximumNumberOfTicks);
            LabelLocations = new List<PointF>(maximumNumberOfTicks);
            LabelText = new List<string>(maximumNumberOfTicks);

            // Check the value at each tick. If less than or equal, then pair the value with the xCoordinate
            for (int i = 0; i < numberOfTicks; i++)
            {
                // Calculate the time of the tick
                double tickTime = exponentialBase * Math.Pow(10, i);

                // Find the closest xCoordinate to match the time
                for (int t = 0; t < xLogValues.Length; t++)
                {
                    // Takes the first index whose value reaches the tick time; a tick past all
                    // values adds no entry, so the lists can be shorter than numberOfTicks.
                    if (tickTime <= xLogValues[t])
                    {
                        TickLocationsTop.Add(new PointF(t, 0));
                        LabelLocations.Add(new PointF(t, tickHeight));

                        // Add the time at that tick to the label
                        LabelText.Add(tickTime.ToString("0.##"));

                        // We found our timestamp
                        break;
                    }
                }
            }
        }
    }
}
