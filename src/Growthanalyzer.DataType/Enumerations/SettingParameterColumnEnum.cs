namespace Growthanalyzer.DataType.Enumerations {
   /**
    * Enumeration SettingParameterColumnEnum stores possible value for each column in Parametar Settings file.
    */
   public enum SettingParameterColumnEnum : int {
      /** Parameter Id. */
      ParameterId = 0,

      /** Exit One Function - possible values: 0 - Disabled, 1 - Air Heat, 2 - Air Cool, 3 - Humidity Humidify, 4 - Humidity Dehumidify, 
       *  5 - Fluid Heat, 6 - Fluid Cool, 7- Timer */
      ExitOneFunction = 1,

      /** Exit Two Function - possible values: 0 - Disabled, 1 - Air Heat, 2 - Air Cool, 3 - Humidity Humidify, 4 - Humidity Dehumidify, 
       *  5 - Fluid Heat, 6 - Fluid Cool, 7- Timer */
      ExitTwoFunction = 2,

      /** Exit One Day - possible values: values.i; values.f. */
      ExitOneDay = 3,

      /** Exit One Night - possible values: values.i; values.f. */
      ExitOneNight = 4,

      /** Exit One Hysteresis - possible values: values.i; values.f. */
      ExitOneHysteresis = 5,

      /** Exit Two Day - possible values: values.i; values.f. */
      ExitTwoDay = 6,

      /** Exit Two Night - possible values: values.i; values.f. */
      ExitTwoNight = 7,

      /** Exit Two Hysteresis - possible values: values.i; values.f. */
      ExitTwoHysteresis = 8,

      /** Air Temperature Min Alarm - possible values: values.i; values.f. */
      AirTemperatureMinAlarm = 9,

      /** Air Temperature Max Alarm - possible values: values.i; values.f. */
      AirTemperatureMaxAlarm = 10,

      /** Humidity Min Alarm - possible values: values.i; values.f. */
      HumidityMinAlarm = 11,

      /** Humidity Max Alarm - possible values: values.i; values.f. */
      HumidityMaxAlarm = 12,

      /** Fluid Min Alarm - possible values: values.i; values.f. */
      FluidTemperatureMinAlarm = 13,

      /** Fluid Max Alarm - possible values: values.i; values.f. */
      FluidTemperatureMaxAlarm = 14,

      /** Fan One Min Speed - possible values: values.i; values.f. */
      FanOneMinSpeed = 15,

      /** Fan One Max Speed - possible values: values.i; values.f. */
      FanOneMaxSpeed = 16,

      /** Fan One Temperature Day - possible values: values.i; values.f. */
      FanOneTemperatureDay = 17,

      /** Fan One Temperature Night - possible values: values.i; values.f. */
      FanOneTemperatureNight = 18,

      /** Fan One Temperature Hysteresis - possible values: values.i; values.f. */
      FanOneTemperatureHysteresis = 19,

      /** Fan One Humidity Day - possible values: values.i; values.f. */
      FanOneHumidityDay = 20,

      /** Fan One Humidity Night - possible values: values.i; values.f. */
      FanOneHumidityNight = 21,

      /** Fan One Humidity Hysteresis - possible values: values.i; values.f. */
      FanOneHumidityHysteresis = 22,

      /** Fan Two Negative Pressure - possible values: values.i; values.f. */
      FanTwoNegativePressure = 23,

      /** Switch Level Diagram - possible values: values.i; values.f. */
      SwitchLevel = 24
   } // of SettingParameterColumnEnum
} // of Namespace
