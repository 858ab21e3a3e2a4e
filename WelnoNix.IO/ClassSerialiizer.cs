/*
 * Reads and writes the application's files: settings as XML and the license as a binary-serialized
 * object encrypted with DES, both in the shared data folder, a CSV report beside the executable,
 * and sessions chosen through file dialogs. For sessions, the dialog's filter index picks the
 * format, and binary session files pass through SessionBinder. Failures are handled differently:
 * the settings methods show the exception message, the load methods for sessions and licenses
 * return null, and SaveReportData and SaveLicense let exceptions reach the caller.
 */
using System;
using WelnoNix.Licensing;
using System.IO;
using WelnoNix.Settings;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Xml.Serialization;
using WelnoNix.Session;
using System.Xml;
using System.Security.Permissions;
using System.Security;
using System.Reflection;
using System.Runtime.Serialization;
using WelnoNix.ColorScience.ColorSpace;

namespace WelnoNix.IO
{
	/// <summary>
	/// Summary description for ClassSerialiizer.
	/// </summary>
	public class ClassSerialiizer
	{
		private ClassSerialiizer()
		{
		}

		public static string GetInstallPath()
		{
			return new FileInfo(Application.ExecutablePath).DirectoryName;
		}

		public static string GetDataPath()
		{
			// Windows Forms builds this folder from the application's company, product and
			// version, and creates it if it is missing.
			return Application.CommonAppDataPath;
		}

		public static bool HasWritePermission(string path)
		{
			FileIOPermission perm=new FileIOPermission(FileIOPermissionAccess.Write,path);
			// Checks only the granted code-access permission for writing to the path, not the file
			// system's access rules.
			return SecurityManager.IsGranted(perm);
		}

		public static void SaveReportData(CalibrationSession session)
		{
			// The report always goes to the same file in the program folder and replaces the
			// previous one.
			string path = GetInstallPath() + "//data.csv";
			
			string data = session.ExportCsv();

			if(File.Exists(path))
			{
				File.Delete(path);
			}
	
			FileStream sStream = new FileStream(path, FileMode.Create, FileAccess.Write);

			// ISO-8859-15 uses one byte per character, and characters it cannot encode are
			// replaced.
			System.Text.Encoding enc = System.Text.Encoding.GetEncoding("ISO-8859-15");
			byte[] buffer = enc.GetBytes(data);

			sStream.Write(buffer, 0, buffer.Length);
			sStream.Close();
		}

		public static void SaveSessionFile(CalibrationSession session)
		{
			session.EndTime = DateTime.Now;

			// The CSV text is built before the dialog opens, so it is produced even when XML is
			// chosen or the dialog is cancelled.
			string data = session.ExportCsv();

			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Title = "Export Results";
			saveFileDialog1.Filter = "XML Session File|*.calx|CSV File|*.csv";
			// The dialog result is ignored; a cancel leaves FileName empty, and the check below
			// then writes nothing.
			saveFileDialog1.ShowDialog();

			// If the file name is not an empty string open it for saving.
			if(saveFileDialog1.FileName != "")
			{
				System.IO.FileStream sStream = (System.IO.FileStream)saveFileDialog1.OpenFile();

				// FilterIndex counts from 1 in filter order: 1 is the .calx XML format and 2 is
				// CSV.
				switch(saveFileDialog1.FilterIndex)
				{
					case 1:
						XmlSerializer formatter = new XmlSerializer(typeof(CalibrationSession));
						XmlWriter writer = new XmlTextWriter(sStream, new System.Text.UTF8Encoding());

						formatter.Serialize(writer, session);
						writer.Close();
						break;
					case 2:
						System.Text.Encoding enc = System.Text.Encoding.GetEncoding("ISO-8859-15");
						byte[] buffer = enc.GetBytes(data);

						sStream.Write(buffer, 0, buffer.Length);
						break;
				}

				sStream.Close();
			}
		}

		public static CalibrationSession LoadSessionFile()
		{
			try
			{
				// If the user cancels, this new session built from the settings is returned
				// instead of null.
				ApplicationSettings settings = LoadAppSettings();
				CalibrationSession session = new CalibrationSession(ref settings);

				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.Title = "Import";
				openFileDialog1.Filter = "XML Session File|*.calx|Session File|*.cal";
				openFileDialog1.ShowDialog();

				// If the file name is not an empty string open it for reading.
				if(openFileDialog1.FileName != "")
				{

					System.IO.FileStream sStream = (System.IO.FileStream)openFileDialog1.OpenFile();

					try
					{
						// Index 1 reads XML (.calx), and index 2 reads the binary .cal format
						// through the binder below.
						switch(openFileDialog1.FilterIndex)
						{
							case 1:
								XmlSerializer formatter = new XmlSerializer(typeof(CalibrationSession));
								XmlTextReader reader = new XmlTextReader(sStream);
								reader.XmlResolver = null;

								if(formatter.CanDeserialize(reader))
								{
									session = (CalibrationSession)formatter.Deserialize(reader);
								}
								else
								{
									// The throw goes to the outer catch after the finally block
									// closes the stream, so the caller gets null.
									throw new Exception();
								}
								break;
							case 2:
								System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new BinaryFormatter();
								bin.Binder = new SessionBinder();
								session = (CalibrationSession)bin.Deserialize(sStream);
								break;
						}
					}
					finally
					{
						sStream.Close();
					}
				}

				return session;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Lets a session file name only the types of the session and its colour science, so the
		/// formatter builds nothing else from a file.
		/// </summary>
		private sealed class SessionBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only the simple assembly name is compared, so version, culture and key token in
				// the stored name do not affect the match.
				string name = new AssemblyName(assemblyName).Name;
				// A type resolves only if its stored assembly is one of these two and that
				// assembly actually contains the type.
				foreach(Assembly assembly in new Assembly[] { typeof(CalibrationSession).Assembly, typeof(xyY).Assembly })
				{
					if(assembly.GetName().Name == name && assembly.GetType(typeName) != null)
					{
						return assembly.GetType(typeName);
					}
				}
				// This exception stops the deserialization, and LoadSessionFile then returns null.
				throw new SerializationException("Not a session type: " + typeName);
			}
		}

