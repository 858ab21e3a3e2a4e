/*
 * Groups seven Offset values, one each for red, green, blue, yellow, cyan, magenta and white.
 */
using System;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.Session
{
	[Serializable()]
	public class Offsets
	{
		private Offset redOffset;
		private Offset greenOffset;
		private Offset blueOffset;
		private Offset yellowOffset;
		private Offset cyanOffset;
		private Offset magentaOffset;
		private Offset whiteOffset;

		/// <summary>
		/// Creates a fresh Offset for each color, so no property of a new instance is null. The
		/// setters below replace an instance wholesale and accept null.
		/// </summary>
		public Offsets()
		{
			redOffset = new Offset();
			greenOffset = new Offset();
			blueOffset = new Offset();
			yellowOffset = new Offset();
			cyanOffset = new Offset();
			magentaOffset = new Offset();
			whiteOffset = new Offset();
		}

		public Offset RedOffset
		{
			get { return this.redOffset; }
			set { this.redOffset = value; }
		}
		public Offset GreenOffset
		{
			get { return this.greenOffset; }
			set { this.greenOffset = value; }
		}
		public Offset BlueOffset
		{
			get { return this.blueOffset; }
			set { this.blueOffset = value; }
		}
		public Offset YellowOffset
		{
			get { return this.yellowOffset; }
			set { this.yellowOffset = value; }
		}
		public Offset CyanOffset
		{
			get { return this.cyanOffset; }
			set { this.cyanOffset = value; }
		}
		public Offset MagentaOffset
		{
			get { return this.magentaOffset; }
			set { this.magentaOffset = value; }
		}
		public Offset WhiteOffset
		{
			get { return this.whiteOffset; }
			set { this.whiteOffset = value; }
		}
	}
}
