namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration LightLineEnum stores types of lines in Fan Light Diagram.
    */
   public enum LightLineEnum : int {

      /** Alarm Value - switch numbers for getting exits. */
      Value = 0,               // main/bottom

      /** Switch Level. - switch numbers for getting exits. */
      SwitchLevel = 1          // top
   }
}