		public static void SaveLicense(LicenseObject lFile, BuildType bType)
		{
			string path="";
			path = GetDataPath() + "//WelnoNix.lic";
				
			if(System.IO.File.Exists(path))
			{
				System.IO.File.Delete(path);
			}

			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream fStream2 = new MemoryStream();
			formatter.Serialize(fStream2, lFile);
			// GetBuffer returns the stream's internal array, which can be longer than the bytes
			// written.
			byte[] bBytes=fStream2.GetBuffer();

			// The old file was deleted above, so OpenOrCreate starts from an empty file.
			FileStream fStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);

			DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
			cryptic.Key = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
			cryptic.IV = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
			CryptoStream encoder = new CryptoStream(fStream, cryptic.CreateEncryptor(), CryptoStreamMode.Write);
			encoder.Write(bBytes, 0, bBytes.Length);

			// Closing the CryptoStream writes the final padded block and closes fStream as well,
			// so this order matters.
			encoder.Close();
			fStream.Close();
		}

		/// <summary>
		/// Returns null when the file is missing, or when decrypting or deserializing fails.
		/// </summary>
		public static LicenseObject LoadLicense(BuildType bType)
		{
			string path="";

			path = GetDataPath() + "//WelnoNix.lic";

			LicenseObject lFile = new LicenseObject();
			if(System.IO.File.Exists(path))
			{
				try
				{
					lFile = new LicenseObject();

					FileStream fStream = new FileStream(path, FileMode.Open, FileAccess.Read);

					DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
					cryptic.Key = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
					cryptic.IV = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
					// Algorithm, key and IV must match SaveLicense exactly, or decryption fails
					// and null is returned.
					CryptoStream deCoder = new CryptoStream(fStream, cryptic.CreateDecryptor(), CryptoStreamMode.Read);

					BinaryFormatter formatter = new BinaryFormatter();
					lFile = (LicenseObject)formatter.Deserialize(deCoder);

					fStream.Close();

					return lFile;
				}
				catch
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public static LicenseObject ImportLicense()
		{
			LicenseObject lFile = new LicenseObject();

			// Create an instance of the open file dialog box.
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			// Set the dialog title.
			openFileDialog1.Title = "Import License";
			// Set filter options.
			openFileDialog1.Filter = "Session File|*.lic";

			// Call the ShowDialog method to show the dialog box.
			openFileDialog1.ShowDialog();

			// If the file name is not an empty string open it for reading.
			if(openFileDialog1.FileName != "")
			{
				System.IO.FileStream sStream = (System.IO.FileStream)openFileDialog1.OpenFile();

				try
				{
					// The filter has a single entry, so index 1 is the only case.
					switch(openFileDialog1.FilterIndex)
					{
						case 1:
							DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
							cryptic.Key = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
							cryptic.IV = System.Text.ASCIIEncoding.ASCII.GetBytes("ABCDEFGH");
							CryptoStream deCoder = new CryptoStream(sStream, cryptic.CreateDecryptor(), CryptoStreamMode.Read);

							BinaryFormatter formatter = new BinaryFormatter();
							lFile = (LicenseObject)formatter.Deserialize(deCoder);

							break;
					}
				}
				catch(Exception)
				{
					// Any decryption or format failure shows this message and returns null;
					// cancelling instead returns the empty LicenseObject created above.
					MessageBox.Show("The file you have selected is not a valid license file.", "Invalid License File", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				finally
				{

					sStream.Close();
				}
			}

			return lFile;
		}

		public static void SaveAppSettings(ApplicationSettings settings)
		{
			StreamWriter writer = null;
			XmlSerializer serializer = null;
			
			try
			{
				serializer = new XmlSerializer(typeof (ApplicationSettings));
				// The settings file is overwritten each time; errors are shown to the user and not
				// thrown.
				writer = new StreamWriter(GetDataPath() + "\\WelnoNix.config", false);
				serializer.Serialize(writer, settings);
			}
			catch ( Exception e )
			{
				MessageBox.Show(e.Message);
			}
			finally 
			{
				if (writer != null) 
				{
					writer.Close();
				}
			}
		}

		public static ApplicationSettings LoadAppSettings()
		{
			XmlSerializer serializer = null;
			System.IO.FileStream reader = null;
			ApplicationSettings settings = null;
			
			try
			{
				serializer = new XmlSerializer(typeof (ApplicationSettings));
				// A missing settings file returns null with no message, so callers must handle
				// null.
				FileInfo file = new FileInfo(GetDataPath() + "\\WelnoNix.config");

				if(file.Exists)
				{
					reader = file.OpenRead();
					settings = (ApplicationSettings)serializer.Deserialize(reader);
				}
			}
			catch( Exception e )
			{
				MessageBox.Show(e.Message);
			}
			finally 
			{
				if (reader != null) 
				{
					reader.Close();
				}
			}

			return settings;
		}
	}
}
