namespace Growthanalyzer.DataType.Constants {
   /// <summary>
   /// Minimum and maximum values allowed for each exit setting.
   /// </summary>
   public class ExitConstants {

      /***************************** I. Exits - Arrays of Parameters with possible Minimum and Maximum Values ***********************/

      /** Air Good Control - Min and Max Set Values */
      public const short MINIMUM_TEMPERATURE_VALUE = -25;
      /// <summary>
      /// The minimum is short because a byte cannot hold negative values, while the maximum fits a
      /// byte.
      /// </summary>
      public const byte MAXIMUM_TEMPERATURE_VALUE = 50;

      /** Humidity Good Control - Min and Max Set Values */
      public const byte MINIMUM_HUMIDITY_VALUE = 0;
      public const byte MAXIMUM_HUMIDITY_VALUE = 100;

      /** Light Good Control - Min and Max Set Values */
      public const byte MINIMUM_LIGHT_GOOD_VALUE = 0;
      public const byte MAXIMUM_LIGHT_GOOD_VALUE = 100;

      /** Humidity Good Control - Min and Max Set Values */
      public const byte MINIMUM_HUMIDITY_GOOD_VALUE = 0;
      public const byte MAXIMUM_HUMIDITY_GOOD_VALUE = 100;

      /** Air Good Control - Min and Max Set Values */
      public const short MINIMUM_AIR_GOOD_VALUE = -25;
      /// <summary>
      /// The air maximum of 80 is wider than the temperature set range of [-25, 50].
      /// </summary>
      public const byte MAXIMUM_AIR_GOOD_VALUE = 80;

      /** Fluid Good Control - Min and Max Set Values */
      public const short MINIMUM_FLUID_GOOD_VALUE = -25;
      public const byte MAXIMUM_FLUID_GOOD_VALUE = 100;

   } // of ExitConstants
} // of Namespace
