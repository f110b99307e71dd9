/*
 * Downloads the Pro data package or the application package from the update server and records
 * each step in UpdateStore. The status is IsDownloading before the transfer and Pending with the
 * zip path afterwards. A failure sets the status to Failed and returns false instead of throwing,
 * so callers only need to check the bool.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DalteRen.Update;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Logging;
using PelvaLor.Common;

namespace PelvaLor.Update
{
	/// <summary>
	/// Lädt Updates vom Update-Server (GalsavanUpdate) herunter, in den Download-Ordner oder einen neuen temporären Ordner.
	/// </summary>
	internal static class UpdateHelper
	{
		/// <summary>Lädt die Pro-Daten herunter (wie ProInstaller).</summary>
		public static Task<bool> DownloadPro(UpdateInformation update)
		{
			// The Pro cache key is the SHA256 of the version followed by the release date
			// formatted as dd.MM.yyyy, so a new release date under the same version gets a new
			// key.
			var cacheKey = Cryptography.Hashes.Compute(update.Version + update.ReleaseDate.ToStringInvariant("dd.MM.yyyy"), Cryptography.HashType.SHA256);
			return Download(update, GalsavanUpdateSystem.Pro7, Service.UpdateConfig.ProBranch, "mmi-pharmindex-pro.zip", cacheKey);
		}

		/// <summary>Lädt die Anwendung herunter (wie GalsavanInstaller).</summary>
		public static Task<bool> DownloadVos(UpdateInformation update)
		{
			// The application's cache key is its version, and its file name is app_{Version}.zip.
			return Download(update, GalsavanUpdateSystem.Galsavan, Service.UpdateConfig.VosBranch, $"app_{update.Version}.zip", update.Version);
		}

		private static Task<bool> Download(UpdateInformation update, GalsavanUpdateSystem system, DalteRen.Configuration.UpdateBranch branch, string fileName, string cacheKey)
		{
			return Task.Run(() =>
			{
				// The IsDownloading status is saved before any transfer, so the store shows a
				// download that is still running.
				update.Status = UpdateStatus.IsDownloading;
				UpdateStore.ChangeUpdate(update);
				try
				{
					// If DownloadFolder is empty, every call gets a new temporary folder.
					var folder = Service.UpdateConfig.DownloadFolder.IsNullOrEmpty() ? FileSystem.TempDirectory.CreateDirectory() : Service.UpdateConfig.DownloadFolder;
					Directory.CreateDirectory(folder);
					var path = Path.Combine(folder, fileName);
					Log.Write(LogEntrySeverity.Information, LogEntrySource.UpdateService, LogEntryType.Default, $"Downloading {system} {update.Version} to {path}.");
					// Progress reports are ignored.
					GalsavanUpdate.Download(system, branch, path, (transferred, total) => { }, cacheKey);
					// The installer later reads the zip from DownloadPath.
					update.DownloadPath = path;
					update.IsDownloaded = true;
					update.Status = UpdateStatus.Pending;
					UpdateStore.ChangeUpdate(update);
					return true;
				}
				catch (Exception exception)
				{
					Log.Write(LogEntrySeverity.Warning, LogEntrySource.UpdateService, LogEntryType.Default, $"The download failed for update {system}_{update.Version}_{update.ReleaseDate}");
					Log.Exception(LogEntrySeverity.Error, LogEntrySource.UpdateService, exception);
					// Every exception ends here: it is logged, the status becomes Failed and is
					// saved, and the method returns false.
					update.Status = UpdateStatus.Failed;
					UpdateStore.ChangeUpdate(update);
					return false;
				}
			});
		}
	}
}
