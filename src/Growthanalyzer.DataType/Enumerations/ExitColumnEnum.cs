namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration ExitColumnEnum stores possible value for each column in Exit database files.
    */
   public enum ExitColumnEnum : int {
      /** Exit One Function. - parameter can be: 0 - Disabled, 1 - Air Heat, 2 - Air Cool, 3 - Humidity Humidify, 4 - Humidity Dehumidify, 
       *  5 - Fluid Heat, 6 - Fluid Cool, 7- Timer */
      ExitOneFunction = 0,

      /** Exit one value. - can be: in interval[0, 1] - show Exit one is ON or Off in level [0, 100] percentages. */
      ExitOneValue = 1,

      /** Exit One Set Function. */
      ExitOneSet = 2,

      /** Exit One Hysteresis */
      ExitOneHysteresis = 3,

      /** Exit One - running - show up or down */
      ExitOne = 4,


      /** Exit Two Function. - parameter can be: 0 - Disabled, 1 - Air Heat, 2 - Air Cool, 3 - Humidity Humidify, 4 - Humidity Dehumidify, 
       *  5 - Fluid Heat, 6 - Fluid Cool, 7- Timer */
      ExitTwoFunction = 5,

      /** Exit Two value. - can be: in interval[0, 1] - show Exit two is ON or Off in level [0, 100] percentages. */
      ExitTwoValue = 6,

      /** Exit Two Set Function. */
      ExitTwoSet = 7,

      /** Exit Two Hysteresis */
      ExitTwoHysteresis = 8,

      /** Exit Two - running - show up or down */
      ExitTwo = 9,

      /** Date and Time value. */
      DateAndTime = 10

   } // of ExitColumnEnum
}
