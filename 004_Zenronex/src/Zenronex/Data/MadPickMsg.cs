/*
 * Represents one message from a picks feed: its type, time, text and two flags, plus TYPE_MSG,
 * which maps the type to a short display label. MadPickType lists the message codes, and its
 * second set of names are aliases that share the same values.
 */
using System;

namespace Zenronex.Data
{
    public class MadPickMsg
    {
        
        public MadPickType TYPE { get; set; }

        public string TIME { get; set; }
        public string MESSAGE { get; set; }

        public bool VALID { get; set; }
        public bool CACHE { get; set; }

        /// <summary>
        /// Groups the eight ALERT codes under "ALERT" and the two UPDATE codes under "UPDATE", and
        /// gives each of the three SIGNAL codes its own label. HEARTBEAT, RESET, Invalid and
        /// Connected fall to the default and give an empty string. Aliases share values, so
        /// LongEntry yields "LONG ENTRY MET".
        /// </summary>
        public string TYPE_MSG
        {
            get 
            {
                switch (TYPE)
                {
                    case MadPickType.ALERT_NEW_LONG:
                    case MadPickType.ALERT_NEW_SHORT:
                    case MadPickType.ALERT_NEW_STOP:
                    case MadPickType.ALERT_STOP_UPDATE:
                    case MadPickType.ALERT_ROLL_OVER:
                    case MadPickType.ALERT_EXIT:
                    case MadPickType.ALERT_LONG_UPDATE:
                    case MadPickType.ALERT_SHORT_UPDATE:
                        return "ALERT";
                    case MadPickType.UPDATE_MARKET:
                    case MadPickType.UPDATE_GENERAL:
                        return "UPDATE";
                    case MadPickType.SIGNAL_LONG_ENTRY:
                        return "LONG ENTRY MET";
                    case MadPickType.SIGNAL_SHORT_ENTRY:
                        return "SHORT ENTRY MET";
                    case MadPickType.SIGNAL_EXIT:
                        return "EXIT";
                    default:
                        return "";
                }
            }
        }


        /// <summary>
        /// The values are a plain sequence, not single bits, so OR-ing two of them gives another
        /// member: ALERT_NEW_SHORT | ALERT_NEW_STOP is 3, which is ALERT_STOP_UPDATE. Compare them
        /// as whole codes.
        /// </summary>
        [Flags]
        public enum MadPickType
        {
            ALERT_NEW_LONG = 0x0000,
            ALERT_NEW_SHORT = 0x0001,
            ALERT_NEW_STOP = 0x0002,
            ALERT_STOP_UPDATE = 0x0003,
            ALERT_ROLL_OVER = 0x0004,
            ALERT_EXIT = 0x0005,
            UPDATE_MARKET = 0x0006,
            UPDATE_GENERAL = 0x0007,
            SIGNAL_LONG_ENTRY = 0x0008,
            SIGNAL_SHORT_ENTRY = 0x0009,
            SIGNAL_EXIT = 0x000A,
            ALERT_LONG_UPDATE = 0x000B,
            ALERT_SHORT_UPDATE = 0x000C,
            /// <summary>
            /// These two are unassigned, so they follow 0x000C: HEARTBEAT is 13 and RESET is 14.
            /// </summary>
            HEARTBEAT,
            RESET,
            // The names that SignalActiveX's Mad Picks reader uses for the types above.
            NewLong = ALERT_NEW_LONG,
            NewShort = ALERT_NEW_SHORT,
            NewStop = ALERT_NEW_STOP,
            StopUpdate = ALERT_STOP_UPDATE,
            RollOver = ALERT_ROLL_OVER,
            Exit = ALERT_EXIT,
            Market = UPDATE_MARKET,
            Update = UPDATE_GENERAL,
            LongEntry = SIGNAL_LONG_ENTRY,
            ShortEntry = SIGNAL_SHORT_ENTRY,
            ExitEntry = SIGNAL_EXIT,
            LongUpdate = ALERT_LONG_UPDATE,
            ShortUpdate = ALERT_SHORT_UPDATE,
            // A message of an unknown type, and the notice that the feed is connected.
            Invalid = RESET + 1,
            /// <summary>
            /// Invalid and Connected sit just past RESET, at 15 and 16.
            /// </summary>
            Connected = RESET + 2,
        }
    }
}
