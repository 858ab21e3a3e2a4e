/*
 * Builds one meter row and the event types it raises. The owner sets MeterId, Selected,
 * CurrentCorrection and CurrentState from outside; the row itself changes no meter and only
 * reports clicks. A radio click raises meterChanged, Apply Mode raises modeChanged with the chosen
 * Mode, and the step button raises meterInit. For a serial meter, meterInit also carries a port
 * built from the row's SerialPortControl, which the Port button shows in a dialog. What the step
 * does is left to the subscriber.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using WelnoNix.Hardware;
using WelnoNix.Hardware.Meters;
using WelnoNix.Licensing;
using WelnoNix.Licensing.ColorCorrection;

namespace WelnoNix.Controls.MeterConfigControls
{
    public delegate void MeterListEventHandler(object sender, MeterListEventArgs e);
    public delegate void SelectedMeterChangedEventHandler(object sender, EventArgs e);
    public delegate void InitMeterEventHandler(object sender, MeterInitEventArgs e);
    public delegate void ModeChangedEventHandler(object sender, ModeEventArgs e);

    /// <summary>
    /// Carries only the action text it was created with.
    /// </summary>
    public class MeterListEventArgs : EventArgs
    {
        private string action;

        public MeterListEventArgs(string action)
        {
            this.action = action;
        }

        public string Action
        {
            get { return action; }
        }
    }

    /// <summary>
    /// Asks the list to move a meter one step; SerialNumber is the licence's, which the meter's
    /// own must equal. SPort is set only for a serial meter.
    /// </summary>
    public class MeterInitEventArgs : EventArgs
    {
        public Guid MeterId { get; set; }
        public string SerialNumber { get; set; }
        public MeterType MType { get; set; }
        /// <summary>
        /// Left null when the row's port button is hidden, that is, for a connection that is not
        /// serial.
        /// </summary>
        public SerialPort SPort { get; set; }
    }

    public class ModeEventArgs : EventArgs
    {
        public Guid MeterId { get; set; }
        public Mode MeasurementMode { get; set; }
    }

    /// <summary>
    /// One row of the meter list: a licensed meter with its correction modes, its state and the
    /// button that moves it one step (connect, calibrate, reset). A serial meter also takes its
    /// port settings here.
    /// </summary>
    public class MeterSelectionControl : UserControl
    {
        private MeterType meterType;
        private string serialNumber;
        /// <summary>
        /// The constructor does not set this, so events carry Guid.Empty until the owner assigns
        /// MeterId.
        /// </summary>
        private Guid meterId;
        private RadioButton rbSelect;
        private ComboBox cbMode;
        private Button btnApplyMode;
        private Label lblState;
        private Button btnStep;
        private Button btnPort;
        /// <summary>
        /// One instance lives as long as the row. Its settings survive between port dialogs and are
        /// still there when the step button reads them.
        /// </summary>
        private SerialPortControl serialPortControl;

        public event SelectedMeterChangedEventHandler meterChanged;
        public event InitMeterEventHandler meterInit;
        public event ModeChangedEventHandler modeChanged;

        public MeterSelectionControl(MeterType mType, ConnectionType cType, string serialNumber, ModeCorrectionCollection corrections, MeterState state)
        {
            this.meterType = mType;
            this.serialNumber = serialNumber;
            rbSelect = new RadioButton { Left = 3, Top = 3, Width = 150, Text = mType + " " + serialNumber };
            // A radio button alone in its own row is not unchecked by clicks in other rows;
            // Selected lets the owner set its state.
            rbSelect.Click += delegate { if (meterChanged != null) meterChanged(this, EventArgs.Empty); };
            cbMode = new ComboBox { Left = 156, Top = 3, Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            // Modes are listed in the order of the licence's correction collection. With an empty
            // collection the list is empty and Apply Mode raises nothing.
            foreach (ModeCorrection correction in corrections)
            {
                cbMode.Items.Add(correction.Mode);
            }
            btnApplyMode = new Button { Left = 312, Top = 2, Width = 90, Text = "Apply Mode" };
            btnApplyMode.Click += delegate
            {
                // Nothing is raised while no mode is chosen or nobody has subscribed.
                if (cbMode.SelectedItem != null && modeChanged != null)
                    modeChanged(this, new ModeEventArgs { MeterId = meterId, MeasurementMode = (Mode)cbMode.SelectedItem });
            };
            lblState = new Label { Left = 20, Top = 28, Width = 133 };
            btnStep = new Button { Left = 156, Top = 25, Width = 90 };
            btnStep.Click += btnStep_Click;
            serialPortControl = new SerialPortControl();
            btnPort = new Button { Left = 252, Top = 25, Width = 90, Text = "Port..." };
            btnPort.Click += btnPort_Click;
            Controls.AddRange(new Control[] { rbSelect, cbMode, btnApplyMode, lblState, btnStep, btnPort });
            Size = new System.Drawing.Size(405, 50);
            // These setters touch lblState, btnStep and btnPort, so they can only run after those
            // controls exist.
            CType = cType;
            CurrentState = state;
        }

        public Guid MeterId
        {
            get { return meterId; }
            set { meterId = value; }
        }

        public bool Selected
        {
            set { rbSelect.Checked = value; }
        }

        public Mode CurrentCorrection
        {
            // The list holds boxed Mode values, which match the assigned Mode by value.
            set { cbMode.SelectedItem = value; }
        }

        /// <summary>
        /// Shows the state and names the step the button takes next.
        /// </summary>
        public MeterState CurrentState
        {
            set
            {
                // Uninitialized shows "Not initialized" with the button "Initialize". Initialized
                // shows its own name with "Calibrate". Any other state shows its name with
                // "Reset".
                lblState.Text = value == MeterState.Uninitialized ? "Not initialized" : value.ToString();
                btnStep.Text = value == MeterState.Uninitialized ? "Initialize" : value == MeterState.Initialized ? "Calibrate" : "Reset";
            }
        }

        public ConnectionType CType
        {
            // The same visibility later decides whether meterInit gets a port, so this setter
            // chooses both at once.
            set { btnPort.Visible = value == ConnectionType.Serial; }
        }

        private void btnStep_Click(object sender, EventArgs e)
        {
            if (meterInit != null)
            {
                meterInit(this, new MeterInitEventArgs
                {
                    MeterId = meterId,
                    SerialNumber = serialNumber,
                    MType = meterType,
                    SPort = btnPort.Visible ? serialPortControl.GetSerialPort() : null
                });
            }
        }

        private void btnPort_Click(object sender, EventArgs e)
        {
            using (Form frm = new Form { Text = "Meter Port", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size(172, 250) })
            {
                Button btnOk = new Button { Left = 90, Top = 222, Text = "OK", DialogResult = DialogResult.OK };
                // The dialog borrows the row's control rather than a copy, so edits change the
                // row's settings directly.
                frm.Controls.Add(serialPortControl);
                frm.Controls.Add(btnOk);
                frm.AcceptButton = btnOk;
                // The result is ignored; closing the dialog in any way keeps whatever the lists
                // now hold.
                frm.ShowDialog(this);
                // The control is taken back before the using block disposes the form, because
                // disposing a form disposes the controls it still contains.
                frm.Controls.Remove(serialPortControl);
            }
        }
    }
}
