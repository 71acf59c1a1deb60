using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SpendingTracker.Views
{
	// A font of the system's font list: its family name, its file and its weight.
	public class SystemFont
	{
		public SystemFont(string name, string fileName, string weight)
		{
			this.name = name;
			this.fileName = fileName;
			this.weight = weight;
		}

		public string name;
		public string fileName;
		public string weight;
	}

	// Reads the system fonts from /system/etc/fonts.xml (none where the file is missing or unreadable).
	public static class FontListParser
	{
		public const string FontsFile = "/system/etc/fonts.xml";

		public static List<SystemFont> safelyGetSystemFonts()
		{
			try
			{
				if (!File.Exists(FontsFile))
				{
					return new List<SystemFont>();
				}
				return XDocument.Load(FontsFile).Descendants("family")
					.Where(family => family.Attribute("name") != null)
					.SelectMany(family => family.Elements("font").Take(1).Select(font =>
						new SystemFont((string)family.Attribute("name"), font.Value.Trim(), (string)font.Attribute("weight"))))
					.ToList();
			}
			catch (System.Exception)
			{
				return new List<SystemFont>();
			}
		}
	}
}
