// Stand-in for the maker's Torrimex.Toolkit translation class, which no registry serves.
// It holds only the call that SatStatus makes.
using System;
using System.Globalization;
using System.IO;


namespace Torrimex.Toolkit.LanguageTranslation
{
	public static class LT
	{
		/// <summary>
		/// Returns the translation of a phrase for the current UI culture, read from the table
		/// LT.<culture name>.txt in the program's folder (one phrase TAB translation a line).
		/// Without such a file or line the phrase comes back unchanged.
		/// </summary>
		/// <param name="phrase"></param>
		public static string Get(string phrase)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LT." + CultureInfo.CurrentUICulture.Name + ".txt");
			if(!File.Exists(path))
				return phrase;

			foreach(string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if(parts.Length == 2 && parts[0] == phrase)
					return parts[1];
			}
			return phrase;
		}
	}
}
