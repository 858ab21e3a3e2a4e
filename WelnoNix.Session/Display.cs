/*
 * Serializable holder for a display's make, model and serial number. Each is a plain string,
 * stored as given and null until set.
 */
using System;

namespace WelnoNix.Session
{
    [Serializable]
    public class Display
    {
        private string make;
        public string Make
        {
            get { return this.make; }
            set { this.make = value; }
        }
        private string model;
        public string Model
        {
            get { return this.model; }
            set { this.model = value; }
        }
        private string serialNumber;
        public string SerialNumber
        {
            get { return this.serialNumber; }
            set { this.serialNumber = value; }
        }
    }
}
