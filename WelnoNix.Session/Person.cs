/*
 * Serializable record of a contact's first and last name, street, city, state, zip code, phone
 * number and email, all strings.
 */
using System;

namespace WelnoNix.Session
{
	[Serializable()]
	public class Person
	{
		/// <summary>
		/// No field is validated, trimmed or formatted; any string, including empty or null, is
		/// stored and returned as given.
		/// </summary>
		private string firstName;
		private string lastName;
		private string street;
		private string city;
		private string state;
		private string zip;
		private string phoneNumber;
		private string email;

		public string FirstName {
			get { return firstName; }
			set { firstName = value; }
		}
		public string LastName {
			get { return lastName; }
			set { lastName = value; }
		}
		public string Street {
			get { return street; }
			set { street = value; }
		}
		public string City {
			get { return city; }
			set { city = value; }
		}
		public string State {
			get { return state; }
			set { state = value; }
		}
		public string Zip {
			get { return zip; }
			set { zip = value; }
		}
		public string PhoneNumber {
			get { return phoneNumber; }
			set { phoneNumber = value; }
		}
		public string Email {
			get { return email; }
			set { email = value; }
		}
	}
}
