namespace Growthanalyzer.DataType.Constants {
   /// <summary>
   /// Application-wide values; all members are const, so they are compiled into every caller and
   /// need a rebuild there when changed.
   /// </summary>
   public class CommonConstants {

      /******************************************************** VERSIONS *******************************************************/

      /** Xml-file info-address, where is storaged the latest update-version of Growthanalyzer. */
      /**  - ONLINE */
      public const string XML_UPDATE_FILE_LINK = "http://localhost:8080/xampp/growthanalyzer/Update.xml";

      /// <summary>
      /// Shown as the version text; change it together with the update file so the version check
      /// compares like with like.
      /// </summary>
      public const string VERSION = "Growthanalyzer v1.0";

      /******************************************************** OTHERS *******************************************************/

      /* Time for showing Splash Screen with logo and welcome information to the user when the application start.
       * In milliseconds. 1 000 ms = 1 s */
      public const ushort SPLASH_SCREEN_TIME_SAW = 3000; // 3s

      /* Images for Directly Printing */
      /** Path to the Images How to connect result, Picture and Information */
      public const string IMAGES_DIRECTORY = "./../Resources/Images/Print/";

      /* Info for Growthanalyzer */
      /** File info for update version */
      /** Example:
       * Update with version: 0.02. 
       * URL for version info.
       * URL for chemfile for this version if exist
       * URL for new technicalsheet if exist. */
      public const string APPLICATION_UPDATE_INFO = "";
   }
}
