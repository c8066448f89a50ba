/*
 * Declares the callback signatures for signal, connection, list and instance events. Each one
 * fixes the arguments that raisers must pass and handlers receive.
 */
using System.Collections;

namespace Zenronex
{
    public delegate void AsynSignalEntityTaskHandler(object sender, SignalEntityEx sgne);
    public delegate void AsynSignalTaskCompletedEventHandler(object sender, AsynSignalTaskCompletedEventArgs e);
    internal delegate void ListsDelegate(ArrayList list, int iListType);
    public delegate void OnConnectHandler(string e);
    public delegate void OnLoginReceivedHandler(ConnectionEventArgs e);
    public delegate void OnStringArrHandler(StringArrEventArgs e);
    public delegate void OtherInstanceCallback(string[] args);
    /// <summary>
    /// The argument is an untyped object, so each handler must cast it back to what the raiser
    /// passed.
    /// </summary>
    internal delegate void ReceiveDelegte(object para);
    public delegate void SignalDelegate(SignalEntity info);
    public delegate void StateObjectChangedEventHandler(StateObject o);
}
