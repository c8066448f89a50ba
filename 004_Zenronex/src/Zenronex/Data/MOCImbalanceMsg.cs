/*
 * A data holder for one symbol's imbalance record, with a time of day, side text, share counts as
 * longs and a price.
 */
using System;

namespace Zenronex.Data
{
    public class MOCImbalanceMsg
    {
        public string Id { get; set; }
        public string Symbol { get; set; }
        public TimeSpan Time { get; set; }
        public string Side { get; set; }
        public long Imbalance { get; set; }
        public long Paired { get; set; }
        public long ADV { get; set; }
        public double Price { get; set; }
    }
}
