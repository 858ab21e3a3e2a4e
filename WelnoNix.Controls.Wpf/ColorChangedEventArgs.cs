using System;

namespace WelnoNix.Controls.Wpf
{
    /// <summary>
    /// Raised when a screen moves to another colour. A selected measurement patch passes its
    /// banner colour; a screen passes none, and the receiver reads the colour off the screen.
    /// Holds no WPF types, so the Windows Forms screens can use it where WPF does not exist.
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        private readonly byte r;
        private readonly byte g;
        private readonly byte b;

        public ColorChangedEventArgs()
        {
        }

        public ColorChangedEventArgs(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public byte R { get { return r; } }
        public byte G { get { return g; } }
        public byte B { get { return b; } }
    }

    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
}
