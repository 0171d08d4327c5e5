/*
 * Holds a location's settings and its frequency list. The list converts to and from
 * comma-separated text in en-US number format, so the text round-trips whatever the machine's
 * culture is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace BrivoNor.Model
{
	public class LocationInfo
	{
		public UInt16 Country = 0;
		public UInt32 Location = 0;
		public bool WebOnly = false;
		public bool ApplyToSubLocations = false;
		public List<FrequencyInfo> Frequencies = new List<FrequencyInfo>(0);

		/// <summary>
		/// Empty entries are dropped and entries that fail to parse are skipped without error, so
		/// "88.5, , 101, x" yields 88.5 and 101. Only a decimal point is allowed, so signs and
		/// thousands separators fail to parse. Trim is needed because surrounding spaces are not
		/// allowed either. Type is left at 0.
		/// </summary>
		public static List<FrequencyInfo> CreateFrequenciesFromText(string text)
		{
			string[] split = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			List<FrequencyInfo> result = new List<FrequencyInfo>(split.Length);
			foreach (string item in split)
			{
				float value;
				if (float.TryParse(item.Trim(), NumberStyles.AllowDecimalPoint, CultureInfo.CreateSpecificCulture("en-US"), out value))
				{
					result.Add(new FrequencyInfo() { Frequency = value });
				}
			}

			return result;
		}

		public string GetFrequenciesText()
		{
			return string.Join(", ", Frequencies.Select((f) =>
			{
				return f.Frequency.ToString(CultureInfo.CreateSpecificCulture("en-US"));
			}).ToArray());
		}
	}

	public struct FrequencyInfo
	{
		public static readonly UInt16 TYPE_FM = 1;
		public static readonly UInt16 TYPE_AM = 2;
		public static readonly UInt16 DAB = 3;
		public UInt16 Type;
		public float Frequency;
	}
}
