/*
 * Collects a session's details: a customer Person, a technician Person, a Display, and eight mode
 * records. The mode records split into normal and dark variants for two inputs, before and after
 * calibration. The constructor fills every field, so a new instance has no null members. Each
 * property simply returns or replaces the stored object.
 */
using System;

namespace WelnoNix.Session
{
	[Serializable()]
	public class SessionSettings
	{
		/// <summary>
		/// The customer and technician get separate Person objects, so editing one leaves the other
		/// unchanged.
		/// </summary>
		public SessionSettings() {
			customer = new Person();
			tv = new Display();
			technician = new Person();
			normalInput1Pre = new NormalMode();
			normalInput2Pre = new NormalMode();
			darkInput1Pre = new DarkMode();
			darkInput2Pre = new DarkMode();
			normalInput1Post = new NormalMode();
			normalInput2Post = new NormalMode();
			darkInput1Post = new DarkMode();
			darkInput2Post = new DarkMode();
		}

		private Person customer;
		private Display tv;
		private Person technician;
		/// <summary>
		/// The Pre fields pair with the Post fields by input number and mode, giving four of each:
		/// normal and dark for inputs 1 and 2.
		/// </summary>
		private NormalMode normalInput1Pre;
		private NormalMode normalInput2Pre;
		private DarkMode darkInput1Pre;
		private DarkMode darkInput2Pre;
		private NormalMode normalInput1Post;
		private NormalMode normalInput2Post;
		private DarkMode darkInput1Post;
		private DarkMode darkInput2Post;

		
		public NormalMode NormalInput1Post
		{
			get { return normalInput1Post; }
			set { normalInput1Post = value; }
		}
		public NormalMode NormalInput2Post
		{
			get { return normalInput2Post; }
			set { normalInput2Post = value; }
		}
		public DarkMode DarkInput1Post
		{
			get { return darkInput1Post; }
			set { darkInput1Post = value; }
		}
		public DarkMode DarkInput2Post
		{
			get { return darkInput2Post; }
			set { darkInput2Post = value; }
		}
		
		/// <returns> Customer </returns>
		public Person Customer  {
			get { return customer; }
			set { customer = value; }
		}
		
		/// <returns> Tv </returns>
		public Display Tv  {
			get { return tv; }
			set { tv = value; }
		}
		
		/// <returns> Technician </returns>
		public Person Technician  {
			get { return technician; }
			set { technician = value; }
		}
		
		/// <returns> Normal Input 1 Before Calibration </returns>
		public NormalMode NormalInput1Pre  {
			get { return normalInput1Pre; }
			set { normalInput1Pre = value; }
		}
		
		/// <returns> Normal Input 2 Before Calibration </returns>
		public NormalMode NormalInput2Pre  {
			get { return normalInput2Pre; }
			set { normalInput2Pre = value; }
		}
		
		/// <returns> Dark Input 1 Before Calibration </returns>
		public DarkMode DarkInput1Pre  {
			get { return darkInput1Pre; }
			set { darkInput1Pre = value; }
		}
		
		/// <returns> Dark Input 2 Before Calibration </returns>
		public DarkMode DarkInput2Pre  {
			get { return darkInput2Pre; }
			set { darkInput2Pre = value; }
		}
	}
}
