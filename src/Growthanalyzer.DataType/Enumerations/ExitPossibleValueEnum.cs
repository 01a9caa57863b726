namespace Growthanalyzer.DataType.Enumerations {
   /** Enumeration ExitPossibleValueEnum stores all Distances that have Exit Functions.  */

   public enum ExitPossibleValueEnum : int {
      /** Distance between Air Temperature and Heat Exit - value 0 */
      AirTemperatureHeat = 0,

      /** Distance between Air Temperature and Cool Exit - value 1 */
      AirTemperatureCool = 1,

      /** Distance between Humidity and Humidify Exit - value 2 */
      HumidityHumidify = 2,

      /** Distance between Humidity and Dehumidify Exit - value 3 */
      HumidityDehumidify = 3,

      /** Distance between Fluid and Heat Exit - value 4 */
      FluidTemperatureHeat = 4,

      /** Distance between Fluid and Cool Exit - value 5 */
      FluidTemperatureCool = 5
   }
}
