/*
 * Holds saved settings as plain public properties: serial settings kept as strings, language,
 * active role and tab, saved combo box index arrays, five numbered long-order type and payload
 * slots, and two flags.
 */
using System;

namespace TruckSimulatorAnalyzer.Model
{
    [Serializable]
    public class SaveModel
    {
        public string Start { get; set; }
        public string End { get; set; }
        public string BR { get; set; }
        public string SB { get; set; }
        public string Parity { get; set; }
        public string ByteSize { get; set; }
        public string Language { get; set; }
        public string ComPort { get; set; }
        public string ActiveRole { get; set; }
        public string ActiveTab { get; set; }
        /// <summary>
        /// These arrays have no fixed length here and stay null until assigned.
        /// </summary>
        public int[] TerminalRoleComboBoxSavedIndex { get; set; }
        public int[] VehicleRoleComboBoxSavedIndex { get; set; }
        /// <summary>
        /// Each slot is its own numbered property, so a sixth slot needs a new property pair.
        /// </summary>
        public string LongOrderType1 { get; set; }
        public string LongOrderType2 { get; set; }
        public string LongOrderType3 { get; set; }
        public string LongOrderType4 { get; set; }
        public string LongOrderType5 { get; set; }
        public string LongOrderPayload1 { get; set; }
        public string LongOrderPayload2 { get; set; }
        public string LongOrderPayload3 { get; set; }
        public string LongOrderPayload4 { get; set; }
        public string LongOrderPayload5 { get; set; }
        public bool Details { get; set; }
        public bool AutoResponse { get; set; }
    }
}
