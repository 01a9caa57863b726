/*
 * A Catel data model holding thirteen settings, every one typed as string. Each public property
 * reads and writes through Catel's property bag via its matching registered PropertyData field,
 * rather than through a backing field. The class has no logic of its own. Any conversion of these
 * strings into numbers or colors is left to whatever code consumes the model.
 */
using Catel.Data;
namespace Growthanalyzer.Desktop.Models
{
    /// <summary>
    /// Derives from ModelBase so that changes to any of the properties below are tracked and
    /// notified by Catel, not by hand-written setter code.
    /// </summary>
    public class Colors : ModelBase
    {
        /// <summary>
        /// Each registration string is the key that GetValue and SetValue use. If a property is
        /// renamed, its string here must be renamed with it, or the property and its registered
        /// data will no longer line up.
        /// </summary>
        public static readonly PropertyData ValueProperty = RegisterProperty("Value", typeof(string));
        public static readonly PropertyData SetFanProperty = RegisterProperty("SetFan", typeof(string));
        public static readonly PropertyData HysteresisProperty = RegisterProperty("Hysteresis", typeof(string));
        public static readonly PropertyData AlarmMinProperty = RegisterProperty("AlarmMin", typeof(string));
        public static readonly PropertyData AlarmMaxProperty = RegisterProperty("AlarmMax", typeof(string));
        public static readonly PropertyData SwitchLevelProperty = RegisterProperty("SwitchLevel", typeof(string));
        public static readonly PropertyData FigureProperty = RegisterProperty("Figure", typeof(string));
        public static readonly PropertyData DayProperty = RegisterProperty("Day", typeof(string));
        /// <summary>
        /// Registered as a string like every other property here, so this flag-like value has no
        /// bool conversion at the model level.
        /// </summary>
        public static readonly PropertyData ReverseColorProperty = RegisterProperty("ReverseColor", typeof(string));
        /// <summary>
        /// The four Exit registrations form two parallel pairs, each a set value plus a hysteresis.
        /// Code handling one pair should handle the other in the same way.
        /// </summary>
        public static readonly PropertyData ExitOneSetProperty = RegisterProperty("ExitOneSet", typeof(string));
        public static readonly PropertyData ExitOneHysteresisProperty = RegisterProperty("ExitOneHysteresis", typeof(string));
        public static readonly PropertyData ExitTwoSetProperty = RegisterProperty("ExitTwoSet", typeof(string));
        public static readonly PropertyData ExitTwoHysteresisProperty = RegisterProperty("ExitTwoHysteresis", typeof(string));

        /// <summary>
        /// All the accessors in this class share this exact shape. Only the PropertyData argument
        /// changes, and it must be the field registered for that same property.
        /// </summary>
        public string Value
        {
            get { return GetValue<string>(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string SetFan
        {
            get { return GetValue<string>(SetFanProperty); }
            set { SetValue(SetFanProperty, value); }
        }

        public string Hysteresis
        {
            get { return GetValue<string>(HysteresisProperty); }
            set { SetValue(HysteresisProperty, value); }
        }

        public string AlarmMin
        {
            get { return GetValue<string>(AlarmMinProperty); }
            set { SetValue(AlarmMinProperty, value); }
        }

        public string AlarmMax
        {
            get { return GetValue<string>(AlarmMaxProperty); }
            set { SetValue(AlarmMaxProperty, value); }
        }

        public string SwitchLevel
        {
            get { return GetValue<string>(SwitchLevelProperty); }
            set { SetValue(SwitchLevelProperty, value); }
        }

        public string Figure
        {
            get { return GetValue<string>(FigureProperty); }
            set { SetValue(FigureProperty, value); }
        }

        public string Day
        {
            get { return GetValue<string>(DayProperty); }
            set { SetValue(DayProperty, value); }
        }

        public string ReverseColor
        {
            get { return GetValue<string>(ReverseColorProperty); }
            set { SetValue(ReverseColorProperty, value); }
        }

        public string ExitOneSet
        {
            get { return GetValue<string>(ExitOneSetProperty); }
            set { SetValue(ExitOneSetProperty, value); }
        }

        public string ExitOneHysteresis
        {
            get { return GetValue<string>(ExitOneHysteresisProperty); }
            set { SetValue(ExitOneHysteresisProperty, value); }
        }

        public string ExitTwoSet
        {
            get { return GetValue<string>(ExitTwoSetProperty); }
            set { SetValue(ExitTwoSetProperty, value); }
        }

        public string ExitTwoHysteresis
        {
            get { return GetValue<string>(ExitTwoHysteresisProperty); }
            set { SetValue(ExitTwoHysteresisProperty, value); }
        }
    }
}
