using System;
namespace Growthanalyzer.Helpers
{
    public class AbsoluteRelativePath
	{
		public static string GetTheCorrectPath(string cursorName)
		{
			string absoluteUri = AppDomain.CurrentDomain.BaseDirectory;
			// Empty entries are dropped, so the trailing backslash of the base directory yields no
			// part; fewer than four parts makes the loop throw.
			string[] uriParts = absoluteUri.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
			absoluteUri = String.Empty;
			for (var i = 0; i < 4; i++)
			{
				absoluteUri += uriParts[i] + "\\";
			}

			// The third part is appended again, directly joined to cursorName with no separator.
			absoluteUri += uriParts[2] + cursorName;
			return absoluteUri;
		}
	}
}
