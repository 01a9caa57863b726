namespace Growthanalyzer.DataType.Enumerations {
   /** Enumeration switcher for Fan and Exit MouseEventHandlers - 
    * to write the event, after handling them.*/
   public enum DiagramTypeEnum : int {
      /** Show Fan. */
      Fan = 1,

      /** Show Exit. */
      Exit = 2
   }
}
