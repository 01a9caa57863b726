namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration RealTimeDataColumnEnum stores possible value for each column in Databases. This is first database - Last Fan Real Time Values.
    */
   public enum RealTimeDataColumnEnum : int {
      /** Date and Time value. For this value is not possible NULL import - is obligatory. */
      DateAndTime = 0,

      /** Parameter Id value. For this value is not possible NULL import - is obligatory. */
      ParameterId = 1,

      /** Air Temperature Value. */
      AirTemperatureValue = 2,

      /** Humidity Value. */
      HumidityValue = 3,

      /** FluidTemperatureValue Value. */
      FluidTemperatureValue = 4,

      /** Light Value */
      LightValue = 5,

      /** Fan One Percentage */
      FanOnePercentage = 6,

      /** Fan Two Percentage */
      FanTwoPercentage = 7,

      /** Day Night */
      DayNight = 8,

      /** Exit One */
      ExitOne = 9,

      /** Exit Two */
      ExitTwo = 10
   } // of RealTimeDataColumnEnum
}
