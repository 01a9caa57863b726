namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration FanColumnEnum stores possible value for each column in Fan database files.
    */
   public enum FanColumnEnum : int {

      /** First Element - Air Temperature Value. - can be: interval[-25, 50] degrees Celsium. */
      AirTemperatureValue = 0, 

      /** Air Temperature Set Fan. - can be: interval[-25, 50] degrees Celsium. */
      AirTemperatureSetFan = 1, 

      /** Air Temperature Hysteresis. - can be: interval[0, 100]. */
      AirTemperatureHysteresis = 2, 

      /** Air Temperature Max Alarm. - can be: interval[-25, 60] degrees Celsium. */
      AirTemperatureMaxAlarm = 3, 

      /** Air Temperature Min Alarm. - can be: interval[-25, 60] degrees Celsium. */
      AirTemperatureMinAlarm = 4, 

      /** Humidity Value. -  can be: interval[0, 100] % Humidity. */
      HumidityValue = 5, 

      /** Humidity Set Fan. - can be: interval[0, 100] % Humidity. */
      HumiditySetFan = 6, 

      /** Humidity Hysteresis. - can be: interval[0, 100]. */
      HumidityHysteresis = 7, 

      /** Humidity Max Alarm. - can be: interval[0, 100] % Humidity. */
      HumidityMaxAlarm = 8, 

      /** Humidity Min Alarm. - can be: interval[0, 100] % Humidity. */
      HumidityMinAlarm = 9,

      /** Fluid Temperature Value. - can be: interval[-25, 50] degrees Celsium. */
      FluidTemperatureValue = 10,

      /** Fluid Temperature Max Alarm. - can be: interval[-25, 60] degrees Celsium. */
      FluidTemperatureMaxAlarm = 11,

      /** Fluid Temperature Min Alarm. - can be: interval[-25, 60] degrees Celsium. */
      FluidTemperatureMinAlarm = 12,

      /** Light Value - can be: interval[0, 100] % Light.*/
      LightValue = 13,

      /** Switch Level - can be: interval[0, 100]. */
      SwitchLevel = 14,

      /** Day Night - can be - 1 Day, 2 - Night. */
      DayNight = 15,

      /** Fan One - Percentage - can be: interval[0, 100] % */
      FanOnePercentage = 16,

      /** Fan One Min Speed. - can be: interval[0, 100] % */
      FanOneMinSpeed = 17,

      /** Fan One Max Speed. - can be: interval[0, 100] % */
      FanOneMaxSpeed = 18,

      /** Fan Two - Percentage - can be: interval[0, 100] % */
      FanTwoPercentage = 19,

      /** Fan Two Has Negative Pressure - can be: 0 - No, 1 - Yes */
      FanTwoNegativePressure = 20,

      /** Date and Time value. */
      DateAndTime = 21

   } // of FanColumnEnum

} // of Namespace
