/*
 * Lets a user choose serial settings for one of four signal-generator types, try them out, and
 * copy them onto a port object supplied by the caller. The constructor keeps the caller's port and
 * device, and shows a label chosen by the device's exact runtime type. Test builds a separate port
 * from the settings control and sends an identification query chosen by the same type check. It
 * writes each step and any reply into the log list. Apply copies baud rate, parity, name, data
 * bits and stop bits onto the caller's port and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using WelnoNix.Hardware.ColorGenerators.Accupel;
using WelnoNix.Hardware.ColorGenerators.QuantumData;
using WelnoNix.Hardware.ColorGenerators.Sencore;

namespace WelnoNix.Controls
{
    /// <summary>
    /// Dialog that edits the caller's SerialPort in place. Apply copies the control's settings onto
    /// that same object; Test tries them on a port of its own, so Cancel leaves the caller's port
    /// as it was.
    /// </summary>
    public class frmSerialPort : Form
    {
        #region Designer Fields

        private IContainer components;
        private SerialPortControl serialPortControl1;
        private Button btnTest;
        private Button btnApply;
        private ListBox lbTestLog;
        private Button btnCancel;
        private Label label1;
        private TextBox tbDevice;

        #endregion
        #region Fields

        /// <summary>
        /// The caller's port object; Apply writes the chosen settings straight into it.
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// Used only for its runtime type, which picks the label and the test query.
        /// </summary>
        private object signalGenerator;

        #endregion
        #region Constructor

        /// <summary>
        /// The ref parameter is read once. The form keeps a reference to the same object, so
        /// Apply's changes reach the caller through that object, not through the ref.
        /// </summary>
        public frmSerialPort(object device, ref SerialPort sPort)
        {
            InitializeComponent();
            serialPort = sPort;
            signalGenerator = device;
            // The types are compared exactly. A subclass of these types, or any other device,
            // leaves the text box empty, and Test then sends no query but still opens and closes
            // the port.
            if (device.GetType() == typeof(Hdg4000))
                tbDevice.Text = "Accupel Hdg4000";
            else if (device.GetType() == typeof(Hdg3000))
                tbDevice.Text = "Accupel Hdg3000";
            else if (device.GetType() == typeof(Qd780))
                tbDevice.Text = "Quantum Data 780";
            else if (device.GetType() == typeof(Vp40x))
                tbDevice.Text = "Sencore VP403";
        }

        #endregion
        #region Events

        private void btnTest_Click(object sender, EventArgs e)
        {
            // The test's own port, not the caller's.
            SerialPort testPort = new SerialPort();
            testPort.BaudRate = serialPortControl1.GetSerialPort().BaudRate;
            testPort.Parity = serialPortControl1.GetSerialPort().Parity;
            testPort.PortName = serialPortControl1.GetSerialPort().PortName;
            testPort.DataBits = serialPortControl1.GetSerialPort().DataBits;
            testPort.StopBits = serialPortControl1.GetSerialPort().StopBits;
            // Bounds the ReadLine used for the Accupel models: a silent device raises a timeout
            // after five seconds, which the outer catch logs as Failure.
            testPort.ReadTimeout = 5000;
            lbTestLog.Items.Add("Test serial connection to " + tbDevice.Text);
            lbTestLog.Items.Add("Opening Port");
            try
            {
                testPort.Open();
                lbTestLog.Items.Add("Success");
                lbTestLog.Items.Add("Getting Serial Number");
                if (signalGenerator.GetType() == typeof(Hdg4000))
                {
                    testPort.WriteLine("Ver?" + Environment.NewLine);
                    lbTestLog.Items.Add(testPort.ReadLine());
                }
                else if (signalGenerator.GetType() == typeof(Hdg3000))
                {
                    testPort.WriteLine("Ver?" + Environment.NewLine);
                    lbTestLog.Items.Add(testPort.ReadLine());
                }
                else if (signalGenerator.GetType() == typeof(Qd780))
                {
                    // ReadExisting returns only what is already buffered and does not wait, so the
                    // reply gets the same pause as the VP403's. It can still be empty, and the
                    // inner catch keeps a read error from failing the test.
                    testPort.WriteLine("*IDN?" + Environment.NewLine);
                    Thread.Sleep(100);
                    try
                    {
                        lbTestLog.Items.Add(testPort.ReadExisting());
                    }
                    catch{}
                }
                else if (signalGenerator.GetType() == typeof(Vp40x))
                {
                    testPort.WriteLine("*IDN?" + Environment.NewLine);
                    Thread.Sleep(100);
                    try
                    {
                        lbTestLog.Items.Add(testPort.ReadExisting());
                    }
                    catch{}
                }
                // Logged whether or not a reply arrived, since the Quantum Data and Sencore
                // branches swallow read errors.
                lbTestLog.Items.Add("Success");
                lbTestLog.Items.Add("Closing Port");
                testPort.Close();
                lbTestLog.Items.Add("Test Successful");
            }
            catch
            {
                lbTestLog.Items.Add("Failure");
            }
            finally
            {
                // Runs on both paths. After a timed-out read or another exception thrown once the
                // port has opened, the port is still open and gets closed here.
                if (testPort.IsOpen)
                    testPort.Close();
            }
        }
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Only these five settings carry over; ReadTimeout and any other properties of the
            // caller's port keep their values.
            serialPort.BaudRate = serialPortControl1.GetSerialPort().BaudRate;
            serialPort.Parity = serialPortControl1.GetSerialPort().Parity;
            serialPort.PortName = serialPortControl1.GetSerialPort().PortName;
            serialPort.DataBits = serialPortControl1.GetSerialPort().DataBits;
            serialPort.StopBits = serialPortControl1.GetSerialPort().StopBits;
            Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nulls only this form's field, so the caller's port object is untouched. The form
            // closes through the button's DialogResult.
            serialPort = null;
        }

        #endregion
        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter trigger Apply and CancelButton makes Esc trigger Cancel. With
        /// ControlBox off there is no title-bar close box, so the dialog is meant to be closed
        /// through these buttons.
        /// </summary>
        private void InitializeComponent()
        {
            serialPortControl1 = new SerialPortControl();
            btnTest = new Button();
            btnApply = new Button();
            lbTestLog = new ListBox();
            btnCancel = new Button();
            label1 = new Label();
            tbDevice = new TextBox();
            SuspendLayout();
            serialPortControl1.Location = new Point(3, 32);
            serialPortControl1.Name = "serialPortControl1";
            serialPortControl1.Size = new Size(166, 216);
            serialPortControl1.TabIndex = 0;
            btnTest.Location = new Point(175, 32);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 23);
            btnTest.TabIndex = 1;
            btnTest.Text = "Test";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += btnTest_Click;
            btnApply.Location = new Point(287, 244);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(75, 23);
            btnApply.TabIndex = 2;
            btnApply.Text = "Apply";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += btnApply_Click;
            lbTestLog.FormattingEnabled = true;
            lbTestLog.Location = new Point(175, 61);
            lbTestLog.Name = "lbTestLog";
            lbTestLog.Size = new Size(187, 173);
            lbTestLog.TabIndex = 3;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(206, 244);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            label1.AutoSize = true;
            label1.Location = new Point(3, 9);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 5;
            label1.Text = "Device";
            tbDevice.Location = new Point(49, 6);
            tbDevice.Name = "tbDevice";
            tbDevice.Size = new Size(313, 20);
            tbDevice.TabIndex = 6;
            AcceptButton = btnApply;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(370, 272);
            ControlBox = false;
            Controls.Add(tbDevice);
            Controls.Add(label1);
            Controls.Add(btnCancel);
            Controls.Add(lbTestLog);
            Controls.Add(btnApply);
            Controls.Add(btnTest);
            Controls.Add(serialPortControl1);
            Name = "frmSerialPort";
            Text = "Serial Port Configuration";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
