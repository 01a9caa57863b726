/*
 * Splits text before each uppercase letter and rejoins the pieces with spaces, lowercasing all but
 * the first.
 */
using System;
using System.Text.RegularExpressions;

namespace Growthanalyzer.Helpers
{
    public static class TextSeparator
    {
		public static String SeparateTextInFewWords(String text)
		{
			String separatedText = "";
			// The lookbehind prevents an empty first piece before a leading capital.
			String[] words = Regex.Split(text, "(?<!^)(?=[A-Z])");
			for (int i = 0; i < words.Length; i++)
			{
				if (i == 0)
				{
					separatedText = words[i].Trim();
				}
				else
				{
					// E.g. "HeadCircumference" becomes "Head circumference".
					separatedText += " " + words[i].Trim().ToLower();
				}
			}
			return separatedText;
		}
	}
}
