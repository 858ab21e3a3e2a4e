/*
 * Lays out five labelled drop-down lists (port, baud rate, parity, data bits, stop bits) in one
 * column through AddRow. It selects a common default in each. GetSerialPort turns the current
 * choices into a new SerialPort object and does not open it.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace WelnoNix.Controls
{
    /// <summary>
    /// Picks the settings of a serial port. The port name is typed or chosen from the ports the
    /// system lists.
    /// </summary>
    public class SerialPortControl : UserControl
    {
        private ComboBox cbPort;
        private ComboBox cbBaudRate;
        private ComboBox cbParity;
        private ComboBox cbDataBits;
        private ComboBox cbStopBits;

        public SerialPortControl()
        {
            // The names are read once, when the control is built, and are not refreshed later. The
            // port list is made editable so that a name not listed can be typed.
            cbPort = AddRow("Port", 0, SerialPort.GetPortNames());
            cbPort.DropDownStyle = ComboBoxStyle.DropDown;
            if (cbPort.Items.Count > 0)
            {
                cbPort.SelectedIndex = 0;
            }
            // The items are boxed ints, so selecting 9600 matches by value.
            cbBaudRate = AddRow("Baud rate", 1, new object[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 921600 });
            cbBaudRate.SelectedItem = 9600;
            cbParity = AddRow("Parity", 2, Enum.GetValues(typeof(Parity)));
            cbParity.SelectedItem = Parity.None;
            cbDataBits = AddRow("Data bits", 3, new object[] { 5, 6, 7, 8 });
            cbDataBits.SelectedItem = 8;
            cbStopBits = AddRow("Stop bits", 4, new object[] { StopBits.One, StopBits.OnePointFive, StopBits.Two });
            cbStopBits.SelectedItem = StopBits.One;
            Size = new System.Drawing.Size(166, 216);
        }

        private ComboBox AddRow(string text, int row, System.Collections.IEnumerable items)
        {
            // Rows are 42 pixels apart. Row 4 puts its label at 174 and its list at 190, which
            // fits inside the 216-pixel height set at the end.
            Label label = new Label { Text = text, Left = 3, Top = 6 + row * 42, AutoSize = true };
            ComboBox box = new ComboBox { Left = 3, Top = 22 + row * 42, Width = 155, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (object item in items)
            {
                box.Items.Add(item);
            }
            Controls.Add(label);
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// A new, closed port with the chosen settings; with no name typed it keeps the system's
        /// default port name.
        /// </summary>
        public SerialPort GetSerialPort()
        {
            SerialPort port = new SerialPort();
            // Text is read rather than SelectedItem, so a typed name is used as well as a chosen
            // one.
            if (cbPort.Text.Length > 0)
            {
                port.PortName = cbPort.Text;
            }
            // The constructor selects an item in each of these lists, and a DropDownList cannot be
            // typed into, so the casts always have a value to unbox.
            port.BaudRate = (int)cbBaudRate.SelectedItem;
            port.Parity = (Parity)cbParity.SelectedItem;
            port.DataBits = (int)cbDataBits.SelectedItem;
            port.StopBits = (StopBits)cbStopBits.SelectedItem;
            return port;
        }
    }
}
