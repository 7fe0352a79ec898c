using UnityEngine;
using System;
using System.Globalization;


/// <summary>
/// a custom property attribute that allows me to save datetimes, which can't otherwise be
/// serialized to JSON, in a reasonable way. Then, once loaded in, the JsonManager will attempt
/// to parse the strings into a DateTime object
/// </summary>
public class DateTimeField : PropertyAttribute {
	
	public bool dateOnly = false;
	public bool timeOnly = false;
	
	public DateTimeField() {
		
	}

	public override string ToString ()
	{
		return base.ToString ();
	}	
	
	public DateTime Parse(string dateTimeString) {
		return Parse(dateTimeString, dateOnly, timeOnly);
	}
	
	public static DateTime Parse(string dateTimeString, bool dateOnly, bool timeOnly) {
		DateTime result;
		// On failure this returns DateTime.MinValue, which cannot be told apart from a stored
		// minimum date.
		TryParse(dateTimeString, dateOnly, timeOnly, out result);
		return result;
	}	
	
	public bool TryParse(string dateTimeString, out DateTime result) {
		return TryParse(dateTimeString, dateOnly, timeOnly, out result);
	}
	
	public static bool TryParse(string dateTimeString, bool dateOnly, bool timeOnly, out DateTime result) {
		// A "Z" is appended so the text parses as UTC. For example, dateOnly with "2000-01-02"
		// parses "2000-01-02 00:00:00Z".
		string format = "{0}Z";
		// When both flags are set, or neither, the full date and time form is used.
		if(dateOnly && !timeOnly) {
			format = "{0} 00:00:00Z";
		} else if(timeOnly && !dateOnly) {
			format = "0001-01-01 {0}Z";
		}
		if(DateTime.TryParse(string.Format(format, dateTimeString), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result)) {
			return true;
		}
		
		return false;
	}
	
	public string ToString(DateTime dateTime) {
		return ToString(dateTime, dateOnly, timeOnly);
	}
	
	public static string ToString(DateTime dateTime, bool dateOnly, bool timeOnly) {
		string format = "u";
		if(dateOnly && !timeOnly) {
			format = "yyyy-MM-dd";
		} else if(timeOnly && !dateOnly) {
			format = "HH:mm:ss";
		}
		// The "u" format ends in "Z", which is trimmed so the stored text matches what TryParse
		// expects before it adds the "Z" back.
		return dateTime.ToString(format, CultureInfo.InvariantCulture).TrimEnd(new char[]{'Z'});
	}
}
