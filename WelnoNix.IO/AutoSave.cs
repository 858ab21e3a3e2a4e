/*
 * Keeps temporary calibration-session files in a "Temp" folder under the shared application data
 * folder, and callers refer to them by file name only. SaveSession stamps the session's end time
 * and writes it as XML, and LoadSession reads it back and confirms success in a message box.
 * Errors are swallowed: a failed save writes nothing, and a failed load returns null.
 * GetNewFileName supplies a unique ".calx" name for a new autosave.
 */
using System;
using WelnoNix.Session;
using WelnoNix.Settings;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace WelnoNix.IO
{
	/// <summary>
	/// Summary description for AutoSave.
	/// </summary>
	public class AutoSave
	{
		public AutoSave()
		{
		}

		public static bool FileExists(string fileName)
		{
			return File.Exists(Path.Combine(path,fileName));
		}

		public static void DeleteFile(string fileName)
		{
			// Errors such as a locked file or a denied folder are ignored, so a file that cannot
			// be deleted stays in place without notice.
			try
			{
				string filePath = Path.Combine(path, fileName);

				if(File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
			catch
			{
			}
		}

		public static void SaveSession(CalibrationSession session, string fileName)
		{
			// The end time is set before any write, so the in-memory session keeps it even when
			// saving fails.
			session.EndTime = DateTime.Now;

			try
			{
				// Ensure that the target directory exists.
				if(!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}

				string filePath = Path.Combine(path, fileName);

				if(File.Exists(filePath))
				{
					File.Delete(filePath);
				}

				StreamWriter writer = null;
				XmlSerializer serializer = null;

				try
				{
					serializer = new XmlSerializer(typeof (CalibrationSession));
					writer = new StreamWriter(filePath, false);
					serializer.Serialize(writer, session);
				}
				catch
				{
					// The writer must be closed before deleting, because the open handle would
					// block the deletion; a half-written file is removed so a later load never
					// sees it.
					if (writer != null) 
					{
						writer.Close();
					}
					if(File.Exists(filePath))
					{
						File.Delete(filePath);
					}
				}
				finally 
				{
					if (writer != null) 
					{
						writer.Close();
					}
				}
			}
			catch
			{
			}
		}

		public static CalibrationSession LoadSession(string fileName, ref ApplicationSettings settings)
		{
			string filePath;

			// A name containing a colon, such as "C:\Sessions\a.calx", is taken as a full path; a
			// bare name like "x.calx" is looked up in the temp folder.
			if(fileName.IndexOf(":") >= 0)
			{
				filePath = fileName;
			}
			else
			{
				filePath = Path.Combine(path, fileName);
			}

			XmlSerializer serializer = null;
			System.IO.FileStream reader = null;
			CalibrationSession session = null;
			
			try
			{
				serializer = new XmlSerializer(typeof (CalibrationSession));
				FileInfo file = new FileInfo(filePath);

				if(file.Exists)
				{
					reader = file.OpenRead();
					XmlTextReader xmlReader = new XmlTextReader(reader);
					// With no resolver, external resources named in the file are not fetched while
					// it is read.
					xmlReader.XmlResolver = null;

					// CanDeserialize checks that the root element matches the session type;
					// otherwise the throw goes to the empty catch and null is returned.
					if(serializer.CanDeserialize(xmlReader))
					{
						session = (CalibrationSession)serializer.Deserialize(xmlReader);
						System.Windows.Forms.MessageBox.Show("Session file " + filePath + " successfully loaded.", "Load Complete", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					}
					else
					{
						throw new Exception();
					}
				}
			}
			catch
			{
			}
			finally 
			{
				if (reader != null) 
				{
					reader.Close();
				}
			}

			return session;
		}

		public static string GetNewFileName()
		{
			return System.Guid.NewGuid().ToString() + ".calx";
		}

		/// <summary>
		/// Set once when the class is first used, so every method shares the same folder.
		/// </summary>
		private static string path = Path.Combine(ClassSerialiizer.GetDataPath(), "Temp");
	}
}
