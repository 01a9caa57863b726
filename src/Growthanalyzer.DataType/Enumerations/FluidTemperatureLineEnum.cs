namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration FluidTemperatureLineEnum stores types of lines in Fan FluidTemperature Diagram.
    */
   public enum FluidTemperatureLineEnum : int {

      /** Alarm Value - switch numbers for getting exits. */
      Value = 0,               // main/bottom

      /** Alarm for Minimum - switch numbers for getting exits. */
      AlarmMin = 1,            // bottom

      /** Alarm Maximum - switch numbers for getting exits. */
      AlarmMax = 2             // top
   }
}
