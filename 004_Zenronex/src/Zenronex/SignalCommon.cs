namespace Zenronex
{
    /// <summary>
    /// Codes of the pull signal server: list-load statuses (field 5 of a short GetSignal reply)
    /// and the signal IDs that SignalCommunication describes in their own way.
    /// </summary>
    class SignalCommon
    {
        public const int STOCKSIGNALCONFIGGROUP_LOADSUCC = 1;
        public const int STOCKSIGNALGRADECONFIGGROUP_LOADSUCC = 2;
        public const int STOCKSIGNALENABLECONFIGGROUP_LOADSUCC = 3;
        public const int STOCKSIGNALEXCHANGECONFIGGROUP_LOADSUCC = 4;
        public const int STOCKSIGNALLMCONFIGGROUP_LOADSUCC = 5;
        public const int STOCKBROKERCONFIGGROUP_LOADSUCC = 6;
        public const int STOCKUPGRADECONFIGGROUP_LOADSUCC = 7;

        public const int STOCKCHANGEGAPPRIVATE_UP = Consts.CMD_Signal_1MinPriceSpikeUp_Dollar_WithVolume;
        public const int STOCKCHANGEGAPPRIVATE_DOWN = Consts.CMD_Signal_1MinPriceSpikeUp_Percent_WithVolume;
        public const int STOCKCHANGEGAPCROSS_UP = Consts.CMD_Signal_1MinPriceSpikeDown_Dollar_WithVolume;
        public const int STOCKCHANGEGAPCROSS_DOWN = Consts.CMD_Signal_1MinPriceSpikeDown_Percent_WithVolume;
        public const int STOCKCROSS20UP = Consts.CMD_Signal_CrossAbove20DayMA;
        public const int STOCKCROSS20DOWN = Consts.CMD_Signal_CrossBelow20DayMA;
    }
}
