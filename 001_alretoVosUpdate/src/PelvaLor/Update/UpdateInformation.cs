using System;

namespace PelvaLor.Update
{
	/// <summary>
	/// An update is Pending again after a successful download, with IsDownloaded set. Failed covers
	/// both download and installation failures.
	/// </summary>
	public enum UpdateStatus
	{
		/// <summary>Gefunden, noch nicht heruntergeladen oder installiert.</summary>
		Pending,
		IsDownloading,
		IsInstalling,
		Success,
		Failed
	}

	/// <summary>
	/// Ein gefundenes Update (Pro-Daten oder Anwendung), im UpdateStore unter "{Version}_{ReleaseDate}" abgelegt.
	/// </summary>
	public sealed class UpdateInformation
	{
		public string Version { get; set; }

		public DateTime ReleaseDate { get; set; }

		public UpdateStatus Status { get; set; }

		/// <summary>
		/// This flag is kept apart from Status, so it stays true after a later installation
		/// failure.
		/// </summary>
		public bool IsDownloaded { get; set; }

		public bool IsInstalled { get; set; }

		public DateTime? InstallTime { get; set; }

		/// <summary>Pfad der heruntergeladenen ZIP-Datei.</summary>
		public string DownloadPath { get; set; }
	}
}
