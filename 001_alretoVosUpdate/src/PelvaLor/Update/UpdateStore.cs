/*
 * Keeps every known update in a dictionary keyed by Version_ReleaseDate. The static constructor
 * loads it once from updateStore.json in the application data directory on first use, and the
 * whole dictionary is written back after each change. A missing or empty file gives an empty
 * store.
 */
using System.Collections.Generic;
using System.IO;
using ValbeRia.Json;
using PelvaLor.Common;

namespace PelvaLor.Update
{
	internal static class UpdateStore
	{
		public static Dictionary<string, UpdateInformation> Updates { get; }

		static UpdateStore()
		{
			if (File.Exists(Path.Combine(Service.AppDataDirectory(), "updateStore.json")))
			{
				string text;
				using (StreamReader streamReader = new StreamReader(new FileStream(Path.Combine(Service.AppDataDirectory(), "updateStore.json"), FileMode.Open)))
				{
					text = streamReader.ReadToEnd();
				}
				if (text == string.Empty)
				{
					Updates = new Dictionary<string, UpdateInformation>();
				}
				else
				{
					Updates = JSerialize.Deserialize<Dictionary<string, UpdateInformation>>(text);
				}
			}
			else
			{
				Updates = new Dictionary<string, UpdateInformation>();
			}
		}

		public static void AddUpdate(UpdateInformation updateInformation)
		{
			// Dictionary.Add throws ArgumentException for a key already present, and then nothing
			// is saved.
			Updates.Add($"{updateInformation.Version}_{updateInformation.ReleaseDate}", updateInformation);
			Save();
		}

		public static void ChangeUpdate(UpdateInformation updateInformation)
		{
			// Only replaces an entry that is already stored; an unknown key is ignored and nothing
			// is saved.
			if (Updates?.ContainsKey($"{updateInformation.Version}_{updateInformation.ReleaseDate}") ?? false)
			{
				Updates[$"{updateInformation.Version}_{updateInformation.ReleaseDate}"] = updateInformation;
				Save();
			}
		}

		public static void Save()
		{
			// FileMode.Create creates or truncates the file, so old content never remains after
			// the new JSON.
			using (StreamWriter streamWriter = new StreamWriter(new FileStream(Path.Combine(Service.AppDataDirectory(), "updateStore.json"), FileMode.Create)))
			{
				streamWriter.Write(JSerialize.Serialize(Updates));
			}
		}
	}
}
