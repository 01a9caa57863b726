namespace Growthanalyzer.DataType.Enumerations {
   /** Types of Possible Languages in States and ComboboxItems.
    * BG = 0,
    * EN = 1,
    * DE = 2,
    * FR = 3,
    * ES = 4,
    * IT = 5,
    * NL = 6,
    * RU = 7,
    * PT = 8
    */
   public enum PossibleLanguagesEnum : int {
      /** Set BULGARIAN - value 0 */
      Bulgarian = 0,

      /** Set ENGLISH - value 1 */
      English = 1,

      /** Set Germany - value 2 */
      German = 2,

      /** Set France - value 3 */
      French = 3,

      /** Set Spain - value 4 */
      Spanish = 4,

      /** Set Italian - value 5 */
      Italian = 5,

      /** Set Netherlands - value 6 */
      Dutch = 6,

      /** Set Russian - value 7 */
      Russian = 7,

      /** Set Portugal - value 8 */
      Portuguese = 8
   }
}
