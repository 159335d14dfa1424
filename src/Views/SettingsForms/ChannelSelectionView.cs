/*
 * Builds a window at run time where the user ticks which channels to show, gives each channel a
 * colour and sets how many channels appear in the view at once. The constructor lays out one
 * checkbox and one colour button per channel, in columns of sixteen, followed by a count box and
 * an Apply button. Checkbox handlers keep ListOfChannelsToDisplay in step with the ticks as they
 * change. Colour buttons open a throwaway dropdown that writes the pick into ColorList. Apply
 * checks the list and the count before raising ApplyChannelSelection. When the user closes the
 * window it is only hidden, so the same instance and its state can be shown again.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace FileViewer.Views.SettingsForms
{
    public partial class ChannelSelectionView : Form, IChannelSelectionView
    {
        #region Constants
        /// <summary>
        /// Sets both the number of rows per column in the layout and the largest count Apply
        /// accepts in the number box.
        /// </summary>
        private const int MaxNumberOfChannelsInView = 16;
        #endregion

        #region Properties

        /// <summary>
        /// Holds the ids of the ticked channels. The constructor stores the caller's list itself,
        /// not a copy, so tick changes edit that list in place until 'Select all' swaps in a new
        /// one.
        /// </summary>
        public List<int> ListOfChannelsToDisplay { get; set; }
        public int NumberOfChannels { get; set; }
        public List<int> ListOfChannelsChecked { get; set; }
        /// <summary>
        /// Indexed by channel id, not by position in the channel list, so it needs an entry at
        /// every id shown.
        /// </summary>
        public Color[] ColorList { get; set; }
        /// <summary>
        /// Starts at the constructor's default and changes only after Apply passes its checks.
        /// </summary>
        public int NumberOfChannelsInView { get; set; }

        /// <summary>
        /// Points to the dropdown most recently opened by a colour button; each click disposes it
        /// and creates a new one.
        /// </summary>
        private ColorDropdown ColorDropDown { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised by Apply only after its checks pass, once the list is sorted and
        /// NumberOfChannelsInView is set, so listeners can read both from the view.
        /// </summary>
        public event EventHandler ApplyChannelSelection; 

        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Expects a non-empty channel list, because the label and the Apply button are placed by
        /// indexing into the checkbox array.
        /// </summary>
        public ChannelSelectionView(List<int> listOfNeuralChannels, int defaultNumberOfChannels, Color[] colorList)
        {
            this.DoubleBuffered = true;
            InitializeComponent();

            // Allow the view to be opened again after the user has closed the window.
            // User closes the view case: we only hide the window.
            base.FormClosing += new
 FormClosingEventHandler(ChannelSelectionView_FormClosing); 
    ColorList = colorList;
            NumberOfChannelsInView = defaultNumberOfChannels;
            ListOfChannelsToDisplay = listOfNeuralChannels;
            AutoSize = true;
            // Spacing in pixels: 20 between rows and 250 between columns, which leaves room for a
            // 90-pixel checkbox plus its 145-pixel colour button.
            int verticalIncrement = 20;
            int verticalIncrementForNewColumn = 250;
            int maxNumberOfChannelsInRow = MaxNumberOfChannelsInView;
            this.NumberOfChannels = ListOfChannelsToDisplay.Count;


            // Add 'Select all' and 'Select none' buttons
            Button btn_AllChannels = new Button();
            btn_AllChannels.Text = "Select all";
            btn_AllChannels.Top = 10;
            btn_AllChannels.AutoSize = true;
            Controls.Add(btn_AllChannels);
            btn_AllChannels.Click += new EventHandler(this.btn_AllChannels_Click);

            Button btn_NoChannels = new Button();
            btn_NoChannels.Text = "Select none";
            btn_NoChannels.Top = 10;
            btn_NoChannels.AutoSize = true;
            Controls.Add(btn_NoChannels);
            btn_NoChannels.Click += new EventHandler(this.btn_NoChannels_Click);

            // Twice the button height leaves a gap below the two buttons, which sit at Top 10,
            // before the first checkbox row.
            int verticalOffset = btn_AllChannels.Height * 2; //Have checkboxes start underneath button.
            //Add channel check boxes.
            CheckBoxChannel[] checkBoxChannelArray = new CheckBoxChannel[NumberOfChannels];
            for (int i = 0; i < ListOfChannelsToDisplay.Count; i++)
            {
                int channelVal = ListOfChannelsToDisplay[i];
                // Fills each column from top to bottom. With 16 rows, index 17 gets row 1 and
                // column 1, so Left is 250 and Top is the offset plus 20.
                int verticalPositionID = i % (maxNumberOfChannelsInRow);
                int horizontalPositionID = i / (maxNumberOfChannelsInRow);
                checkBoxChannelArray[i] = new
            CheckBoxChannel(channelVal);
                checkBoxChannelArray[i].Left = horizontalPositionID * verticalIncrementForNewColumn;
                checkBoxChannelArray[i].Top = verticalOffset + (verticalPositionID * verticalIncrement);
                checkBoxChannelArray[i].Width = 90;
                // The box is ticked before CheckedChanged is hooked up, so the starting state does
                // not add each id a second time to a list that already holds it.
                checkBoxChannelArray[i].Checked = true;
                checkBoxChannelArray[i].CheckedChanged += new EventHandler(this.CheckboxChanged);

                // The starting colour comes from the palette by channel id, wrapping with the
                // modulus when ids exceed the palette length. ColorList is not read here.
                ColorButton colorButton = new ColorButton(channelVal, FileViewer.ViewerTools.DrawingTools.ColorPalette[channelVal % FileViewer.ViewerTools.DrawingTools.ColorPalette.Length]);
                this.Controls.Add(colorButton);
                colorButton.Size = new Size(145, 21);
                colorButton.Location = new Point(checkBoxChannelArray[i].Left + checkBoxChannelArray[i].Width, checkBoxChannelArray[i].Top);
                colorButton.Click += new EventHandler(this.colorButton_Click);
                // Paint runs after the button's own drawing, so ColorButton_Paint draws the
                // swatch, the colour name and the arrow on top of a plain button.
                colorButton.Paint += new PaintEventHandler(this.ColorButton_Paint);
                colorButton.Refresh();
            }
            // The checkboxes join the form after all the colour buttons.
            Controls.AddRange(checkBoxChannelArray);

            //Add number of channels label
            Label label = new Label();
            label.AutoSize = true;
            label.Name = "numChannelsLabel";
            label.Text = "Number of channels to display:";
            // Anchors to the last row of the first column. With 20 channels, Math.Min(15, 19)
            // picks box 15, which sits lowest because later boxes start a new column; with 5
            // channels it picks box 4. The label goes two rows below that box.
            label.Top = checkBoxChannelArray[Math.Min(maxNumberOfChannelsInRow - 1, checkBoxChannelArray.Length - 1)].Top + 2 * verticalIncrement;
            label.Left = (ClientSize.Width / 2) - (label.Width);
            this.Controls.Add(label);

            //Add number of channels text box.
            TextBox TextBox_NumberOfChannels = new TextBox();
            // Apply looks this box up again by this name through Controls.Find.
            TextBox_NumberOfChannels.Name = "numChannelsText";
            TextBox_NumberOfChannels.Text = defaultNumberOfChannels.ToString();
            TextBox_NumberOfChannels.Top = label.Top;
            TextBox_NumberOfChannels.Left = label.Right + 1;
            this.Controls.Add(TextBox_NumberOfChannels);

            // Add 'Apply' button
            Button Apply = new Button();
            Apply.Text = "Apply";
            // Four rows below the anchor box, which puts it two rows below the count label.
            Apply.Top = checkBoxChannelArray[Math.Min(maxNumberOfChannelsInRow - 1, checkBoxChannelArray.Length - 1)].Top + 2 * verticalIncrement * 2;
            Apply.Left = (ClientSize.Width - Apply.Width) / 2;
            this.Controls.Add(Apply);
            Apply.Click += new EventHandler(this.btn_Apply_Click);


            //Align buttons after calculating each Buttons width.
            btn_AllChannels.Left = (ClientSize.Width - btn_AllChannels.Width) / 3;
            btn_NoChannels.Left = Math.Max(((ClientSize.Width - btn_NoChannels.Width) / 3 * 2), btn_AllChannels.Location.X + btn_AllChannels.Size.Width + 3);
        }
        /// <summary>
        /// Draws a fixed pixel layout. On the 145-wide buttons the divider falls at x 125 and the
        /// arrow triangle spans x 131 to 139, with its tip at (135, 12). The colour name starts at
        /// x 19, just right of the 11-pixel swatch at (4, 4).
        /// </summary>
        private void ColorButton_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            ColorButton button = (ColorButton)sender;
            int size = 11;
            int squarePosX = 4;
            int squarePosBot = 4;
            int colorNamePos = 3;
            int dividerPosX = button.Width - 20;
            int dividerMargin = 2;

            Point[] arrowVertices =
            {
                new Point(button.Width - 14, 7),
                new Point(button.Width - 6, 7),
                new Point(button.Width - 10, 12),
            };

            using (SolidBrush textBrush = new SolidBrush(Color.Black))
            {
                graphics.DrawString(button.color.Name, DefaultFont, textBrush, new Point(squarePosX * 2 + size, colorNamePos));
            }

            using (SolidBrush swatchBrush = new SolidBrush(button.color))
            {
                graphics.FillRectangle(swatchBrush, new Rectangle(squarePosX, squarePosBot, size, size));
            }

            using (Pen outlinePen = new Pen(Color.Black))
            {
                graphics.DrawRectangle(outlinePen, new Rectangle(squarePosX, squarePosBot, size, size));
            }

            using (Pen dividerPen = new Pen(Color.DarkGray))
            {
                graphics.DrawLine(dividerPen, dividerPosX, dividerMargin, dividerPosX, button.Height - dividerMargin);
            }

            using (SolidBrush arrowBrush = new SolidBrush(Color.DarkSlateBlue))
            {
                graphics.FillPolygon(arrowBrush, arrowVertices);
            }
        }

        /// <summary>
        /// Each click places a new dropdown over the button and opens it straight away. The
        /// dropdown is disposed once a colour is picked, or at the next click.
        /// </summary>
        private void colorButton_Click(object sender, EventArgs e)
        {
            ColorButton button = (ColorButton)sender;

            // A dropdown closed without a pick is disposed here, so they do not pile up.
            ColorDropDown?.Dispose();
            // The dropdown carries the channel id, so the selection handler knows which ColorList
            // entry and which button to update.
            ColorDropDown = new ColorDropdown(button.chanId);
            ColorDropDown.SelectedIndexChanged += new EventHandler(ColorDropDown_SelectedIndexChanged);
            ColorDropDown.Location = button.Location;
            ColorDropDown.Width = button.Width;
            this.Controls.Add(ColorDropDown);
            // Opening the list straight away makes the button act as a dropdown; while the combo
            // box exists it covers the button.
            ColorDropDown.DroppedDown = true;
        }

        /// <summary>
        /// Writes the picked palette colour into ColorList at the dropdown's channel id, repaints
        /// each ColorButton with that id, and then disposes the dropdown.
        /// </summary>
        private void ColorDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorDropdown dropdown = (ColorDropdown)sender;
            int chanId = dropdown.ChannelId;
            ColorList[chanId] = (Color)(dropdown.Items[dropdown.SelectedIndex]);
            foreach (Control control in this.Controls)
            {
                if (control is ColorButton)
                {
                    if (((ColorButton)control).chanId == chanId)
                    {
                        ((ColorButton)(control)).color = ColorList[chanId];
                        control.Refresh();
                    }
                }
            }
            // Disposing takes the combo box off the form, which shows the repainted button
            // underneath again.
            dropdown.Dispose();
        }

        public void ShowView()
        {
            this.Show();
        }

        /// <summary>
        /// Occurs when the view form is closed by the user.
        /// </summary>
        private void ChannelSelectionView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only hide...
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form and its controls alive. A close for any reason other
                // than the user closing it goes ahead.
                e.Cancel = true;
                this.Hide();
            }
        }

        private void btn_AllChannels_Click(object sender, EventArgs e)
        {
            // Builds a new list from the boxes instead of keeping the one CheckboxChanged edited,
            // so each id appears once, in control order.
            List<int> selectList = new List<int>(256);
            foreach (Control eachControl in Controls)
            {
                if (eachControl.GetType() == typeof(CheckBoxChannel))
                {
                    CheckBoxChannel checkBox = (CheckBoxChannel)eachControl;
                    // Ticking a box that was unticked fires CheckboxChanged, which adds the id to
                    // the old list; that list is cleared and replaced just below.
                    checkBox.Checked = true;
                    // Reads the id from the second word of the 'Channel N' text. If parsing fails,
                    // TryParse leaves 0.
                    int.TryParse(checkBox.Text.Split(' ')[1], out int indexVal);
                    selectList.Add(indexVal);
                }
            }
            ListOfChannelsToDisplay.Clear();
            ListOfChannelsToDisplay = selectList.ToList();
        }

        private void btn_NoChannels_Click(object sender, EventArgs e)
        {
            foreach (Control eachControl in Controls)
            {
                if (eachControl.GetType() == typeof(CheckBoxChannel))
                {
                    CheckBoxChannel checkBox = (CheckBoxChannel)eachControl;
                    checkBox.Checked = false;
                }
            }
            // Each unticked box has already removed its id through CheckboxChanged. Clear empties
            // whatever is left, such as ids that were added more than once.
            ListOfChannelsToDisplay.Clear();
        }

        /// <summary>
        /// Keeps the list in step with one box. A tick appends the id, so the list stays unsorted
        /// until Apply; an untick removes the first matching entry.
        /// </summary>
        private void CheckboxChanged(object sender, EventArgs e)
        {
            CheckBoxChannel checkBox = (CheckBoxChannel)sender;
            if (checkBox.CheckState == CheckState.Checked)
            {
                ListOfChannelsToDisplay.Add(checkBox.chanId);
            }
            else
            {
                ListOfChannelsToDisplay.Remove(checkBox.chanId);
            }
        }

        /// <summary>
        /// Handle the 'Apply' button click. Makes sure something is selected 
        /// and then updates ListOfChannelsToDisplay.
        /// </summary>
        private void btn_Apply_Click(object sender, EventArgs e)
        {
            // Checked first, so an empty selection gets its own message before the count box is
            // read.
            if (ListOfChannelsToDisplay.Count == 0)
            {
                MessageBox.Show("Please select at least one channel to display.", "Channel selection error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Gets the textbox from the view.
            if (!int.TryParse(((TextBox)(Controls.Find("numChannelsText", true)[0])).Text, out int tempNumVal) || tempNumVal > MaxNumberOfChannelsInView || tempNumVal <= 0 || ListOfChannelsToDisplay.Count < tempNumVal)
            {
                // Reached when the count is not an integer, is below 1 or above 16, or is more
                // than the number of ticked channels. With 5 ticked, '3' passes, but '8' and '0'
                // do not.
                MessageBox.Show("Please enter an integer number of channels to view, between 0 and the number of channels you have selected, up to a maximum of 16.", "Channel selection error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Sorted here because ticks append ids in click order.
            ListOfChannelsToDisplay.Sort();
            NumberOfChannelsInView = tempNumVal;

            ApplyChannelSelection?.Invoke(this, e);
        
    }

        /// <summary>
        /// Will update ListOfChannelsToDisplay, which is ListOfChannelsChecked.
        /// </summary>
        private void GetNewListOfChannels()
        {
            ListOfChannelsChecked.Sort();
            ListOfChannelsToDisplay = ListOfChannelsChecked.ToList();
        }


        /// <summary>
        /// Channel selection form closing event.
        /// </summary>
        private void ChannelSelectionForm_FormClosing(object sender,
    FormClosingEventArgs e)
        {
            // Only hide form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        #endregion

        /// <summary>
        /// These explicit interface members pass straight through to the Form's own methods.
        /// </summary>
        void IChannelSelectionView.Close()
        {
            Close();
        }

        void IChannelSelectionView.SuspendLayout()
        {
            this.SuspendLayout();
        }

        void IChannelSelectionView.ResumeLayout()
        {
            this.ResumeLayout();
        }
    }


    /// <summary>
    /// Channel Selection Checkbox class.
    /// </summary>
    class CheckBoxChannel : CheckBox
    {
        /// <summary>
        /// Set once, in the constructor. The 'Channel N' text built from it is what 'Select all'
        /// parses back into an id.
        /// </summary>
        public int chanId { get; private set; }

        public CheckBoxChannel(int chanId)
        {
            Text = "Channel " + chanId;
            this.chanId = chanId;
        }
    }

    /// <summary>
    /// Carries a channel id and the colour its Paint handler draws. The selection handler updates
    /// color and then calls Refresh.
    /// </summary>
    class ColorButton : Button
    {
        public int chanId { get; private set; }
        public Color color { get; set; }

        public ColorButton(int chanId, Color color)
        {
            this.chanId = chanId;
            this.color = color;
        }

    }

    /// <summary>
    /// Channel Selection ComboBox class.
    /// </summary>
    class ColorDropdown : ComboBox
    {
        public int ChannelId
        {
            get;
            private set;
        }

        public Color ChannelColor
        {
            get;
            private set;
        }

        public ColorDropdown(int chanId)
        {
            // Owner draw sends every item through ColorDropdown_DrawItem, and DropDownList blocks
            // typed text, so only palette entries can be picked.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawItem += new DrawItemEventHandler(ColorDropdown_DrawItem);

            // Items hold Color values in palette order, so an index in this list is also a palette
            // index.
            for (int i = 0; i < FileViewer.ViewerTools.DrawingTools.ColorPalette.Length; i++)
            {
                Items.Add(FileViewer.ViewerTools.DrawingTools.ColorPalette[i]);
            }
            ChannelId = chanId;

        }

        /// <summary>
        /// Wraps the channel index by the list length, so index 18 with 16 colours reads entry 2.
        /// Returns that colour's position in the palette, or -1 when it is not in the palette.
        /// </summary>
        public static int GetColorIndex(int channelIndex, Color[] colorList)
        {
            Color a = colorList[channelIndex % colorList.Length];

            return Array.IndexOf(FileViewer.ViewerTools.DrawingTools.ColorPalette, a);
        }
        public void SetDefaultIndex(Color[] colorList)
        {
            // A result of -1 leaves nothing selected.
            this.SelectedIndex = GetColorIndex(ChannelId, colorList);
        }

        private void ColorDropdown_DrawItem(object sender, DrawItemEventArgs e)
        {
            // A negative index arrives when there is no item to draw.
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();

            int outlineSize = 2;
            int boxSize = 2;
            // The square fits the item height less 2 pixels on each side. A 15-pixel item gives an
            // 11-pixel square at Left plus 2 and Top plus 2.
            int colorSquareSize = e.Bounds.Height - 2 * outlineSize;
            Color c = (Color)(Items[e.Index]);
            Rectangle colorSquare = new Rectangle(e.Bounds.Left + boxSize, e.Bounds.Top + outlineSize, colorSquareSize, colorSquareSize);

            using (SolidBrush fillBrush = new SolidBrush(c))
            {
                e.Graphics.FillRectangle(fillBrush, colorSquare);
            }
            using (Pen drawSquare = new Pen(Color.Black))
            {
                e.Graphics.DrawRectangle(drawSquare, colorSquare);
            }
            using (Font font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular))
            {
                using (StringFormat stringFormat = new StringFormat()
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center
                })
                {
                    // The text starts 6 pixels past the square's right edge and is centred on the
                    // item's middle line through LineAlignment.Center.
                    int x = e.Bounds.Left + 4 * boxSize + colorSquareSize;
                    int y = e.Bounds.Top + (e.Bounds.Height / 2);
                    e.Graphics.DrawString(c.Name, font, Brushes.Black, x, y, stringFormat);
                }
            }
        }
    }
}
