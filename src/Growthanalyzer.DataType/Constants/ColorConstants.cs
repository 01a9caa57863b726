namespace Growthanalyzer.DataType.Constants {
   /// <summary>
   /// Colour strings are in #AARRGGBB form; the leading FF makes every colour fully opaque.
   /// </summary>
   public class ColorConstants {

      /** Night Color for Diagram Background */
      public const string NIGHT_DIAGRAM_BLOCK = "#FF615F61";
      /** Night Color for Text Information in Diagram */
      public const string NIGHT_DIAGRAM_LABEL = "#FFFEFDFA";

      /** Day Color for Diagram Background */
      public const string DAY_DIAGRAM_BLOCK = "#FFE7E8E9";
      /** Day Color for Text Information in Diagram */
      public const string DAY_DIAGRAM_LABEL = "#FF373736";

      /// <summary>
      /// Background of the update block; this and the colours below are the fixed app palette, not
      /// day or night dependent.
      /// </summary>
      public const string UPDATE_BLOCK = "#FFE9E9E9";
      public const string SETTING_LOGO_PANEL = "#FFE2E2E3";
      public const string BACKGROUND_APP = "#FFFDFDFD";
      public const string BACKGROUND_SETTINGS_DIAGRAM = "#FFF1F2F2";
      public const string DIAGRAM_OUTLINE = "#FF393636";
      public const string BORDER_APP = "#FFD6D6D6";
      public const string GRID_LINES = "#FFD7D7D7";
      public const string MEASURE_LINE_LABEL_FOREGROUND = "#FF1E1E1E";

   } // of ColorConstants
} // of Namespace
