/*
 * Holds a manufacturer's name, address and contact strings, and derives display helpers from them.
 * The helpers are excluded from JSON, so only the stored fields serialize.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DalteRen.DataService.Entities;
using System.Diagnostics;
using GalsavanFramework;
using ValbeRia.Entities;
using DalteRen.DataService.Extensions;
using GalsavanFramework.Text;
using Newtonsoft.Json;
using GalsavanFramework.Extensions;
using System.Linq;

namespace DalteRen.DataService.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanDigaManufacturer : Entity
	{
		#region Private Fields
		
		private string _CompanyName;
		private string _Street;
		private string _City;
		private string _Postcode;
		private string _Country;
		private string _ContactName;
		private string _Phone;
		private string _Email;
		private string _Website;

		#endregion

		#region Public Properties

		private string DebuggerDisplay { get { return this.DebuggerDisplay("Id = {0}, CompanyName = {1}", Id, CompanyName.QuotedString()); } }
		
		public string CompanyName
		{
			get { return _CompanyName; }
			set { Set(ref _CompanyName, value, "CompanyName"); }
		}
		
		public string Street
		{
			get { return _Street; }
			set { Set(ref _Street, value, "Street"); }
		}
		
		public string City
		{
			get { return _City; }
			set { Set(ref _City, value, "City"); }
		}
		
		public string Postcode
		{
			get { return _Postcode; }
			set { Set(ref _Postcode, value, "Postcode"); }
		}

		public string Country
		{
			get { return _Country; }
			set { Set(ref _Country, value, "Country"); }
		}

		public string ContactName
		{
			get { return _ContactName; }
			set { Set(ref _ContactName, value, "ContactName"); }
		}
		
		public string Phone
		{
			get { return _Phone; }
			set { Set(ref _Phone, value, "Phone"); }
		}
		
		public string Email
		{
			get { return _Email; }
			set { Set(ref _Email, value, "Email"); }
		}

		public string Website
		{
			get { return _Website; }
			set { Set(ref _Website, value, "Website"); }
		}

		/// <summary>
		/// Splits Phone on semicolons, dropping empty pieces, and wraps each piece in an anonymous
		/// object with a Number property. For example "111;;222" gives two entries. Pieces are not
		/// trimmed, so "111; 222" keeps the leading space, and a null Phone yields null rather than
		/// an empty array.
		/// </summary>
		[JsonIgnore]
		public object[] SplittedPhone => Phone?.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).Select(number => new { Number = number }).ToArray();

		/// <summary>
		/// Uses the same splitting rule as SplittedPhone, but each piece becomes an object with an
		/// Email property.
		/// </summary>
		[JsonIgnore]
		public object[] SplittedEmail => Email?.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
																	  .Select(email => new { Email = email })
																	  .ToArray();

		#endregion

		/// <summary>
		/// Joins the fields in a fixed order with separators. Null fields become empty text while
		/// their separators stay, so a missing Street gives a result that starts with ", ".
		/// </summary>
		public string GetContactDetailsAsString() =>
			Street + ", " + Postcode + " " + City + ", " + Country + ", " + Phone + ", " + Email + ", " + Website;
	}
}
