/*
 * Holds the user's settings for where packages are applied, restart and backup behaviour, and
 * custom folders. Load deserializes from a file and falls back to defaults on any error, flagging
 * a failure only when the file existed; Save writes back to the loaded file name and ignores
 * errors.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.IO;

namespace Iconifier
{
	public class Config
	{
		public bool ApplyPackageToTaskbar
		{
			get;
			set;
		}

		public bool ApplyPackageToStartMenu
		{
			get;
			set;
		}

		public bool ApplyPackageToDesktop
		{
			get;
			set;
		}

		public bool ApplyPackageToAllPrograms
		{
			get;
			set;
		}

		public bool ApplyPackageToAllProgramsUser
		{
			get;
			set;
		}

		public bool ApplyPackageToCustomFolders
		{
			get;
			set;
		}

		public bool ApplyPackageInlcudeSubDirs
		{
			get;
			set;
		}

		public RestartMethod RestartMethod
		{
			get;
			set;
		}

		public StringCollection CustomFolders
		{
			get;
			set;
		}

		public BackupInterval BackupInterval
		{
			get;
			set;
		}

		public DateTime LastBackup
		{
			get;
			set;
		}

		/// <summary>
		/// XmlIgnore keeps this and the next two properties out of the saved file; they describe
		/// the current load only.
		/// </summary>
		[XmlIgnore]
		public string FileName
		{
			get;
			private set;
		}

		[XmlIgnore]
		public bool FailedToLoad
		{
			get;
			private set;
		}

		[XmlIgnore]
		public string ErrorMessage
		{
			get;
			private set;
		}

		public Config()
		{
			CustomFolders = new StringCollection();
		}

		public Config(string fileName)
		{
			FileName = fileName;
			FailedToLoad = false;
			ErrorMessage = null;
			CustomFolders = new StringCollection();
		}

		public void SetDefaults()
		{
			this.ApplyPackageToTaskbar = true;
			this.ApplyPackageToStartMenu = true;
			this.ApplyPackageToDesktop = false;
			this.ApplyPackageToAllPrograms = false;
			this.ApplyPackageToAllProgramsUser = false;
			this.ApplyPackageToCustomFolders = false;
			this.ApplyPackageInlcudeSubDirs = true;
			this.RestartMethod = Iconifier.RestartMethod.NotifyChange;
			this.CustomFolders.Clear();
			this.BackupInterval = Iconifier.BackupInterval.EveryTime;
			this.LastBackup = DateTime.MinValue;

		}

		public void Save()
		{
			// Save failures are swallowed, so callers get no signal that settings were not
			// written.
			try
			{
				SerializationHelper.Serialize(this, FileName);
			}
			catch { }
		}

		public static Config Load(string fileName)
		{
			Config config;

			try
			{
				config = SerializationHelper.Deserialize<Config>(fileName);
				// FileName is not stored in the file, so it is restored from the argument.
				config.FileName = fileName;
			}
			catch (Exception ex)
			{
				config = new Config(fileName);

				config.SetDefaults();

				try
				{
					// A missing file means defaults with no error; only an existing file that
					// failed to parse is flagged.
					config.FailedToLoad = File.Exists(fileName);
				}
				catch
				{
					config.FailedToLoad = true;
				}

				if (config.FailedToLoad)
				{
					config.ErrorMessage = ex.Message;
				}
			}

			return config;
		}
	}
}
