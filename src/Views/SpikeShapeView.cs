using FileViewer.Models;
using FileViewer.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public class SpikeShapeView : DockContent, ISpikeShapeView, IVerticalScrollable
    {
        private System.ComponentModel.IContainer components;

        public Action<object, EventArgs> OnFormResize { get; set; }
        public event EventHandler VerticalScrollChanged;

        const int MaxSpikesPerChannelToPlot = 200;

        private int NumberOfColumns { get; set; }

        private DoubleBufferedTableLayoutPanel TableLayoutPanel { get; set; }

        public List<int> ChannelList { get; set; } //channels to display
        public List<int> ListOfNeuralChannels { get; set; }
        public int NumberOfChannelsInView { get; set; }
        public List<int> ListOfChannelsInView { get; set; } //channels currently in view
        public Color[] ColorList { get; set; }
        public VScrollBar VScrollBar { get; set; }

        #region Data to graph

        List<List<PointF[]>> PointsToPlot { get; set; }

        #endregion

        private PictureBox[] PictureBoxes { get; set; }

        private double ThresholdScaled { get; set; }

        const DockState defaultDockState = DockState.Document;

        public SpikeShapeView()
        {
            // Initialize Spike window.
            InitializeComponent();
            Name = "Spike view";
            Text = "Spikes";
            Icon = Resources.dtsymbol3_rNd_icon;
            Controls.Add(VScrollBar);

            NumberOfChannelsInView = 16;
            NumberOfColumns = 4;

            PictureBoxes = new PictureBox[NumberOfChannelsInView];

            InitializeTableLayoutPanel();

            TableLayoutPanel.Dock = DockStyle.Fill;
            Controls.Add(TableLayoutPanel);

            //Vertical scrollbar
            VScrollBar = new VScrollBar();
            VScrollBar.Dock = DockStyle.Left;
            Controls.Add(VScrollBar);

            SubscribeToEvents();
        }
        void SubscribeToEvents()
        {
            Resize += SpikeShapeView_Resize;
            FormClosing += SpikeShapeView_FormClosing;

            
            VScrollBar.ValueChanged += VScrollBar_ValueChanged;
        }

        #region Dock state changes
        public void RestoreView(DockPanel dockPanel) => Show(dockPanel, defaultDockState);
        #endregion

        #region Copy

        public void TakeSnapshot()
        {
            Image myImage = new Bitmap(TableLayoutPanel.Width, TableLayoutPanel.Height);
            Graphics g = Graphics.FromImage(myImage);

            // Pixels are copied from the screen, so anything overlapping the panel at that moment
            // appears in the image.
            g.CopyFromScreen(PointToScreen(TableLayoutPanel.Location), new Point(0, 0), new Size(myImage.Width, myImage.Height));
            Clipboard.SetImage(myImage);
            g.Dispose();
        }

        #endregion

        #region Scrollbar

        private void SpikeShapeView_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each 120-unit wheel notch moves the view by one channel; wheel up (positive Delta)
            // scrolls toward lower indices. The result is clamped to 0..Maximum-LargeChange+1, the
            // highest value a user can reach with the scrollbar itself.
            UpdateVScrollBar(Math.Max(0, Math.Min(VScrollBar.Value - e.Delta / 120, VScrollBar.Maximum - VScrollBar.LargeChange + 1)));
        }

        public void SetVScrollBar()
        {
            // Maximum is the last channel index and LargeChange is the page size, so the thumb
            // covers exactly the channels in view. With 20 channels and 16 in view, Value runs
            // 0..4.
            VScrollBar.Maximum = ChannelList.Count - 1;
            VScrollBar.LargeChange = NumberOfChannelsInView;
            VScrollBar.SmallChange = 1;
        }

        public void UpdateVScrollBar(int scrollBarValue)
        {
            if (VScrollBar.Value != scrollBarValue)
            {
                VScrollBar.Value = scrollBarValue;
            }
        }
        private void VScrollBar_ValueChanged(object s, EventArgs e)
        {
            // The start index is capped at Maximum-NumberOfChannelsInView+1 so GetRange always has
            // NumberOfChannelsInView items. With 20 channels and 16 in view, Maximum is 19 and the
            // start is at most 4, giving channels 4..19.
            ListOfChannelsInView = ChannelList.GetRange(Math.Min(VScrollBar.Value, VScrollBar.Maximum - NumberOfChannelsInView + 1), NumberOfChannelsInView);
            VerticalScrollChanged?.Invoke(s, e);
            Refresh();
        }

        public void UpdateChannelSelection(Color[] colorList, List<int> listOfChannelsToDisplay, int numberOfChannelsToDisplayInView)
        {
            ColorList = colorList;
            ChannelList = listOfChannelsToDisplay;
            NumberOfChannelsInView = numberOfChannelsToDisplayInView;
            // Setting Value here raises ValueChanged when it was not already 0, which rebuilds
            // ListOfChannelsInView from the new ChannelList and repaints.
            VScrollBar.Value = 0;
            ListOfChannelsInView = ChannelList.GetRange(Math.Min(VScrollBar.Value, VScrollBar.Maximum - NumberOfChannelsInView + 1), NumberOfChannelsInView);
        }


        #endregion

        private void InitializeTableLayoutPanel()
        {
            // Integer division: rows times columns must equal NumberOfChannelsInView, or
            // PictureBoxes gets more or fewer cells than the grid. With 16 channels and 4 columns
            // this gives 4 rows.
            int NumberOfRows = NumberOfChannelsInView / NumberOfColumns;
            TableLayoutPanel = new DoubleBufferedTableLayoutPanel();
            TableLayoutPanel.Padding = new Padding(1, 1, 1, 1);

            //add columns
            for (int i = 0; i < NumberOfColumns; ++i)
            {
                // Percent styles are relative to each other, so equal fractions share the width
                // evenly whatever their sum.
                TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.0f / NumberOfColumns));
                TableLayoutPanel.ColumnCount++;
            }

            //add rows
            for (int i = 0; i < NumberOfRows; ++i)
            {
                TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 1.0f / NumberOfRows));
                TableLayoutPanel.RowCount++;
            }

            //add pictureboxes
            int Ncells = TableLayoutPanel.RowCount * TableLayoutPanel.ColumnCount;
            for (int i = 0; i < Ncells; ++i)
            {
                var pbox = new PictureBox();
                pbox.Margin = new Padding(1, 1, 1, 1);
                pbox.Dock = DockStyle.Fill;
                // Pbox_Paint parses this name back into the cell index, so it must stay a plain
                // integer.
                pbox.Name = $"{i}"; //index of channel in ListOfChannelsInView, not actual channel
                pbox.Paint += Pbox_Paint;
                PictureBoxes[i] = pbox;
                // Controls added to a TableLayoutPanel fill cells row by row, so index i lands at
                // row i/4, column i%4. This matches the order of ListOfChannelsInView.
                TableLayoutPanel.Controls.Add(pbox); //adds in order of:row, col
            }
        }
        #region Form events
        
        private void SpikeShapeView_Resize(object sender, EventArgs e)
        {
            OnFormResize?.Invoke(this, new EventArgs());
        }
        #endregion

        #region Data handling

        public void UpdateDataInView(List<List<Spike>> spikes, float maxValueInRange, double threshold)
        {
            #region Method outline
            /*Collect the data for each spike selected for viewing in list of lists of Spikes. For each Spike in the spike list, scale the 
            voltage amplitude, and convert to float[] array. Scale the x-axis to match the pbox width according to number of data points per spike, and set the resulting
            points into the PointsToPlot list*/
            #endregion
            if (spikes == null) return;

            PointsToPlot = new List<List<PointF[]>>(ChannelList.Count);

            // The first picture box's size is used for every cell, since all cells are equal in
            // the percent grid.
            float H = PictureBoxes[0].Height;
            float W = PictureBoxes[0].Width;

            // Threshold is mapped like the spike samples: 0 sits at mid-height and
            // +maxValueInRange at the top. For example, H=100, threshold=50 and max=100 give y=25.
            ThresholdScaled = H/2 - threshold / maxValueInRange * H/2;

            for (int i = 0; i < spikes.Count; i++)
            {
                //plotting order goes top row left to right, second row left to right, etc. 
                //but ListOfChannelsInView is also in that order

                var channel = ListOfChannelsInView[i];

                // Channels in view that are no longer in ChannelList get an empty list in
                // PointsToPlot, so every later entry keeps its cell position.
                PointsToPlot.Add(new List<PointF[]>(100));
                if (!ChannelList.Contains(channel)) continue;

                //scale voltages
                var scaledSpikeVoltageData = ScaleYDataVoltageRange(spikes[i], maxValueInRange);

                int numberOfSpikesInChannel = spikes[i].Count;
                if (numberOfSpikesInChannel > 0)
                {
                    // Every spike in a channel is assumed to hold as many samples as the first
                    // one.
                    int length = scaledSpikeVoltageData[0].Length;
                    for (int j = 0; j < numberOfSpikesInChannel; ++j)
                    {
                        PointF[] points = new PointF[length];
                        int counter = 0;
                        for (int t = 0; t < length; ++t)
                        {
                            // Samples are spread across the full width: the first sample is at x=0
                            // and the last at x=W. This needs length>1, or every x becomes NaN.
                            var x = ((float)t / (length - 1)) * W;
                            var y = H/2 - (scaledSpikeVoltageData[j][t] * H/2);
                            // Samples that scale to an infinite y are dropped. The array is then
                            // trimmed to the count of kept points, so lines join across the gap.
                            if (!float.IsInfinity(y)) //skip points from defective spike detection
                            {
                                points[counter] = new PointF(x, y);
                                counter++;
                            }
                        }
                        //ListOfChannelsInView.IndexOf(channel) returns the index of the current channel, which indicates its position in the pbox array and thus the plotting list
                        PointsToPlot[ListOfChannelsInView.IndexOf(channel)].Add(points.SubArray(0, counter)); //channel added in order of view            
                    }
                }
            }
        }

        private List<float[]> ScaleYDataVoltageRange(List<Spike> yValues, float maxValueInRangeV)
        {
            var scaledYValues = new List<float[]>(yValues.Count);
            for (int i = 0; i < yValues.Count; ++i)
            {
                var unscaledSpikeValues = yValues[i].SpikeData;
                var scaledSpikeValues = new float[unscaledSpikeValues.Length];

                for (int j = 0; j < unscaledSpikeValues.Length; ++j)
                {
                    // Dividing by the range maps +/-maxValueInRangeV onto +/-1, i.e. one
                    // half-height above or below the center line.
                    scaledSpikeValues[j] = unscaledSpikeValues[j] / maxValueInRangeV;
                }
                scaledYValues.Add(scaledSpikeValues);
            }
            return scaledYValues;
        }


        #endregion

        #region Paint

        private void Pbox_Paint(object s, PaintEventArgs e)
        {
            //pboxes are laid out in order and in rows by the table layout grid;
            //therefore the current channel being plotted is the value of the Name string property/pbox array index
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            // The name is the cell index set in InitializeTableLayoutPanel, not a channel number.
            int pboxIndex = int.Parse(((PictureBox) s).Name);

            // Cells past the end of the view list, for example when fewer channels are selected
            // than there are cells, stay black.
            if (pboxIndex >= ListOfChannelsInView.Count)
                return;

            int channel = ListOfChannelsInView[pboxIndex];
            g.DrawString($"{channel}", Control.DefaultFont, Brushes.White, new PointF(0, 0));

            if (PointsToPlot == null) return;

            //draw the graph lines
            if(ColorList.Length <= channel)
                return;

            // Colors are indexed by channel number, as in the continuous and raster views.
            using (Pen pen = new Pen(ColorList[channel]))
            {
                // At most MaxSpikesPerChannelToPlot waveforms are drawn per cell to bound paint
                // time.
                for (int i = 0; i < Math.Min(PointsToPlot[pboxIndex].Count, MaxSpikesPerChannelToPlot); i++)
                {
                    g.DrawLines(pen, PointsToPlot[pboxIndex][i]);
                }
            }
            //UpperDepolarizationBound
            using (Pen thresholdPen = new Pen(Color.Gray))
            {
                g.DrawLine(thresholdPen, new PointF(0, (float)ThresholdScaled), new PointF(((PictureBox)s).Width, (float)ThresholdScaled));
            }


        }
        #endregion

        //structure for initializing viewer before creating first set of spike data
        public void InitializeChannelLists(Color[] colorList, List<int> listOfNeuralChannels, List<int> channelList, int numberOfChannelsInView, List<int> listOfChannelsInView)
        {
            ColorList = colorList;
            // Both neural lists are copied, so later changes to the caller's lists do not alter
            // the view.
            ListOfNeuralChannels = listOfNeuralChannels.ToList();
            ChannelList = channelList;
            NumberOfChannelsInView = numberOfChannelsInView;
            ListOfChannelsInView = listOfChannelsInView.ToList();
            // ChannelList and NumberOfChannelsInView must be set before this, as the scrollbar
            // range is derived from them.
            SetVScrollBar();
        }

        private void SpikeShapeView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the panel, so it can be shown again through RestoreView.
            // Closes for other reasons go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "SpikeShapeView";
        }


        #region ISpikeShapeView interface members

        int ISpikeShapeView.Top { get => Top; set => Top = value; }
        int ISpikeShapeView.Bottom => Bottom;
        int ISpikeShapeView.Left { get => Left; set => Left = value; }
        int ISpikeShapeView.Right => Right;

        void ISpikeShapeView.Show(DockPanel dockPanel, DockState dockState) => Show(dockPanel, dockState);

        event MouseEventHandler ISpikeShapeView.MouseWheel { add => MouseWheel += value; remove => MouseWheel -= value; }

        #endregion
    }
    #region Support classes

    /// <summary>
    /// Double buffering stops the grid flickering when all cells repaint on scroll.
    /// </summary>
    public class DoubleBufferedTableLayoutPanel : TableLayoutPanel
    {
        public DoubleBufferedTableLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }

    #endregion
}
