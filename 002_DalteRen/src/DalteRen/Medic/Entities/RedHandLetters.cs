using System;
using Newtonsoft.Json;
using ValbeRia.Json.Converters;

namespace DalteRen.Medic.Entities
{
	/// <summary>
	///		Rote-Hand-Briefe
	/// </summary>
	public sealed class RedHandLettersPackage
	{
		/// <summary>
		///		Rote-Hand-Briefe
		/// </summary>
		[JsonProperty(PropertyName = "RETURNOBJECT")]
		public RedHandLetter[] RedHandLetters { get; set; }

		/// <summary>
		///		Anzahl
		/// </summary>
		[JsonProperty(PropertyName = "COUNT")]
		public int Count { get; set; }

		/// <summary>
		///		Konstruktor
		/// </summary>
		public RedHandLettersPackage()
		{
			// Starts as an empty array so that a response without RETURNOBJECT still yields a
			// non-null list to iterate. Count is read separately from COUNT and is not taken from
			// the array length, so the two can differ, for example Count 0 with an empty array
			// when both fields are missing.
			RedHandLetters = new RedHandLetter[0];
		}
	}

	/// <summary>
	///		Rote-Hand-Brief
	/// </summary>
	public sealed class RedHandLetter
	{
		/// <summary>
		///		ID
		/// </summary>
		[JsonProperty(PropertyName = "DOCUMENTID")]
		public Guid Id { get; set; }

		/// <summary>
		///		Name
		/// </summary>
		[JsonProperty(PropertyName = "NAME")]
		public string Name { get; set; }

		/// <summary>
		///		Kurztitel
		/// </summary>
		[JsonProperty(PropertyName = "NAME_HTMLSHORT")]
		[JsonConverter(typeof(JsonHtmlValueConverter))]
		public string NameShort { get; set; }

		/// <summary>
		///		Kurzbeschreibung
		/// </summary>
		[JsonProperty(PropertyName = "DESCRIPTION_HTMLSHORT")]
		[JsonConverter(typeof(JsonHtmlValueConverter))]
		public string DescriptionShort { get; set; }

		/// <summary>
		///		Gültig von Datum
		/// </summary>
		[JsonProperty(PropertyName = "DATEPUBLISHFROM")]
		[JsonConverter(typeof(JsonUnixDateTimeConverter))]
		public DateTime ValidFrom { get; set; }

		/// <summary>
		///		Gültig bis Datum
		/// </summary>
		[JsonProperty(PropertyName = "DATEPUBLISHTO")]
		[JsonConverter(typeof(JsonUnixDateTimeConverter))]
		public DateTime ValidTo { get; set; }

		/// <summary>
		///		Dokument
		/// </summary>
		[JsonProperty(PropertyName = "DOCUMENTFILEOBJECT")]
		public RedHandLetterDocument Document { get; set; }

	}

	/// <summary>
	///		Rote-Hand-Brief-Dokument
	/// </summary>
	public sealed class RedHandLetterDocument
	{
		/// <summary>
		///		ID
		/// </summary>
		[JsonProperty(PropertyName = "ID")]
		public Guid Id { get; set; }

		/// <summary>
		///		Dateiname
		/// </summary>
		[JsonProperty(PropertyName = "ORIGINALNAME")]
		public string FileName { get; set; }
	}
}
