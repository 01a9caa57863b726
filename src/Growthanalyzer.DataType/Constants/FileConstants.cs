namespace Growthanalyzer.DataType.Constants {
   /// <summary>
   /// Column counts must match the enumerations that index them, or parsing reads past a row.
   /// </summary>
   public class FileConstants {

      /************************************************* VARIABLES FOR FILES ***********************************************/

      /* Count of Exit Database Columns - Date and Time, ... */
      public const byte COUNT_OF_EXIT_DATABASE_COLUMNS = 11;

      /* Count of Fan Database Columns - Host Temperature, Host Temperature Set,... */
      public const byte COUNT_OF_FAN_DATABASE_COLUMNS = 22;

      /* Count of Real Column in one Line. One Column -> One File/Table. */
      public const byte COUNT_OF_REAL_DATA_COLUMNS = 11;

      /* Count of Setting Data Columns - 2 Fans, 2 Exits, 3 Sensors, ... */
      public const byte COUNT_OF_SETTING_DATA_COLUMNS = 25;

      /* File Constants */
      public const string USB_DATA_CSV_FILE_NAME = "LOGGER";
      /// <summary>
      /// File name is LOGGER or SETTINGS joined with EXTENSION, e.g. "SETTINGS" + ".CSV" gives
      /// "SETTINGS.CSV".
      /// </summary>
      public const string USB_SETTING_CSV_FILE_NAME = "SETTINGS";
      public const string EXTENSION = ".CSV";

      /* Paths */
      /** Path to the Database with CSV Files */
      public const string PATH_TO_DATABASE = "C:\\Growthanalyzer\\Databases\\";

      /** Path to the Setting Files in USB: "SETTINGS.CSV" */
      public const string PATH_TO_SETTINGS_FILE = "C:\\Growthanalyzer\\Resources\\";

      /** Path to Version Update - Xml File */
      public const string PATH_TO_VERSION_FILE = "http://localhost:8080/xampp/growthanalyzer/Update.xml";

      /* DateTime Format */
      public const string DATE_TIME_FORMAT = "yyyy-M-d H:m";
      public const double DEFAULT_VALUE_FOR_EMPTY_COLUMN = 2000.0;

      /* Help */
      /** Path to the help Files - "/Resources/help_growthanalyzer.chm" */
      public const string PATH_TO_HELP_FILE = "Resources\\help_growthanalyzer.chm";

      /* Min and maximum length od Duration for Drawing Diagram in Days. */
      public const byte MINIMUM_DURATION_OF_DAYS_FOR_DIAGRAM = 2;
      /// <summary>
      /// Diagrams span 2 to 92 days; 92 covers three 31-day months minus one.
      /// </summary>
      public const byte MAXIMUM_DURATION_OF_DAYS_FOR_DIAGRAM = 92;

      /* Print with PDF */
      public const string PDF_PATH = "Print//print-doc.pdf";
      public const string ROTATED_IMAGE_PATH = "Print//print-image.png";
   }
}
