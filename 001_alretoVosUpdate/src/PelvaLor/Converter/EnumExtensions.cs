/*
 * Maps enum members to and from their DescriptionAttribute text, using the member name where no
 * attribute is present.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PelvaLor.Converter
{
	public static class EnumExtensions
	{
		public static string GetDescription<T> (this T source)
			where T : struct, IConvertible
		{
			if (!typeof(T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			var value = source.ToString();
			// A value with no named field, such as an undefined number, gives ToString text that
			// GetField can't find, so that text itself is returned.
			return typeof(T).GetField(value)?.GetCustomAttribute<DescriptionAttribute>(false)?.Description ?? value;
		}
		public static T? FromEnumDescription<T> (this string description)
			where T : struct, IConvertible
		{
			var type = typeof(T);
			if (!type.IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			// The Join keeps only the fields whose names are enum member names, which drops the
			// value__ instance field that GetFields also returns; the first case-insensitive match
			// wins.
			var matchingField = type.GetFields()
									.Join(Enum.GetNames(type), f => f.Name, n => n, (f, n) => f)
									.Select(f => new { FieldInfo = f, Attrib    = (DescriptionAttribute)f.GetCustomAttribute(typeof(DescriptionAttribute), false) })
									.Select(x => new { x.FieldInfo, Description = x.Attrib == null ? x.FieldInfo.Name : x.Attrib.Description }) 
									.FirstOrDefault(x => string.Equals(x.Description, description, StringComparison.OrdinalIgnoreCase));
			
			// Returns null when no member matches.
			return matchingField != null ? (T)Enum.Parse(type, matchingField.FieldInfo.Name) : null;
		}
	}
}
