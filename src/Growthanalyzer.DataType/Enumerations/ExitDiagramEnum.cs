namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration ExitDiagramEnum stores types of lines in Exit Diagram.
    */
   public enum ExitDiagramEnum : int {

      /** Exit One Diagram */
      ExitOne = 1,

      /** Exit Two Diagram */
      ExitTwo = 2
   }
}
