namespace Growthanalyzer.DataType.Constants {
   /// <summary>
   /// Diagram layout values are in device-independent units.
   /// </summary>
   public class DiagramConstants {

      /************************************************ DIAGRAMS CONSTANTS ************************************************/

      /* Margin between Diagram Frame and Diagram and Height of each Diagram. */
      public const double MARGIN_BETWEEN_FRAME_AND_DIAGRAM = 80;
      /// <summary>
      /// With a 40 margin top and bottom, the plotted area inside a diagram is 500 - 2 * 40 = 420
      /// high.
      /// </summary>
      public const double HEIGHT = 500;

      /* Margins for Lines in Diagrams for More Clearly Reading the Diagram */
      public const double MARGIN_BETWEEN_TWO_Y_AXIS = 40;     // top and bottom
      public const double MARGIN_BETWEEN_TWO_X_AXIS = 150;    // between left and right

      /* Time Line for Diagram */
      /* Minimum and Maximum Length of Diagram for Drawing */
      public const double MINIMUM_LENGTH_OF_DIAGRAM = 580;
      /// <summary>
      /// The maximum here is smaller than the minimum; code using both must not assume MINIMUM
      /// &lt;= MAXIMUM.
      /// </summary>
      public const double MAXIMUM_LENGTH_OF_DIAGRAM = 80;

      /* Temperature */
      public const double MINIMUM_TEMPERATURE_ALARM = -25.1;
      /// <summary>
      /// Alarm bounds sit 0.1 beyond the set range of [-25, 50], so values exactly at the set
      /// limits do not trigger an alarm.
      /// </summary>
      public const double MAXIMUM_TEMPERATURE_ALARM = 50.1;

      /* Humidity */
      public const double MINIMUM_HUMIDITY_ALARM = 0;
      public const double MAXIMUM_HUMIDITY_ALARM = 100;

   } // of DiagramConstants
} // of Namespace
