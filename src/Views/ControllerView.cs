/*
 * A dockable WinForms settings panel that turns user input into events and exposes its control
 * values as properties. The constructor builds the controls, disables the inputs, hides the sensor
 * groups and docks the panel. EnableUserControls later enables the base inputs and shows, and
 * where needed fills, each sensor group whose DataTypes flag is present. Text boxes raise their
 * events only on Return, while combo boxes, up-down controls and the track bar raise theirs on
 * every change. The motion-sensor boxes stay empty until InitializeMotionSensorRange fills them
 * from caller-supplied maxima.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using WeifenLuo.WinFormsUI.Docking;

namespace FileViewer.Views
{
    public class ControllerView : DockContent, IControllerView
    {
        #region Constructor
        public ControllerView(DockPanel dockPanel)
        {
            this.InitializeComponent();
            // The height is 500 + 120 = 620, the same as the designer's ClientSize height, so the
            // panel cannot shrink below its full layout.
            MinimumSize = new System.Drawing.Size(226, 500 + 120);
            DefaultDockState = DockState.DockLeft;
            txt_startTime.Enabled = false;
            txt_timeSpan.Enabled = false;
            cBox_VoltageRange.Enabled = false;
            updown_thresholdUv.Enabled = false;
            cbox_AudioScale.Enabled = false;
            // This runs before any caller can subscribe, so the ?. invoke in
            // cbox_AudioScale_SelectedIndexChanged finds no handler. The box simply starts on its
            // first item, "1".
            cbox_AudioScale.SelectedIndex = 0;
            tb_Volume.Enabled = false;
            this.CloseButtonVisible = false;
            groupBox1.Visible = false;
            grpBox_MultiMag.Visible = false;
            rmsGroupBox.Visible = false;
            // Constructing the view also docks and shows it in the given panel at DockLeft.
            base.Show(dockPanel, DefaultDockState);
            // The array has three slots, one per Sensor combo box. The cbox_MultMagN handlers
            // write slots 0, 1 and 2, and all slots start at 0.
            MultipleMagnetometerSelectedIndices = new int[3];
        }
        #endregion Constructor

        #region Events
        public event EventHandler StartTimeChange;
        public event EventHandler TimespanChange;
        public event EventHandler VoltageRangeChange;
        public event EventHandler ThresholdChange;
        public event EventHandler AudioScaleChange;
        public event EventHandler VolumeChange;
        public event EventHandler AccelerometerScaleChange;
        public event EventHandler GyroscopeScaleChange;
        public event EventHandler MagnetometerScaleChange;
        public event MultipleMagnetometerEventHandler MultipleMagnetometerSensorChange;
        public event AltimeterRangeEventHandler AltimeterRangeChange;
        public event ThermistorRangeEventHandler ThermistorRangeChange;
        public event CalculateRmsEventHandler CalculateRms;
        public event EventHandler RmsChannelValueChange;
        #endregion Events

        #region Public Properties
        /// <summary>
        /// Holds the last selected index of each multi-magnetometer box, written before
        /// MultipleMagnetometerSensorChange is raised. An array shorter than three would make a
        /// handler throw IndexOutOfRangeException.
        /// </summary>
        public int[] MultipleMagnetometerSelectedIndices { get; set; }
        public DockState DefaultDockState { get; set; }
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// The channel travels in the event args. The decimal value is cast to int, which drops any
        /// fraction.
        /// </summary>
        private void btn_RmsCalc_Click(object sender, EventArgs e)
        {
            int channelNumber = (int) numUpdown_rmsChan.Value;
            CalculateRms?.Invoke(this, new CalculateRmsEventArgs(channelNumber));
        }
        private void numUpdown_rmsChan_ValueChanged(object sender, EventArgs e)
        {
            RmsChannelValueChange?.Invoke(this, e);
        }
        #endregion Private Methods

        #region Public Methods
        public void UpdateThresholdUIStatus(bool status)
        {
            this.updown_thresholdUv.Enabled = status;
        }
        public void UpdateVoltageUIStatus(bool status)
        {
            this.cBox_VoltageRange.Enabled = status;
        }
        public void EnableMotionSensorControl(bool status)
        {
            this.cbox_AccelerometerRange.Enabled = status;
            this.cbox_GyroscopeRange.Enabled = status;
            this.cbox_MagnetometerRange.Enabled = status;
        }
        #endregion Public Methods

        #region View Interface Implementation
        #region Public Properties
        public string StartTime
        {
            get { return txt_startTime.Text; }
            set { txt_startTime.Text = value; }
        }

        public string TimeSpan
        {
            get { return txt_timeSpan.Text; }
            set { txt_timeSpan.Text = value; }
        }

        public int VoltageRangeIndex
        {
            get { return cBox_VoltageRange.SelectedIndex; }
            set { cBox_VoltageRange.SelectedIndex = value; }
        }

        public decimal Threshold
        {
            get { return updown_thresholdUv.Value; }
            set { updown_thresholdUv.Value = value; }
        }

        public int AudioScaleIndex
        {
            get { return cbox_AudioScale.SelectedIndex; }
            set { cbox_AudioScale.SelectedIndex = value; }
        }

        public int AccelerometerScaleIndex
        {
            get { return cbox_AccelerometerRange.SelectedIndex; }
            set { cbox_AccelerometerRange.SelectedIndex = value; }
        }

        public int GyroscopeScaleIndex
        {
            get { return cbox_GyroscopeRange.SelectedIndex; }
            set { cbox_GyroscopeRange.SelectedIndex = value; }
        }

        public int MagnetometerScaleIndex
        {
            get { return cbox_MagnetometerRange.SelectedIndex; }
            set { cbox_MagnetometerRange.SelectedIndex = value; }
        }

        public int RmsChannelMinimum
        {
            get { return (int) numUpdown_rmsChan.Minimum; }
            set { numUpdown_rmsChan.Minimum = value; }
        }
        public int RmsChannelMaximum
        {
            get { return (int) numUpdown_rmsChan.Maximum; }
            set { numUpdown_rmsChan.Maximum = value; }
        }
        /// <summary>
        /// Out-of-range values are ignored rather than passed on, because NumericUpDown throws
        /// ArgumentOutOfRangeException for them. With the designer's default range of 0 to 100,
        /// setting 150 leaves the current value unchanged.
        /// </summary>
        public int RmsChannelValue
        {
            get { return (int) numUpdown_rmsChan.Value; }
            set { if ((value >= numUpdown_rmsChan.Minimum) && (value <= numUpdown_rmsChan.Maximum))
                {
                    numUpdown_rmsChan.Value = value;
                }
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Called once the data types in the loaded data are known. Every group is shown or hidden
        /// on each call, so a later call with fewer flags hides groups that an earlier call showed.
        /// </summary>
        public void EnableUserControls(DataTypes dataTypesPresent)
        {
            txt_startTime.Enabled = true;
            txt_timeSpan.Enabled = true;
            cBox_VoltageRange.Enabled = true;
            updown_thresholdUv.Enabled = true;
            // A bitwise test, so several flags can be set at once and each matching group is shown
            // independently.
            if ((dataTypesPresent & DataTypes.kMotionSensors) != 0)
            {
                groupBox1.Visible = true;
                foreach(Control cont in groupBox1.Controls)
                {
                    cont.Enabled = true;
                }
            }
            else
            {
                groupBox1.Visible = false;
            }
            if ((dataTypesPresent & DataTypes.kVib3) != 0)
            {
                grpBox_MultiMag.Visible = true;
                foreach (Control cont in grpBox_MultiMag.Controls)
                {
                    cont.Enabled = true;
                    if (cont is ComboBox cbox)
                    {
                        // Items are added only when the box is empty, so repeated calls do not
                        // duplicate them. Each float becomes a string such as 0.75f → "0.75".
                        if (cbox.Items.Count == 0)
                        {
                            for (int iItem = 0; iItem < MultipleMagnetometerOptions.Count; iItem++)
                            {
                                cbox.Items.Add(MultipleMagnetometerOptions[iItem].ToString());
                            }
                        }
                        // Selecting the string "1", the first option, sets the box to index 0. If
                        // that changes the index, the box's cbox_MultMagN handler runs and raises
                        // MultipleMagnetometerSensorChange.
                        if (cbox.SelectedText == "")
                        {
                            cbox.SelectedItem = "1";
                        }
                    }
                }
            }
            else
            {
                grpBox_MultiMag.Visible = false;
            }
            if ((dataTypesPresent & DataTypes.kAltimeter) != 0)
            {
                grpAltimeterControls.Visible = true;
                cbox_altRange.Enabled = true;
                // FindString matches by prefix and returns the first hit. With the default 5 it
                // finds "5" at index 2 of {"1","2","5","10","20"}. Selecting that item runs
                // cbox_altRange_SelectedIndexChanged, which raises AltimeterRangeChange(5).
                cbox_altRange.SelectedIndex = cbox_altRange.FindString(defaultAltimeterRange.ToString());
            }
            else
            {
                grpAltimeterControls.Visible = false;
            }
            if ((dataTypesPresent & DataTypes.kThermistor) != 0)
            {
                groupbox_Thermistor.Visible = true;
                cbox_Thermistor.Enabled = true;
                // Works the same way as the altimeter: the default 5 selects index 2, and the
                // change handler raises ThermistorRangeChange(5).
                cbox_Thermistor.SelectedIndex = cbox_Thermistor.FindString(defaultThermistorRange.ToString());
            }
            else
            {
                groupbox_Thermistor.Visible = false;
            }
            // The RMS controls are shown for every data type, whatever the flags.
            rmsGroupBox.Visible = true;
            numUpdown_rmsChan.Visible = true;
            numUpdown_rmsChan.Enabled = true;
            btn_RmsCalc.Enabled = true;
        }
        public void EnableAudioControl(bool status)
        {
            cbox_AudioScale.Enabled = status;
            tb_Volume.Enabled = status;
        }
        /// <summary>
        /// An explicit implementation, so this overload is reachable only through an
        /// IControllerView reference. It re-docks the panel at the chosen state.
        /// </summary>
        void IControllerView.Show(DockPanel dockPanel, DockState dockState)
        {
            base.Show(dockPanel, dockState);
        }
        #endregion Public Methods
        #endregion View Interface Implementation

        #region Internal Items
        /// <summary>
        /// Each getter builds a new array on every call. The order matches cBox_VoltageRange's
        /// items, so an index from VoltageRangeIndex picks the same value here, for example index 3
        /// → 500.
        /// </summary>
        public ReadOnlyCollection<int> VoltageRangeOptions
        {
            get { return new ReadOnlyCollection<int>(new[] { 10, 50, 100, 500, 1000, 5000, 10000 }); }
        }
        /// <summary>
        /// Mirrors the strings in cbox_AudioScale, so AudioScaleIndex 4 corresponds to 0.1M.
        /// </summary>
        public ReadOnlyCollection<decimal> AudioScaleOptions
        {
            get { return new ReadOnlyCollection<decimal>(new[] { 1.0M, 0.75M, 0.5M, 0.25M, 0.1M, 0.05M, 0.02M, 0.01M, 0.005M }); }
        }
        /// <summary>
        /// These are the values written as strings into each multi-magnetometer box, so a stored
        /// index such as 3 selects 0.25 here.
        /// </summary>
        public ReadOnlyCollection<float> MultipleMagnetometerOptions
        {
            get { return new ReadOnlyCollection<float>(new[] { 1f, 0.75f, 0.5f, 0.25f, 0.1f, 0.05f, 0.02f, 0.01f, 0.005f }); }
        }
        /// <summary>
        /// Multiplied by each sensor's maximum in InitializeMotionSensorRange, which gives six
        /// choices per box.
        /// </summary>
        public ReadOnlyCollection<float> MotionSensorOptions
        {
            get { return new ReadOnlyCollection<float>(new[] { 1f, 0.75f, 0.5f, 0.25f, 0.1f, 0.05f }); }
        }
        /// <summary>
        /// Must be one of the cbox_altRange item strings for FindString to match it. The value 1
        /// would match "1" before "10".
        /// </summary>
        public readonly int defaultAltimeterRange = 5;
        public ReadOnlyCollection<int> AltimeterRangeOptions
        {
            get { return new ReadOnlyCollection<int>(new[] { 1, 2, 5, 10, 20 }); }
        }
        public readonly int defaultThermistorRange = 5;
        #endregion Internal Items

        #region Input Controls Events
        /// <summary>
        /// Only Return raises StartTimeChange. Handled and SuppressKeyPress keep that key from
        /// reaching the text box. Other edits raise nothing and are read through StartTime.
        /// </summary>
        private void txt_startTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                StartTimeChange?.Invoke(this, e);
            }
        }
        /// <summary>
        /// Works the same way as the start-time box, raising TimespanChange only on Return.
        /// </summary>
        private void txt_timeSpan_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                TimespanChange?.Invoke(this, e);
            }
        }
        private void cBox_VoltageRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            VoltageRangeIndex = cBox_VoltageRange.SelectedIndex;
            VoltageRangeChange?.Invoke(this, e);
        }
        private void updown_thresholdUv_ValueChanged(object sender, EventArgs e)
        {
            ThresholdChange?.Invoke(this, e);
        }
        private void cbox_AudioScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            AudioScaleIndex = cbox_AudioScale.SelectedIndex;
            AudioScaleChange?.Invoke(this, e);
        }
        private void tb_Volume_ValueChanged(object sender, EventArgs e)
        {
           // The track bar, not the view, is forwarded as sender. Its range is 1 to 10, the
           // TrackBar default maximum.
           VolumeChange?.Invoke(sender, e);
        }
        /// <summary>
        /// Items are cleared and rebuilt, so calling this again replaces the ranges rather than
        /// appending to them. With accelerometerMax 16 the items are "16", "12", "8", "4", "1.6"
        /// and "0.8".
        /// </summary>
        public void InitializeMotionSensorRange(float  accelerometerMax, float gyroscopeMax, float magnetometerMax)
        {
            cbox_AccelerometerRange.Items.Clear();
            cbox_GyroscopeRange.Items.Clear();
            cbox_MagnetometerRange.Items.Clear();

            var numIndices = MotionSensorOptions.Count;

            for (int iOptions = 0; iOptions < numIndices; iOptions++)
            {
                var item = MotionSensorOptions[iOptions];
                cbox_AccelerometerRange.Items.Add(GetStringFromMotionSensorValue(accelerometerMax, item));
                cbox_GyroscopeRange.Items.Add(GetStringFromMotionSensorValue(gyroscopeMax, item));
                cbox_MagnetometerRange.Items.Add(GetStringFromMotionSensorValue(magnetometerMax, item));
            }

            // Changing from the empty selection to index 0 raises each box's SelectedIndexChanged,
            // so subscribers receive the three scale-change events for the full-range option.
            cbox_AccelerometerRange.SelectedIndex = 0;
            cbox_GyroscopeRange.SelectedIndex = 0;
            cbox_MagnetometerRange.SelectedIndex = 0;
        }
        private string GetStringFromMotionSensorValue(float maxValue, float scalingValue)
        {
            // "0.#" keeps at most one decimal place and rounds. For example 4.9 × 0.05 = 0.245
            // gives "0.2", and 2000 × 0.05 gives "100".
            return string.Format("{0:0.#}", scalingValue * maxValue);
        }
        private void cbox_AccelerometerRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            AccelerometerScaleChange?.Invoke(this, e);
        }
        private void cbox_GyroscopeRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            GyroscopeScaleChange?.Invoke(this, e);
        }
        private void cbox_MagnetometerRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            MagnetometerScaleChange?.Invoke(this, e);
        }
        private void cbox_MultMag0_SelectedIndexChanged(object sender, EventArgs e)
        {
            int channelNumber = 0;
            // The index is stored before the event is raised because the event args carry only the
            // channel number. Subscribers read the new scale through
            // MultipleMagnetometerSelectedIndices.
            MultipleMagnetometerSelectedIndices[channelNumber] = ((ComboBox)sender).SelectedIndex;
            MultipleMagnetometerSensorChange?.Invoke(this, new MultipleMagnetometerScaleEventArgs(channelNumber));
        }
        private void cbox_MultMag1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int channelNumber = 1;
            MultipleMagnetometerSelectedIndices[channelNumber] = ((ComboBox)sender).SelectedIndex;
            MultipleMagnetometerSensorChange?.Invoke(this, new MultipleMagnetometerScaleEventArgs(channelNumber));
        }
        private void cbox_MultMag2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int channelNumber = 2;
            MultipleMagnetometerSelectedIndices[channelNumber] = ((ComboBox)sender).SelectedIndex;
            MultipleMagnetometerSensorChange?.Invoke(this, new MultipleMagnetometerScaleEventArgs(channelNumber));
        }
        private void cbox_altRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item strings are whole numbers, so the selection parses directly, for example
            // "10" → 10. The range is sent as a value rather than as an index.
            int altRange = int.Parse(((ComboBox)sender).SelectedItem.ToString());
            AltimeterRangeChange?.Invoke(this, new AltimeterRangeEventArgs(altRange));
        }

        private void cbox_Thermistor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the selected thermistor item, for example "20" → 20, and sends it in
            // ThermistorRangeEventArgs.
            int thermistorRange = int.Parse(((ComboBox)sender).SelectedItem.ToString());
            ThermistorRangeChange?.Invoke(this, new ThermistorRangeEventArgs(thermistorRange));
        }

        #endregion Input Controls Events

        #region Designer
        private IContainer components = null;

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The threshold box ranges from -6700 to 6700 and starts at 500. The voltage, audio,
        /// altimeter and thermistor boxes are DropDownList with fixed string items, and the
        /// motion-sensor and multi-magnetometer boxes are left empty and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControllerView));
            this.updown_thresholdUv = new NumericUpDown();
            this.lbl_threshold = new Label();
            this.cBox_VoltageRange = new ComboBox();
            this.lbl_voltageSpanUv = new Label();
            this.txt_timeSpan = new TextBox();
            this.txt_startTime = new TextBox();
            this.lbl_timeSpanS = new Label();
            this.lbl_timeStartS = new Label();
            this.lbl_Audio = new Label();
            this.cbox_AudioScale = new ComboBox();
            this.tb_Volume = new TrackBar();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.cbox_MagnetometerRange = new ComboBox();
            this.lbl_Mag = new Label();
            this.cbox_GyroscopeRange = new ComboBox();
            this.lbl_Gyro = new Label();
            this.cbox_AccelerometerRange = new ComboBox();
            this.lbl_Accl = new Label();
            this.grpBox_MultiMag = new GroupBox();
            this.cbox_MultMag2 = new ComboBox();
            this.label2 = new Label();
            this.cbox_MultMag1 = new ComboBox();
            this.label3 = new Label();
            this.cbox_MultMag0 = new ComboBox();
            this.label4 = new Label();
            this.grpAltimeterControls = new GroupBox();
            this.cbox_altRange = new ComboBox();
            this.label5 = new Label();
            this.groupbox_Thermistor = new GroupBox();
            this.cbox_Thermistor = new ComboBox();
            this.label6 = new Label();
            this.rmsGroupBox = new GroupBox();
            this.numUpdown_rmsChan = new NumericUpDown();
            this.lbl_rmsChannel = new Label();
            this.btn_RmsCalc = new Button();
            ((ISupportInitialize)(this.updown_thresholdUv)).BeginInit();
            ((ISupportInitialize)(this.tb_Volume)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.grpBox_MultiMag.SuspendLayout();
            this.grpAltimeterControls.SuspendLayout();
            this.groupbox_Thermistor.SuspendLayout();
            this.rmsGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.numUpdown_rmsChan)).BeginInit();
            this.SuspendLayout();
            //
            // updown_thresholdUv
            //
            this.updown_thresholdUv.Location = new System.Drawing.Point(125, 86);
            this.updown_thresholdUv.Maximum = new decimal(new int[] { 6700, 0, 0, 0 });
            this.updown_thresholdUv.Minimum = new decimal(new int[] { 6700, 0, 0, -2147483648 });
            this.updown_thresholdUv.Name = "updown_thresholdUv";
            this.updown_thresholdUv.Size = new System.Drawing.Size(75, 20);
            this.updown_thresholdUv.TabIndex = 31;
            this.updown_thresholdUv.Value = new decimal(new int[] { 500, 0, 0, 0 });
            this.updown_thresholdUv.ValueChanged += new EventHandler(this.updown_thresholdUv_ValueChanged);
            //
            // lbl_threshold
            //
            this.lbl_threshold.AutoSize = true;
            this.lbl_threshold.Location = new System.Drawing.Point(46, 88);
            this.lbl_threshold.Name = "lbl_threshold";
            this.lbl_threshold.Size = new System.Drawing.Size(76, 13);
            this.lbl_threshold.TabIndex = 30;
            this.lbl_threshold.Text = "Threshold (uV)";
            //
            // cBox_VoltageRange
            //
            this.cBox_VoltageRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cBox_VoltageRange.FormattingEnabled = true;
            this.cBox_VoltageRange.Items.AddRange(new object[] { "10", "50", "100", "500", "1000", "5000", "10000" });
            this.cBox_VoltageRange.Location = new System.Drawing.Point(124, 59);
            this.cBox_VoltageRange.Name = "cBox_VoltageRange";
            this.cBox_VoltageRange.Size = new System.Drawing.Size(76, 21);
            this.cBox_VoltageRange.TabIndex = 29;
            this.cBox_VoltageRange.SelectedIndexChanged += new EventHandler(this.cBox_VoltageRange_SelectedIndexChanged);
            //
            // lbl_voltageSpanUv
            //
            this.lbl_voltageSpanUv.AutoSize = true;
            this.lbl_voltageSpanUv.Location = new System.Drawing.Point(10, 62);
            this.lbl_voltageSpanUv.Name = "lbl_voltageSpanUv";
            this.lbl_voltageSpanUv.Size = new System.Drawing.Size(112, 13);
            this.lbl_voltageSpanUv.TabIndex = 28;
            this.lbl_voltageSpanUv.Text = "Voltage range (+/- uV)";
            //
            // txt_timeSpan
            //
            this.txt_timeSpan.Location = new System.Drawing.Point(124, 33);
            this.txt_timeSpan.Name = "txt_timeSpan";
            this.txt_timeSpan.Size = new System.Drawing.Size(76, 20);
            this.txt_timeSpan.TabIndex = 27;
            this.txt_timeSpan.KeyDown += new KeyEventHandler(this.txt_timeSpan_KeyDown);
            //
            // txt_startTime
            //
            this.txt_startTime.Location = new System.Drawing.Point(124, 7);
            this.txt_startTime.Name = "txt_startTime";
            this.txt_startTime.Size = new System.Drawing.Size(76, 20);
            this.txt_startTime.TabIndex = 26;
            this.txt_startTime.KeyDown += new KeyEventHandler(this.txt_startTime_KeyDown);
            //
            // lbl_timeSpanS
            //
            this.lbl_timeSpanS.AutoSize = true;
            this.lbl_timeSpanS.Location = new System.Drawing.Point(53, 37);
            this.lbl_timeSpanS.Name = "lbl_timeSpanS";
            this.lbl_timeSpanS.Size = new System.Drawing.Size(70, 13);
            this.lbl_timeSpanS.TabIndex = 25;
            this.lbl_timeSpanS.Text = "Time span (s)";
            //
            // lbl_timeStartS
            //
            this.lbl_timeStartS.AutoSize = true;
            this.lbl_timeStartS.Location = new System.Drawing.Point(58, 9);
            this.lbl_timeStartS.Name = "lbl_timeStartS";
            this.lbl_timeStartS.Size = new System.Drawing.Size(65, 13);
            this.lbl_timeStartS.TabIndex = 24;
            this.lbl_timeStartS.Text = "Start time (s)";
            //
            // lbl_Audio
            //
            this.lbl_Audio.AutoSize = true;
            this.lbl_Audio.Location = new System.Drawing.Point(54, 115);
            this.lbl_Audio.Name = "lbl_Audio";
            this.lbl_Audio.Size = new System.Drawing.Size(64, 13);
            this.lbl_Audio.TabIndex = 32;
            this.lbl_Audio.Text = "Audio range";
            //
            // cbox_AudioScale
            //
            this.cbox_AudioScale.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_AudioScale.FormattingEnabled = true;
            this.cbox_AudioScale.Items.AddRange(new object[] { "1", "0.75", "0.5", "0.25", "0.1", "0.05", "0.02", "0.01", "0.005" });
            this.cbox_AudioScale.Location = new System.Drawing.Point(124, 112);
            this.cbox_AudioScale.Name = "cbox_AudioScale";
            this.cbox_AudioScale.Size = new System.Drawing.Size(76, 21);
            this.cbox_AudioScale.TabIndex = 33;
            this.cbox_AudioScale.SelectedIndexChanged += new EventHandler(this.cbox_AudioScale_SelectedIndexChanged);
            //
            // tb_Volume
            //
            this.tb_Volume.Location = new System.Drawing.Point(61, 149);
            this.tb_Volume.Minimum = 1;
            this.tb_Volume.Name = "tb_Volume";
            this.tb_Volume.Size = new System.Drawing.Size(99, 45);
            this.tb_Volume.TabIndex = 34;
            this.tb_Volume.Value = 1;
            this.tb_Volume.ValueChanged += new EventHandler(this.tb_Volume_ValueChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(89, 133);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Volume";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.cbox_MagnetometerRange);
            this.groupBox1.Controls.Add(this.lbl_Mag);
            this.groupBox1.Controls.Add(this.cbox_GyroscopeRange);
            this.groupBox1.Controls.Add(this.lbl_Gyro);
            this.groupBox1.Controls.Add(this.cbox_AccelerometerRange);
            this.groupBox1.Controls.Add(this.lbl_Accl);
            this.groupBox1.Location = new System.Drawing.Point(15, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 129);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Motion sensor controls";
            //
            // cbox_MagnetometerRange
            //
            this.cbox_MagnetometerRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_MagnetometerRange.Enabled = false;
            this.cbox_MagnetometerRange.FormattingEnabled = true;
            this.cbox_MagnetometerRange.Location = new System.Drawing.Point(109, 95);
            this.cbox_MagnetometerRange.Name = "cbox_MagnetometerRange";
            this.cbox_MagnetometerRange.Size = new System.Drawing.Size(76, 21);
            this.cbox_MagnetometerRange.TabIndex = 39;
            this.cbox_MagnetometerRange.SelectedIndexChanged += new EventHandler(this.cbox_MagnetometerRange_SelectedIndexChanged);
            //
            // lbl_Mag
            //
            this.lbl_Mag.AutoSize = true;
            this.lbl_Mag.Location = new System.Drawing.Point(4, 98);
            this.lbl_Mag.Name = "lbl_Mag";
            this.lbl_Mag.Size = new System.Drawing.Size(105, 13);
            this.lbl_Mag.TabIndex = 38;
            this.lbl_Mag.Text = "Magnetometer range";
            //
            // cbox_GyroscopeRange
            //
            this.cbox_GyroscopeRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_GyroscopeRange.Enabled = false;
            this.cbox_GyroscopeRange.FormattingEnabled = true;
            this.cbox_GyroscopeRange.Location = new System.Drawing.Point(109, 62);
            this.cbox_GyroscopeRange.Name = "cbox_GyroscopeRange";
            this.cbox_GyroscopeRange.Size = new System.Drawing.Size(76, 21);
            this.cbox_GyroscopeRange.TabIndex = 37;
            this.cbox_GyroscopeRange.SelectedIndexChanged += new EventHandler(this.cbox_GyroscopeRange_SelectedIndexChanged);
            //
            // lbl_Gyro
            //
            this.lbl_Gyro.AutoSize = true;
            this.lbl_Gyro.Location = new System.Drawing.Point(16, 65);
            this.lbl_Gyro.Name = "lbl_Gyro";
            this.lbl_Gyro.Size = new System.Drawing.Size(88, 13);
            this.lbl_Gyro.TabIndex = 36;
            this.lbl_Gyro.Text = "Gyroscope range";
            //
            // cbox_AccelerometerRange
            //
            this.cbox_AccelerometerRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_AccelerometerRange.Enabled = false;
            this.cbox_AccelerometerRange.FormattingEnabled = true;
            this.cbox_AccelerometerRange.Location = new System.Drawing.Point(109, 25);
            this.cbox_AccelerometerRange.Name = "cbox_AccelerometerRange";
            this.cbox_AccelerometerRange.Size = new System.Drawing.Size(76, 21);
            this.cbox_AccelerometerRange.TabIndex = 35;
            this.cbox_AccelerometerRange.SelectedIndexChanged += new EventHandler(this.cbox_AccelerometerRange_SelectedIndexChanged);
            //
            // lbl_Accl
            //
            this.lbl_Accl.AutoSize = true;
            this.lbl_Accl.Location = new System.Drawing.Point(6, 30);
            this.lbl_Accl.Name = "lbl_Accl";
            this.lbl_Accl.Size = new System.Drawing.Size(105, 13);
            this.lbl_Accl.TabIndex = 34;
            this.lbl_Accl.Text = "Accelerometer range";
            //
            // grpBox_MultiMag
            //
            this.grpBox_MultiMag.Controls.Add(this.cbox_MultMag2);
            this.grpBox_MultiMag.Controls.Add(this.label2);
            this.grpBox_MultiMag.Controls.Add(this.cbox_MultMag1);
            this.grpBox_MultiMag.Controls.Add(this.label3);
            this.grpBox_MultiMag.Controls.Add(this.cbox_MultMag0);
            this.grpBox_MultiMag.Controls.Add(this.label4);
            this.grpBox_MultiMag.Location = new System.Drawing.Point(15, 297);
            this.grpBox_MultiMag.Name = "grpBox_MultiMag";
            this.grpBox_MultiMag.Size = new System.Drawing.Size(191, 118);
            this.grpBox_MultiMag.TabIndex = 40;
            this.grpBox_MultiMag.TabStop = false;
            this.grpBox_MultiMag.Text = "Multiple magnetometer controls";
            //
            // cbox_MultMag2
            //
            this.cbox_MultMag2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_MultMag2.Enabled = false;
            this.cbox_MultMag2.FormattingEnabled = true;
            this.cbox_MultMag2.Location = new System.Drawing.Point(64, 90);
            this.cbox_MultMag2.Name = "cbox_MultMag2";
            this.cbox_MultMag2.Size = new System.Drawing.Size(76, 21);
            this.cbox_MultMag2.TabIndex = 39;
            this.cbox_MultMag2.SelectedIndexChanged += new EventHandler(this.cbox_MultMag2_SelectedIndexChanged);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 98);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Sensor2";
            //
            // cbox_MultMag1
            //
            this.cbox_MultMag1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_MultMag1.Enabled = false;
            this.cbox_MultMag1.FormattingEnabled = true;
            this.cbox_MultMag1.Location = new System.Drawing.Point(64, 59);
            this.cbox_MultMag1.Name = "cbox_MultMag1";
            this.cbox_MultMag1.Size = new System.Drawing.Size(76, 21);
            this.cbox_MultMag1.TabIndex = 37;
            this.cbox_MultMag1.SelectedIndexChanged += new EventHandler(this.cbox_MultMag1_SelectedIndexChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Sensor 1";
            //
            // cbox_MultMag0
            //
            this.cbox_MultMag0.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_MultMag0.Enabled = false;
            this.cbox_MultMag0.FormattingEnabled = true;
            this.cbox_MultMag0.Location = new System.Drawing.Point(64, 27);
            this.cbox_MultMag0.Name = "cbox_MultMag0";
            this.cbox_MultMag0.Size = new System.Drawing.Size(76, 21);
            this.cbox_MultMag0.TabIndex = 35;
            this.cbox_MultMag0.SelectedIndexChanged += new EventHandler(this.cbox_MultMag0_SelectedIndexChanged);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "Sensor 0";
            //
            // grpAltimeterControls
            //
            this.grpAltimeterControls.Controls.Add(this.cbox_altRange);
            this.grpAltimeterControls.Controls.Add(this.label5);
            this.grpAltimeterControls.Location = new System.Drawing.Point(14, 411);
            this.grpAltimeterControls.Name = "grpAltimeterControls";
            this.grpAltimeterControls.Size = new System.Drawing.Size(192, 49);
            this.grpAltimeterControls.TabIndex = 41;
            this.grpAltimeterControls.TabStop = false;
            this.grpAltimeterControls.Text = "Altimeter controls";
            this.grpAltimeterControls.Visible = false;
            //
            // cbox_altRange
            //
            this.cbox_altRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_altRange.Enabled = false;
            this.cbox_altRange.FormattingEnabled = true;
            this.cbox_altRange.Items.AddRange(new object[] { "1", "2", "5", "10", "20" });
            this.cbox_altRange.Location = new System.Drawing.Point(65, 19);
            this.cbox_altRange.Name = "cbox_altRange";
            this.cbox_altRange.Size = new System.Drawing.Size(76, 21);
            this.cbox_altRange.TabIndex = 41;
            this.cbox_altRange.SelectedIndexChanged += new EventHandler(this.cbox_altRange_SelectedIndexChanged);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 40;
            this.label5.Text = "Range (m)";
            //
            // groupbox_Thermistor
            //
            this.groupbox_Thermistor.Controls.Add(this.cbox_Thermistor);
            this.groupbox_Thermistor.Controls.Add(this.label6);
            this.groupbox_Thermistor.Location = new System.Drawing.Point(13, 458);
            this.groupbox_Thermistor.Name = "groupbox_Thermistor";
            this.groupbox_Thermistor.Size = new System.Drawing.Size(192, 49);
            this.groupbox_Thermistor.TabIndex = 42;
            this.groupbox_Thermistor.TabStop = false;
            this.groupbox_Thermistor.Text = "Thermistor controls";
            this.groupbox_Thermistor.Visible = false;
            //
            // cbox_Thermistor
            //
            this.cbox_Thermistor.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbox_Thermistor.Enabled = false;
            this.cbox_Thermistor.FormattingEnabled = true;
            this.cbox_Thermistor.Items.AddRange(new object[] { "1", "2", "5", "10", "20" });
            this.cbox_Thermistor.Location = new System.Drawing.Point(79, 19);
            this.cbox_Thermistor.Name = "cbox_Thermistor";
            this.cbox_Thermistor.Size = new System.Drawing.Size(76, 21);
            this.cbox_Thermistor.TabIndex = 41;
            this.cbox_Thermistor.SelectedIndexChanged += new EventHandler(this.cbox_Thermistor_SelectedIndexChanged);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 40;
            this.label6.Text = "Range (deg)";
            //
            // rmsGroupBox
            //
            this.rmsGroupBox.Controls.Add(this.numUpdown_rmsChan);
            this.rmsGroupBox.Controls.Add(this.lbl_rmsChannel);
            this.rmsGroupBox.Controls.Add(this.btn_RmsCalc);
            this.rmsGroupBox.Location = new System.Drawing.Point(22, 509);
            this.rmsGroupBox.Name = "rmsGroupBox";
            this.rmsGroupBox.Size = new System.Drawing.Size(177, 90);
            this.rmsGroupBox.TabIndex = 43;
            this.rmsGroupBox.TabStop = false;
            this.rmsGroupBox.Text = "RMS (AC)";
            //
            // numUpdown_rmsChan
            //
            this.numUpdown_rmsChan.Location = new System.Drawing.Point(102, 14);
            this.numUpdown_rmsChan.Name = "numUpdown_rmsChan";
            this.numUpdown_rmsChan.Size = new System.Drawing.Size(64, 20);
            this.numUpdown_rmsChan.TabIndex = 7;
            this.numUpdown_rmsChan.ValueChanged += new EventHandler(this.numUpdown_rmsChan_ValueChanged);
            //
            // lbl_rmsChannel
            //
            this.lbl_rmsChannel.AutoSize = true;
            this.lbl_rmsChannel.Location = new System.Drawing.Point(6, 16);
            this.lbl_rmsChannel.Name = "lbl_rmsChannel";
            this.lbl_rmsChannel.Size = new System.Drawing.Size(84, 13);
            this.lbl_rmsChannel.TabIndex = 5;
            this.lbl_rmsChannel.Text = "Channel number";
            this.lbl_rmsChannel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            //
            // btn_RmsCalc
            //
            this.btn_RmsCalc.Location = new System.Drawing.Point(57, 40);
            this.btn_RmsCalc.Name = "btn_RmsCalc";
            this.btn_RmsCalc.Size = new System.Drawing.Size(63, 19);
            this.btn_RmsCalc.TabIndex = 4;
            this.btn_RmsCalc.Text = "Calculate";
            this.btn_RmsCalc.UseVisualStyleBackColor = true;
            this.btn_RmsCalc.Click += new EventHandler(this.btn_RmsCalc_Click);
            //
            // ControllerView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(226, 620);
            this.Controls.Add(this.rmsGroupBox);
            this.Controls.Add(this.groupbox_Thermistor);
            this.Controls.Add(this.grpAltimeterControls);
            this.Controls.Add(this.grpBox_MultiMag);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_Volume);
            this.Controls.Add(this.cbox_AudioScale);
            this.Controls.Add(this.lbl_Audio);
            this.Controls.Add(this.updown_thresholdUv);
            this.Controls.Add(this.lbl_threshold);
            this.Controls.Add(this.cBox_VoltageRange);
            this.Controls.Add(this.lbl_voltageSpanUv);
            this.Controls.Add(this.txt_timeSpan);
            this.Controls.Add(this.txt_startTime);
            this.Controls.Add(this.lbl_timeSpanS);
            this.Controls.Add(this.lbl_timeStartS);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ControllerView";
            this.Text = "Settings";
            ((ISupportInitialize)(this.updown_thresholdUv)).EndInit();
            ((ISupportInitialize)(this.tb_Volume)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpBox_MultiMag.ResumeLayout(false);
            this.grpBox_MultiMag.PerformLayout();
            this.grpAltimeterControls.ResumeLayout(false);
            this.grpAltimeterControls.PerformLayout();
            this.groupbox_Thermistor.ResumeLayout(false);
            this.groupbox_Thermistor.PerformLayout();
            this.rmsGroupBox.ResumeLayout(false);
            this.rmsGroupBox.PerformLayout();
            ((ISupportInitialize)(this.numUpdown_rmsChan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls that callers elsewhere in the assembly may touch are internal. Labels, groups
        /// and the RMS controls are private.
        /// </summary>
        internal NumericUpDown updown_thresholdUv;
        private Label lbl_threshold;
        internal ComboBox cBox_VoltageRange;
        private Label lbl_voltageSpanUv;
        internal TextBox txt_timeSpan;
        internal TextBox txt_startTime;
        private Label lbl_timeSpanS;
        private Label lbl_timeStartS;
        private Label lbl_Audio;
        internal ComboBox cbox_AudioScale;
        private TrackBar tb_Volume;
        private Label label1;
        private GroupBox groupBox1;
        internal ComboBox cbox_MagnetometerRange;
        private Label lbl_Mag;
        internal ComboBox cbox_GyroscopeRange;
        private Label lbl_Gyro;
        internal ComboBox cbox_AccelerometerRange;
        private Label lbl_Accl;
        private GroupBox grpBox_MultiMag;
        internal ComboBox cbox_MultMag2;
        private Label label2;
        internal ComboBox cbox_MultMag1;
        private Label label3;
        internal ComboBox cbox_MultMag0;
        private Label label4;
        private GroupBox grpAltimeterControls;
        private Label label5;
        internal ComboBox cbox_altRange;
        private GroupBox groupbox_Thermistor;
        internal ComboBox cbox_Thermistor;
        private Label label6;
        private GroupBox rmsGroupBox;
        private Button btn_RmsCalc;
        private Label lbl_rmsChannel;
        private NumericUpDown numUpdown_rmsChan;
        #endregion Designer
    }
}
