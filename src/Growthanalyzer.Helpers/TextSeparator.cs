using System;
using System.Text.RegularExpressions;

namespace Growthanalyzer.Helpers
{
    public static class TextSeparator
    {
		public static String SeparateTextInFewWords(String text)
		{
			String subProfile = "";
			// Splits before each capital except at the start, so "HeightForAge" becomes "Height",
			// "For", "Age".
			String[] prof = Regex.Split(text, "(?<!^)(?=[A-Z])");
			for (int i = 0; i < prof.Length; i++)
			{
				if (i == 0)
				{
					subProfile = prof[i].Trim();
				}
				else
				{
					// Later words are lowercased, giving "Height for age"; an empty input returns
					// an empty string.
					subProfile += " " + prof[i].Trim().ToLower();
				}
			}
			return subProfile;
		}
	}
}
