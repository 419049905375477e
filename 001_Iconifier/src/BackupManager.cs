/*
 * Saves a set of folders' .lnk files into gzip archives named by creation ticks under a backups
 * folder, restores them, and lists them. All three methods share one layout: a comment, then for
 * each folder true, its path, a file count and each file's name, length and bytes, then false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Iconifier
{
	public class BackupInfo
	{
		public DateTime Date
		{
			get;
			set;
		}

		public string FileName
		{
			// Resolved against the current directory on each access; a backup made at tick 5000
			// lives at backups/5000.bak.
			get { return Path.Combine(Path.Combine(Directory.GetCurrentDirectory(), BackupManager.BackupLocation), Date.Ticks + BackupManager.BackupFileExt); }
		}

		public long FileLength
		{
			get;
			set;
		}

		public string Comment
		{
			get;
			set;
		}

		public BackupInfo()
		{
			Date = DateTime.Now;
			Comment = "";
		}
	}

	public class BackupManager
	{
		public const string BackupLocation = "backups";
		public const string BackupFileExt = ".bak";

		public BackupManager()
		{
		}

		public void BackupNow(string[] targets, string comment)
		{
			BackupInfo info = new BackupInfo();

			// CreateNew throws rather than overwrite if a file with the same tick already exists.
			using (FileStream fileStream = new FileStream(info.FileName, FileMode.CreateNew, FileAccess.Write, FileShare.None))
			using (GZipStream compressionStream = new GZipStream(fileStream, CompressionMode.Compress))
			using (BinaryWriter writer = new BinaryWriter(compressionStream))
			{
				writer.Write(comment);

				foreach (string targetDir in targets)
				{
					DirectoryInfo dirInfo = new DirectoryInfo(targetDir);
					if (!dirInfo.Exists)
						continue;

					FileInfo[] targetFiles = dirInfo.GetFiles("*.lnk");
					// Missing folders and folders with no .lnk files write nothing, so restores
					// never see them.
					if (targetFiles.Length <= 0)
						continue;

					writer.Write(true); // continue
					writer.Write(targetDir);
					writer.Write(targetFiles.Length);

					foreach (FileInfo targetFile in targetFiles)
					{
						writer.Write(targetFile.Name);
						writer.Write(targetFile.Length);

						// Flush the writer before writing raw bytes to the compression stream
						// directly, so the name and length land ahead of the content.
						writer.Flush();
						using (FileStream rawStream = targetFile.OpenRead())
						{
							int bytesRead = 0;
							byte[] buffer = new byte[5 * 1024];
							while ((bytesRead = rawStream.Read(buffer, 0, buffer.Length)) > 0)
								compressionStream.Write(buffer, 0, bytesRead);

							compressionStream.Flush();
						}
					}
				}

				writer.Write(false); // all done
			}
		}

		public void RestoreBackup(BackupInfo info, bool onlyExisting)
		{
			using (FileStream fileStream = new FileStream(info.FileName, FileMode.Open, FileAccess.Read, FileShare.None))
			using (GZipStream expansionStream = new GZipStream(fileStream, CompressionMode.Decompress))
			using (BinaryReader reader = new BinaryReader(expansionStream))
			{
				reader.ReadString(); // comment

				while (reader.ReadBoolean()) // continue?
				{
					string targetDir = reader.ReadString();
					int fileCount = reader.ReadInt32();
					for (; fileCount > 0; fileCount--)
					{
						string fileName = reader.ReadString();
						long fileSize = reader.ReadInt64();

						string restorePath = Path.Combine(targetDir, fileName);

						int byteCount = 0;
						int bytesRead = 0;
						byte[] buffer = new byte[fileSize];
						// Read can return fewer bytes than asked, so loop until the recorded
						// length is filled or the stream ends.
						while (byteCount < fileSize && (bytesRead = expansionStream.Read(buffer, byteCount, buffer.Length - byteCount)) > 0)
							byteCount += bytesRead;

						// Content is read even when skipped so the stream stays aligned on the
						// next entry.
						if (!onlyExisting || File.Exists(restorePath))
						{
							using (FileStream writeStream = new FileStream(restorePath, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								writeStream.Write(buffer, 0, (int)fileSize);
							}
						}
					}
				}
			}
		}

		public BackupInfo[] ListBackups()
		{
			List<BackupInfo> backupInfos = new List<BackupInfo>();

			string[] backupFiles = Directory.GetFiles(BackupManager.BackupLocation, "*.bak");
			foreach (string file in backupFiles)
			{
				BackupInfo info = new BackupInfo();
				// Parsed outside the try, so a .bak name that is not a tick count throws out of
				// ListBackups.
				info.Date = new DateTime(long.Parse(Path.GetFileNameWithoutExtension(file)));
				try
				{
					FileInfo backInfo = new FileInfo(file);
					info.FileLength = backInfo.Length;
					using (FileStream fileStream = backInfo.OpenRead())
					using (GZipStream expansionStream = new GZipStream(fileStream, CompressionMode.Decompress))
					using (BinaryReader reader = new BinaryReader(expansionStream))
					{
						info.Comment = reader.ReadString();
					}
				}
				catch { }

				backupInfos.Add(info);
			}

			return backupInfos.ToArray();
		}
	}
}
