namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration HumidityLineEnum stores types of lines in Fan Humidity Diagram.
    */
   public enum HumidityLineEnum : int {

      /** Value - switch numbers for getting exits. */
      Value = 0,               // main/bottom

      /** Set Fan - switch numbers for getting exits. */
      SetFan = 1,              // bottom

      /** Hysteresis - switch numbers for getting exits. */
      Hysteresis = 2,          // middle

      /** Alarm for Minimum - switch numbers for getting exits. */
      AlarmMin = 3,            // bottom

      /** Alarm Maximum - switch numbers for getting exits. */
      AlarmMax = 4             // top
   }
}
