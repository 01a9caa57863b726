/*
 * Holds the display state of each diagram's lines for CoordinateSystemView. A Checked flag decides
 * whether a line is drawn. Once DiagramSettings.IsDiagramChanged is set, each diagram whose
 * Changed flag is on has its lines redrawn, and the view then clears all six Changed flags.
 */
using System;

namespace Growthanalyzer.Data.Models
{
    /// <summary>
    /// Which lines the diagrams show, the checkbox image of each, and which diagrams need
    /// redrawing.
    /// </summary>
    public class DiagramLineInspector
    {
        /// <summary>
        /// IsLineChecked matches the canvas name plus the colour name, so AirTemperature with Set
        /// gives IsAirTemperatureSetFanChecked; a pair it does not know is always drawn.
        /// </summary>
        public bool IsAirTemperatureValueChecked { get; set; }
        public bool IsAirTemperatureSetFanChecked { get; set; }
        /// <summary>
        /// The band between the set and hysteresis lines appears only while both lines are shown.
        /// </summary>
        public bool IsAirTemperatureHysteresisChecked { get; set; }
        /// <summary>
        /// A shown alarm line adds a block at the last reading's alarm level, clamped to the
        /// diagram's limits.
        /// </summary>
        public bool IsAirTemperatureAlarmMinChecked { get; set; }
        public bool IsAirTemperatureAlarmMaxChecked { get; set; }
        public string AirTemperatureValueImage { get; set; }
        public string AirTemperatureSetFanImage { get; set; }
        public string AirTemperatureHysteresisImage { get; set; }
        public string AirTemperatureAlarmMinImage { get; set; }
        public string AirTemperatureAlarmMaxImage { get; set; }
        public bool IsAirTemperatureChanged { get; set; }

        public bool IsHumidityValueChecked { get; set; }
        public bool IsHumiditySetFanChecked { get; set; }
        public bool IsHumidityHysteresisChecked { get; set; }
        public bool IsHumidityAlarmMinChecked { get; set; }
        public bool IsHumidityAlarmMaxChecked { get; set; }
        public string HumidityValueImage { get; set; }
        public string HumiditySetFanImage { get; set; }
        public string HumidityHysteresisImage { get; set; }
        public string HumidityAlarmMinImage { get; set; }
        public string HumidityAlarmMaxImage { get; set; }
        public bool IsHumidityChanged { get; set; }

        /// <summary>
        /// There are no set or hysteresis flags here, so fluid temperature never gets a band.
        /// </summary>
        public bool IsFluidTemperatureValueChecked { get; set; }
        public bool IsFluidTemperatureAlarmMinChecked { get; set; }
        public bool IsFluidTemperatureAlarmMaxChecked { get; set; }
        public string FluidTemperatureValueImage { get; set; }
        public string FluidTemperatureAlarmMinImage { get; set; }
        public string FluidTemperatureAlarmMaxImage { get; set; }
        public bool IsFluidTemperatureChanged { get; set; }

        public bool IsLightValueChecked { get; set; }
        /// <summary>
        /// Matched by the colour name SwitchLevel on the Light canvas.
        /// </summary>
        public bool IsSwitchLevelChecked { get; set; }
        public string LightValueImage { get; set; }
        public string SwitchLevelImage { get; set; }
        public bool IsLightChanged { get; set; }

        /// <summary>
        /// The exit groups have no alarm flags, so exit diagrams get no alarm blocks.
        /// </summary>
        public bool IsExitOneValueCheched { get; set; }
        public bool IsExitOneSetChecked { get; set; }
        public bool IsExitOneHysteresisChecked { get; set; }
        public string ExitOneValueImage { get; set; }
        public string ExitOneSetImage { get; set; }
        public string ExitOneHysteresisImage { get; set; }
        public bool IsExitOneChanged { get; set; }

        public bool IsExitTwoValueChecked { get; set; }
        public bool IsExitTwoSetChecked { get; set; }
        public bool IsExitTwoHysteresisChecked { get; set; }
        public string ExitTwoValueImage { get; set; }
        public string ExitTwoSetImage { get; set; }
        public string ExitTwoHysteresisImage { get; set; }
        public bool IsExitTwoChanged { get; set; }
    }
}
