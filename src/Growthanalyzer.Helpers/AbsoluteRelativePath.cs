using System;
namespace Growthanalyzer.Helpers
{
    public class AbsoluteRelativePath
	{
		public static string GetTheCorrectPath(string cursorName)
		{
			string absoluteUri = AppDomain.CurrentDomain.BaseDirectory;
			// Empty entries are dropped, so the trailing backslash of the base directory yields no
			// part; a base directory fewer than four parts deep gives all of its parts.
			string[] uriParts = absoluteUri.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
			absoluteUri = String.Empty;
			for (var i = 0; i < 4 && i < uriParts.Length; i++)
			{
				absoluteUri += uriParts[i] + "\\";
			}

			// The third part, if there is one, is appended again, directly joined to cursorName
			// with no separator.
			absoluteUri += (uriParts.Length > 2 ? uriParts[2] : String.Empty) + cursorName;
			return absoluteUri;
		}
	}
}
