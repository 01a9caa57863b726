namespace Growthanalyzer.Service
{
    using System.Globalization;

    public class ColorReverserService
    {
        /// <summary>
        /// Reversing colors from color to color
        /// </summary>
        /// <param name="hexFormat">A FFFFFF input.</param>
        /// <returns>A #FFFFFF output.</returns>
        public static string ReverseFromColorToColor(string hexFormat)
        {
            // Expects six hex digits with no leading '#', and only the first six characters are
            // read. A shorter string throws, and a non-hex pair fails to parse.
            byte r = byte.Parse(hexFormat.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hexFormat.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hexFormat.Substring(4, 2), NumberStyles.HexNumber);

            // change
            r = (byte)~r;
            // The complement of a byte is 255 minus the value. For example, 1A becomes E5 and F0
            // becomes 0F.
            g = (byte)~g;
            b = (byte)~b;

            // getting the hex letters
            string rHex = r.ToString("X");
            // The "X" format drops leading zeros, so 0F comes out as "F". The padding below
            // restores two digits per channel.
            string gHex = g.ToString("X");
            string bHex = b.ToString("X");

            // if lenght is lower than 2 add 0 to it
            if (rHex.Length < 2)
            {
                rHex = "0" + rHex;
            }

            if (gHex.Length < 2)
            {
                gHex = "0" + gHex;
            }

            if (bHex.Length < 2)
            {
                bHex = "0" + bHex;
            }

            // return the color in the right format
            return "#" + rHex + gHex + bHex;
        }
    }
}
