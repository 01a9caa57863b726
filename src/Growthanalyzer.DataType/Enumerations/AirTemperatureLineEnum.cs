namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration AirTemperatureLineEnum stores types of lines in Fan AirTemperature Diagram.
    */
   public enum AirTemperatureLineEnum : int {
      /** Value - switch numbers for getting exits. */
      Value = 0,               // main/middle

      /** Set Fan - switch numbers for getting exits. */
      SetFan = 1,              // bottom

      /** Hysteresis - switch numbers for getting exits. */
      Hysteresis = 2,          // top

      /** Alarm for Minimum - switch numbers for getting exits. */
      AlarmMin = 3,            // bottom

      /** Alarm Maximum - switch numbers for getting exits. */
      AlarmMax = 4             // top
   }
}
