/*
 * Saves and loads a Settings object as JSON in a file under Unity's persistent data folder. The
 * full path is recomputed whenever the folder or file name changes, so persist and load use the
 * same location. A missing file, a null parse result or an exception while reading yields a fresh
 * default Settings instead.
 */
using spherequest;
using System;
using System.IO;
using UnityEngine;

namespace spherequest.common
{

	public class SettingsPersistence
	{

		private string path;
		private string fileName;
		private string fullPath;

		public SettingsPersistence ()
		{
			path = Application.persistentDataPath;
			// The leading slash acts as the separator, because the full path is built by plain
			// string concatenation.
			fileName = "/gameSettings.dat";
			fullPath = path + fileName;
		}

		public string Path { get { return path; } set { path = value; fullPath = path + fileName; } }
		public string FileName { get { return fileName; } set { fileName = value; fullPath = path + fileName; } }
		public string FullPath { get { return fullPath; } }

		public void persist (Settings settings)
		{
			Debug.Log ("Saving game settings to: " + FullPath);
			string json = JsonUtility.ToJson (settings);
			FileStream file;
			if (!File.Exists (FullPath)) {
				Debug.Log ("Creating file: " + FullPath);
				file = File.Create (FullPath);
			} else {
				Debug.Log ("Opening file file: " + FullPath);
				// Truncate empties the existing file first, so a shorter JSON string leaves no
				// tail of the old content behind.
				file = File.Open (FullPath, FileMode.Truncate);
			}
			StreamWriter writer = new StreamWriter (file);
			writer.Write (json);
			writer.Close ();
			file.Close ();
			Debug.Log ("Data successfully saved!");
		}

		public Settings load ()
		{	
			Debug.Log ("Loading game settings from: " + FullPath);
			if (!File.Exists (FullPath)) {
				Debug.Log ("File not found: " + FullPath);
				return new Settings ();
			}
			
			FileStream file = File.Open (FullPath, FileMode.Open);
			Settings sett;
			try {
				StreamReader reader = new StreamReader (file);
				sett = JsonUtility.FromJson<Settings> (reader.ReadToEnd ());
				if (sett == null) {
					sett = new Settings ();
				}
			} catch (TypeLoadException tle) {
				Debug.LogWarning ("Typeload exception -> overwrite existing settings data! " + tle.Message);
				// Defaults are returned here, so the next persist overwrites the unreadable file.
				sett = new Settings ();
			} catch (Exception e) {
				Debug.LogWarning ("Typeload exception -> overwrite existing settings data! " + e.Message);
				sett = new Settings ();
			}
			file.Close ();
			Debug.Log ("Data successfully loaded!");

			return sett;
		}

	}

}
