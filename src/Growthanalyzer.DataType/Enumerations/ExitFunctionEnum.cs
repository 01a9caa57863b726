namespace Growthanalyzer.DataType.Enumerations {
   /** Enumeration ExitFunctionEnum stores all Possible Exit Functions.  */

   public enum ExitFunctionEnum : int {
      /** Disabled - value 0 */
      Disabled = 0,

      /** Air Heat - value 1 */
      AirHeat = 1,

      /** Air Cool - value 2 */
      AirCool = 2,

      /** Humidity Humidify - value 3 */
      HumHumidify = 3,

      /** Humidity Dehumidify - value 4 */
      HumDehumidify = 4,

      /** Fluid Heat - value 5 */
      FluidHeat = 5,

      /** Fluid Cool - value 6 */
      FluidCool = 6,

      /** Timer - value 7 */
      Timer = 7
   }
}
