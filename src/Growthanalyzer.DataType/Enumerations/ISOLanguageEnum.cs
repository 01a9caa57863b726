namespace Growthanalyzer.DataType.Enumerations {
   /** Types of Possible Languages in States and ComboboxItems.
    * BG = 0,
    * EN = 1,
    * DE = 2,
    * ES = 3,
    * FR = 4,
    * IT = 5,
    * NL = 6,
    * RU = 7
    */
   public enum ISOLanguageEnum : int {
      /** Set Bulgarian - value 0 */
      bg = 0,

      /** Set English - value 1 */
      en = 1,

      /** Set Germany - value 2 */
      de = 2,

      /** Set Spain - value 3 */
      es = 3,

      /** Set French - value 4 */
      fr = 4,

      /** Set Italian - value 5 */
      it = 5,

      /** Set Netherlands - value 6 */
      nl = 6,

      /** Set Russian - value 7 */
      ru = 7
   }
}
