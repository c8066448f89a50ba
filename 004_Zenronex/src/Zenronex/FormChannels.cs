/*
 * Gives four Retlang channels, one per message type, so code that shares one FormChannels instance
 * can publish and subscribe to the same channels.
 */
using Retlang.Channels;
using ZenroNex.Data.Messages;
using Zenronex.Data;


namespace Zenronex
{
    public class FormChannels
    {
        public readonly IChannel<SignalMsg.Signal> SignalChannel = new Channel<SignalMsg.Signal>();
        public readonly IChannel<FilterMsg> FilterChannel = new Channel<FilterMsg>();

		public readonly IChannel<MadPickMsg> MadPicksChannel = new Channel<MadPickMsg>();
        public readonly IChannel<MOCImbalanceMsg> MOCImbalanceChannel = new Channel<MOCImbalanceMsg>();
    }
}
