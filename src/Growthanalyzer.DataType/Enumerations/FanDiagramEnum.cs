namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration FanDiagramEnum stores types of lines in Fan Diagram.
    */
   public enum FanDiagramEnum : int {

      /** Air Temperature Fan Diagram */
      AirTemperature = 1,

      /// <summary>
      /// Values start at 1, not 0, unlike the line enumerations.
      /// </summary>
      Humidity = 2,

      FluidTemperature = 3,

      Light = 4
   }
}
