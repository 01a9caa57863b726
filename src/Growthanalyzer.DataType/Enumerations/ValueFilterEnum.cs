namespace Growthanalyzer.DataType.Enumerations {
   /** Enumeration switcher for getting the right FileFilter walue for Fan MouseEventHandlers - 
    * to open the right file with settings for this parameter, after handling them.*/
   public enum ValueFilterEnum : int {

      /** Air Temperature Set for Fan. - 0 */
      AirTemperature = 0,

      /** Humidity Set for Fan. - 1 */
      Humidity = 1,

      /** Fluid Temperature Set for Fan. - 2 */
      FluidTemperature = 2, 

      /** Light Set for Fan. - 3 */
      Light = 3
   }
}
