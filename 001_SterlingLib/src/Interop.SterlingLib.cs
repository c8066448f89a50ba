/*
 * Connects .NET delegates to COM connection points for order and trade, quote, order-book and
 * position events. An event provider gets a connection point container in its constructor. Its
 * first add_ call looks up the connection point and starts a helper list. Every add_ call then
 * creates a new sink helper, advises it on the connection point, stores the returned cookie, sets
 * the one delegate field it serves and keeps the helper in the list. The COM source calls the
 * sink's interface methods, and each forwards to its delegate when that delegate is set; a remove_
 * call unadvises the first helper holding an equal delegate and releases the connection point once
 * no helpers are left.
 */
namespace SterlingLib
{
	#region _ISTIEventsEvents_Event interface

		/// <summary>
		/// The 'Event' object
		/// </summary>
		internal interface _ISTIEventsEvents_Event 
		{
			// Events
			void add_OnSTIOrderConfirm(_ISTIEventsEvents_OnSTIOrderConfirmEventHandler handler);
			/// <summary>
			/// Each add_/remove_ pair is carried out by _ISTIEventsEvents_EventProvider. A handler
			/// given to an add_ method is detached only when an equal delegate is passed to the
			/// matching remove_ method.
			/// </summary>
			void remove_OnSTIOrderConfirm(_ISTIEventsEvents_OnSTIOrderConfirmEventHandler handler);
			void add_OnSTIOrderReject(_ISTIEventsEvents_OnSTIOrderRejectEventHandler handler);
			void remove_OnSTIOrderReject(_ISTIEventsEvents_OnSTIOrderRejectEventHandler handler);
			void add_OnSTIOrderUpdate(_ISTIEventsEvents_OnSTIOrderUpdateEventHandler handler);
			void remove_OnSTIOrderUpdate(_ISTIEventsEvents_OnSTIOrderUpdateEventHandler handler);
			void add_OnSTITradeUpdate(_ISTIEventsEvents_OnSTITradeUpdateEventHandler handler);
			void remove_OnSTITradeUpdate(_ISTIEventsEvents_OnSTITradeUpdateEventHandler handler);
			void add_OnSTIOrderConfirmMsg(_ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler handler);
			void remove_OnSTIOrderConfirmMsg(_ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler handler);
			void add_OnSTIOrderRejectMsg(_ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler handler);
			void remove_OnSTIOrderRejectMsg(_ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler handler);
			void add_OnSTIOrderUpdateMsg(_ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler handler);
			void remove_OnSTIOrderUpdateMsg(_ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler handler);
			void add_OnSTITradeUpdateMsg(_ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler handler);
			void remove_OnSTITradeUpdateMsg(_ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler handler);
		}
		#endregion

		#region _ISTIEventsEvents_SinkHelper class
		/// <summary>
		/// Receives order and trade events and forwards them to the registered delegates.
		/// </summary>
		[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
		public sealed class _ISTIEventsEvents_SinkHelper : _ISTIEventsEvents
		{
			/// <summary>
			/// Holds the cookie that Advise writes through its out parameter, and Unadvise needs
			/// this value to detach the sink. It is a public field so that it can be passed as out
			/// directly. It stays 0 until Advise returns.
			/// </summary>
			public int m_dwCookie;
			/// <summary>
			/// The provider's add_ method sets just one of these delegate fields on each helper and
			/// leaves the rest null. The source still calls every method of the interface on each
			/// advised helper, so the null fields make the helper ignore the other event kinds.
			/// </summary>
			public _ISTIEventsEvents_OnSTIOrderConfirmEventHandler m_OnSTIOrderConfirmDelegate;
			public _ISTIEventsEvents_OnSTIOrderRejectEventHandler m_OnSTIOrderRejectDelegate;
			public _ISTIEventsEvents_OnSTIOrderUpdateEventHandler m_OnSTIOrderUpdateDelegate;
			public _ISTIEventsEvents_OnSTITradeUpdateEventHandler m_OnSTITradeUpdateDelegate;
			public _ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler m_OnSTIOrderConfirmMsgDelegate;
			public _ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler m_OnSTIOrderRejectMsgDelegate;
			public _ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler m_OnSTIOrderUpdateMsgDelegate;
			public _ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler m_OnSTITradeUpdateMsgDelegate;
			
			/// <summary>
			/// Because the constructor is internal, only code in this assembly, such as the
			/// providers, creates helpers. The explicit nulls and 0 are the same as the default
			/// field values.
			/// </summary>
			internal _ISTIEventsEvents_SinkHelper()
			{
				m_dwCookie = 0;
				m_OnSTIOrderConfirmDelegate = null;
				m_OnSTIOrderRejectDelegate = null;
				m_OnSTIOrderUpdateDelegate = null;
				m_OnSTITradeUpdateDelegate = null;
				m_OnSTIOrderConfirmMsgDelegate = null;
				m_OnSTIOrderRejectMsgDelegate = null;
				m_OnSTIOrderUpdateMsgDelegate = null;
				m_OnSTITradeUpdateMsgDelegate = null;
			}

			/// <summary>
			/// The struct is passed on by ref, so the handler works on the storage the caller
			/// passed in. Any change the handler makes is visible to the caller when this returns.
			/// </summary>
			public void OnSTIOrderConfirm(ref structSTIOrderConfirm a)
			{
				// The null check drops the event when this helper was made for another event kind.
				// It also drops events that arrive in add_ between Advise and the line that sets
				// the delegate.
				if(m_OnSTIOrderConfirmDelegate != null)
					m_OnSTIOrderConfirmDelegate(ref a);
			}

			public void OnSTIOrderReject(ref structSTIOrderReject a)
			{
				if(m_OnSTIOrderRejectDelegate != null)
					m_OnSTIOrderRejectDelegate(ref a);
			}

			public void OnSTIOrderUpdate(ref structSTIOrderUpdate a)
			{
				if(m_OnSTIOrderUpdateDelegate != null)
					m_OnSTIOrderUpdateDelegate(ref a);
			}

			public void OnSTITradeUpdate(ref structSTITradeUpdate a)
			{
				if(m_OnSTITradeUpdateDelegate != null)
					m_OnSTITradeUpdateDelegate(ref a);
			}

			/// <summary>
			/// The Msg variants pass an object reference by value instead of a struct by ref. A
			/// handler sees the same object the caller holds.
			/// </summary>
			public void OnSTIOrderConfirmMsg(STIOrderConfirmMsg a)
			{
				if(m_OnSTIOrderConfirmMsgDelegate != null)
					m_OnSTIOrderConfirmMsgDelegate(a);
			}

			public void OnSTIOrderRejectMsg(STIOrderRejectMsg a)
			{
				if(m_OnSTIOrderRejectMsgDelegate != null)
					m_OnSTIOrderRejectMsgDelegate(a);
			}

			public void OnSTIOrderUpdateMsg(STIOrderUpdateMsg a)
			{
				if(m_OnSTIOrderUpdateMsgDelegate != null)
					m_OnSTIOrderUpdateMsgDelegate(a);
			}

			public void OnSTITradeUpdateMsg(STITradeUpdateMsg a)
			{
				if(m_OnSTITradeUpdateMsgDelegate != null)
					m_OnSTITradeUpdateMsgDelegate(a);
			}

		}
		#endregion

		#region _ISTIEventsEvents_EventProvider class

		/// <summary>
		/// Connects order and trade event handlers to the COM connection point.
		/// </summary>
		internal sealed partial class _ISTIEventsEvents_EventProvider : _ISTIEventsEvents_Event, System.IDisposable
		{
			/// <summary>
			/// The connection point container that will connect to the source.
			/// </summary>
			private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
			
			/// <summary>
			/// A dynamic list to maintain the publishers/sinks.
			/// </summary>
			private System.Collections.ArrayList m_aEventSinkHelpers;
			/// <summary>
			/// A null value means not connected. add_ uses null to decide to call Init, and remove_
			/// sets it back to null after it removes the last helper.
			/// </summary>
			private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

			/// <summary>
			/// Looks up the connection point for the outgoing interface named by the byte-array
			/// GUID and replaces the helper list with an empty one. Only add_ calls it, inside the
			/// lock, and only when the connection point is null.
			/// </summary>
			private void Init()
			{
				// Get IConnectionPoint from IConnectionPointContainer.
				System.Guid iid = new System.Guid(new byte[]{(byte)62,(byte)159,(byte)43,(byte)25,(byte)57,(byte)223,(byte)165,(byte)65,(byte)149,(byte)224,(byte)3,(byte)51,(byte)176,(byte)97,(byte)202,(byte)184}/*{192B9F3E-DF39-41A5-95E0-0333B061CAB8}*/);
				// If the lookup fails, the COM error comes out of add_ as an exception before any
				// helper is created or advised.
				m_ConnectionPointContainer.FindConnectionPoint(ref iid, out  m_ConnectionPoint);
				//Init the array.
				m_aEventSinkHelpers = new System.Collections.ArrayList();
			}

			/// <summary>
			/// Every call advises a separate sink. Adding the same handler twice gives two helpers
			/// with two cookies, and the handler then runs twice for each confirm event.
			/// </summary>
			public void add_OnSTIOrderConfirm(SterlingLib._ISTIEventsEvents_OnSTIOrderConfirmEventHandler handler)
			{
				// Locking on the provider means adds and removes on this instance run one at a
				// time. Init, Advise and the list changes therefore never interleave.
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					// A new helper for each handler keeps one cookie per handler. remove_ can then
					// detach a single handler without touching the others.
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					// Advise runs before the delegate is set and before the list add. If Advise
					// throws, the helper never reaches the list, and remove_ has nothing to find.
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderConfirmDelegate = handler;
					// The list holds helpers of every event kind on this provider. remove_
					// searches it by delegate, and its size decides when the connection point is
					// released.
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Removes only the first helper whose confirm delegate equals the handler. For
			/// example, if h is added twice, the list is [A(h), B(h)]. The first remove finds A at
			/// i=0, unadvises A's cookie and keeps the point because numSinks was 2. The second
			/// remove sees numSinks 1, removes B and releases the point. A handler that was never
			/// added leaves everything unchanged.
			/// </summary>
			public void remove_OnSTIOrderConfirm(SterlingLib._ISTIEventsEvents_OnSTIOrderConfirmEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					// numSinks is read once, before any removal (0 while no handler is added, as the
					// list is made by the first add); the loop removes at most one entry and stops
					// there.
					for(int i = 0;i < numSinks;i++)
					{
						// Each entry is this helper type, because this provider's add_ methods put
						// only these helpers into the list.
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						// Helpers made for other event kinds have null here and are skipped.
						// Delegate equality compares the target and the method, so a new delegate
						// built from the same object and method still matches.
						if(helper.m_OnSTIOrderConfirmDelegate != null && helper.m_OnSTIOrderConfirmDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							// The cookie comes from the local helper, so removing it from the list
							// first does not change which connection is detached.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								// ReleaseComObject throws for objects that are not COM objects, so
								// the call is guarded.
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Clearing both fields makes the next add_ run Init again, which
								// does a fresh lookup and starts a new list.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// After RemoveAt, the next entry moves into slot i and numSinks is one
							// too large. Going on would skip that entry and read past the end of
							// the list.
							break;
						}
					}
				}
			}

			/// <summary>
			/// Follows the same steps as add_OnSTIOrderConfirm, but the helper forwards only reject
			/// events.
			/// </summary>
			public void add_OnSTIOrderReject(SterlingLib._ISTIEventsEvents_OnSTIOrderRejectEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderRejectDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the reject delegate. Otherwise it follows the same steps as
			/// remove_OnSTIOrderConfirm.
			/// </summary>
			public void remove_OnSTIOrderReject(SterlingLib._ISTIEventsEvents_OnSTIOrderRejectEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIOrderRejectDelegate != null && helper.m_OnSTIOrderRejectDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							// The connection point is released only when the last helper of any
							// kind goes. For example, with one confirm handler and one reject
							// handler, removing the reject handler sees numSinks 2 and keeps the
							// point open for the confirm handler.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps, with the helper forwarding only order update events.
			/// </summary>
			public void add_OnSTIOrderUpdate(SterlingLib._ISTIEventsEvents_OnSTIOrderUpdateEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderUpdateDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the order update delegate. The same rule for single removal and final
			/// release applies.
			/// </summary>
			public void remove_OnSTIOrderUpdate(SterlingLib._ISTIEventsEvents_OnSTIOrderUpdateEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIOrderUpdateDelegate != null && helper.m_OnSTIOrderUpdateDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps, with the helper forwarding only trade update events.
			/// </summary>
			public void add_OnSTITradeUpdate(SterlingLib._ISTIEventsEvents_OnSTITradeUpdateEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTITradeUpdateDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the trade update delegate, and the same removal rules apply.
			/// </summary>
			public void remove_OnSTITradeUpdate(SterlingLib._ISTIEventsEvents_OnSTITradeUpdateEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTITradeUpdateDelegate != null && helper.m_OnSTITradeUpdateDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps for the confirm message event, which carries an object instead of
			/// a ref struct.
			/// </summary>
			public void add_OnSTIOrderConfirmMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderConfirmMsgDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the confirm message delegate. Removing it does not affect a handler added
			/// through add_OnSTIOrderConfirm, because each helper holds a separate field.
			/// </summary>
			public void remove_OnSTIOrderConfirmMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderConfirmMsgEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIOrderConfirmMsgDelegate != null && helper.m_OnSTIOrderConfirmMsgDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps for the reject message event.
			/// </summary>
			public void add_OnSTIOrderRejectMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderRejectMsgDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the reject message delegate, and the same removal rules apply.
			/// </summary>
			public void remove_OnSTIOrderRejectMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderRejectMsgEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIOrderRejectMsgDelegate != null && helper.m_OnSTIOrderRejectMsgDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps for the order update message event.
			/// </summary>
			public void add_OnSTIOrderUpdateMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIOrderUpdateMsgDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the order update message delegate, and the same removal rules apply.
			/// </summary>
			public void remove_OnSTIOrderUpdateMsg(SterlingLib._ISTIEventsEvents_OnSTIOrderUpdateMsgEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIOrderUpdateMsgDelegate != null && helper.m_OnSTIOrderUpdateMsgDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps for the trade update message event.
			/// </summary>
			public void add_OnSTITradeUpdateMsg(SterlingLib._ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIEventsEvents_SinkHelper helper = new _ISTIEventsEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTITradeUpdateMsgDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the trade update message delegate, and the same removal rules apply.
			/// </summary>
			public void remove_OnSTITradeUpdateMsg(SterlingLib._ISTIEventsEvents_OnSTITradeUpdateMsgEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIEventsEvents_SinkHelper helper = (_ISTIEventsEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTITradeUpdateMsgDelegate != null && helper.m_OnSTITradeUpdateMsgDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// Only stores the container, so no COM call happens until the first add_. The cast
			/// throws InvalidCastException if the object does not implement the container
			/// interface.
			/// </summary>
			public _ISTIEventsEvents_EventProvider(object container)
			{
				m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
			}

			// IDisposable
			public void Dispose()
			{
				// UnadviseAll runs before SuppressFinalize. If UnadviseAll throws, finalization is
				// not suppressed.
				UnadviseAll();
				System.GC.SuppressFinalize(this);
			}
		}
		#endregion

	#region _ISTIQuoteEvents_Event


		/// <summary>
		/// The 'Event' object
		/// </summary> 
		internal interface _ISTIQuoteEvents_Event 
		{
			// Events
			void add_OnSTIQuoteSnap(_ISTIQuoteEvents_OnSTIQuoteSnapEventHandler handler);
			/// <summary>
			/// A quote handler is detached only when an equal delegate is passed to the matching
			/// remove_ method on _ISTIQuoteEvents_EventProvider.
			/// </summary>
			void remove_OnSTIQuoteSnap(_ISTIQuoteEvents_OnSTIQuoteSnapEventHandler handler);
			void add_OnSTIQuoteUpdate(_ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler handler);
			void remove_OnSTIQuoteUpdate(_ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler handler);
		}
		#endregion

		#region _ISTIQuoteEvents_SinkHelper class
		/// <summary>
		/// Receives quote events and forwards them to the registered delegates.
		/// </summary>
		[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
		public sealed class _ISTIQuoteEvents_SinkHelper : _ISTIQuoteEvents
		{
			/// <summary>
			/// Set by Advise through out and later passed to Unadvise. It is 0 until Advise
			/// returns.
			/// </summary>
			public int m_dwCookie;
			/// <summary>
			/// The quote provider sets only one of these two fields on each helper. The other stays
			/// null, so that event kind is ignored.
			/// </summary>
			public _ISTIQuoteEvents_OnSTIQuoteSnapEventHandler m_OnSTIQuoteSnapDelegate;
			public _ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler m_OnSTIQuoteUpdateDelegate;
			
			/// <summary>
			/// The explicit values are the same as the field defaults, and the internal constructor
			/// limits creation to this assembly.
			/// </summary>
			internal _ISTIQuoteEvents_SinkHelper()
			{
				m_dwCookie = 0;
				m_OnSTIQuoteSnapDelegate = null;
				m_OnSTIQuoteUpdateDelegate = null;
			}

			/// <summary>
			/// The snapshot struct is passed on by ref, so changes the handler makes reach the
			/// caller.
			/// </summary>
			public void OnSTIQuoteSnap(ref structSTIQuoteSnap a)
			{
				// Drops the event when this helper serves quote updates, or when Advise has run
				// and the delegate has not been set yet.
				if(m_OnSTIQuoteSnapDelegate != null)
					m_OnSTIQuoteSnapDelegate(ref a);
			}

			/// <summary>
			/// The update struct is passed on by ref, like the snapshot.
			/// </summary>
			public void OnSTIQuoteUpdate(ref structSTIQuoteUpdate a)
			{
				if(m_OnSTIQuoteUpdateDelegate != null)
					m_OnSTIQuoteUpdateDelegate(ref a);
			}

		}
		#endregion

		#region _ISTIQuoteEvents_EventProvider class

		/// <summary>
		/// Connects quote event handlers to the COM connection point.
		/// </summary>
		internal sealed partial class _ISTIQuoteEvents_EventProvider : _ISTIQuoteEvents_Event, System.IDisposable
		{
			/// <summary>
			/// The connection point container that will connect to the source.
			/// </summary>
			private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
			
			/// <summary>
			/// A dynamic list to maintain the publishers/sinks.
			/// </summary>
			private System.Collections.ArrayList m_aEventSinkHelpers;
			private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

			/// <summary>
			/// Uses the same lookup pattern as the order provider but with the quote interface's
			/// GUID. It replaces the list with an empty one.
			/// </summary>
			private void Init()
			{
				// Get IConnectionPoint from IConnectionPointContainer.
				System.Guid iid = new System.Guid(new byte[]{(byte)31,(byte)1,(byte)130,(byte)116,(byte)20,(byte)116,(byte)11,(byte)70,(byte)146,(byte)168,(byte)105,(byte)63,(byte)31,(byte)219,(byte)140,(byte)39}/*{7482011F-7414-460B-92A8-693F1FDB8C27}*/);
				// A failed lookup throws out of add_ before any quote helper is created.
				m_ConnectionPointContainer.FindConnectionPoint(ref iid, out  m_ConnectionPoint);
				//Init the array.
				m_aEventSinkHelpers = new System.Collections.ArrayList();
			}

			/// <summary>
			/// Each call advises its own helper, so a handler added twice runs twice for each
			/// snapshot.
			/// </summary>
			public void add_OnSTIQuoteSnap(SterlingLib._ISTIQuoteEvents_OnSTIQuoteSnapEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					// A new helper for each handler gives each handler its own cookie.
					_ISTIQuoteEvents_SinkHelper helper = new _ISTIQuoteEvents_SinkHelper();
					// If Advise throws, the helper is never stored, so remove_ cannot find it.
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIQuoteSnapDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Removes the first helper whose snapshot delegate matches. The point is released only
			/// when that helper was the last entry in the list, counting update helpers too.
			/// </summary>
			public void remove_OnSTIQuoteSnap(SterlingLib._ISTIQuoteEvents_OnSTIQuoteSnapEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIQuoteEvents_SinkHelper helper = (_ISTIQuoteEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIQuoteSnapDelegate != null && helper.m_OnSTIQuoteSnapDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								// Guarded because ReleaseComObject throws for objects that are not
								// COM objects.
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Clearing both fields lets the next add_ run Init again.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// The same add steps, with the helper forwarding only quote updates.
			/// </summary>
			public void add_OnSTIQuoteUpdate(SterlingLib._ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIQuoteEvents_SinkHelper helper = new _ISTIQuoteEvents_SinkHelper();
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIQuoteUpdateDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Matches on the update delegate. For example, with one snapshot handler and one
			/// update handler, removing the update handler sees numSinks 2 and keeps the point
			/// open.
			/// </summary>
			public void remove_OnSTIQuoteUpdate(SterlingLib._ISTIQuoteEvents_OnSTIQuoteUpdateEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIQuoteEvents_SinkHelper helper = (_ISTIQuoteEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIQuoteUpdateDelegate != null && helper.m_OnSTIQuoteUpdateDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// Stores the container without any COM call. The cast throws if the object does not
			/// implement the container interface.
			/// </summary>
			public _ISTIQuoteEvents_EventProvider(object container)
			{
				m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
			}

			// IDisposable
			public void Dispose()
			{
				// UnadviseAll runs first. If it throws, SuppressFinalize is skipped.
				UnadviseAll();
				System.GC.SuppressFinalize(this);
			}
		}
		#endregion


	#region _ISTIBookEvents_SinkHelper class
		/// <summary>
		/// Receives order book events and forwards them to the registered delegate.
		/// </summary>
		[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
		public sealed class _ISTIBookEvents_SinkHelper : _ISTIBookEvents
		{
			/// <summary>
			/// Set by Advise through out and needed by Unadvise to detach this book sink.
			/// </summary>
			public int m_dwCookie;
			/// <summary>
			/// The only delegate field on this helper, set by add_OnSTIBookUpdate right after
			/// Advise.
			/// </summary>
			public _ISTIBookEvents_OnSTIBookUpdateEventHandler m_OnSTIBookUpdateDelegate;
			
			/// <summary>
			/// The explicit values are the same as the defaults.
			/// </summary>
			internal _ISTIBookEvents_SinkHelper()
			{
				m_dwCookie = 0;
				m_OnSTIBookUpdateDelegate = null;
			}

			/// <summary>
			/// The book struct is passed on by ref, so handler changes reach the caller.
			/// </summary>
			public void OnSTIBookUpdate(ref structSTIBookUpdate a)
			{
				// Drops events that arrive after Advise and before the delegate is set.
				if(m_OnSTIBookUpdateDelegate != null)
					m_OnSTIBookUpdateDelegate(ref a);
			}

		}
		#endregion

	#region _ISTIBookEvents_Event


		/// <summary>
		/// The 'Event' object
		/// </summary> 
		internal interface _ISTIBookEvents_Event 
		{
			// Events
			void add_OnSTIBookUpdate(_ISTIBookEvents_OnSTIBookUpdateEventHandler handler);
			/// <summary>
			/// A book handler is detached only when an equal delegate is passed to this method.
			/// </summary>
			void remove_OnSTIBookUpdate(_ISTIBookEvents_OnSTIBookUpdateEventHandler handler);
		}
		#endregion

		#region _ISTIBookEvents_EventProvider class

		/// <summary>
		/// Connects order book event handlers to the COM connection point.
		/// </summary>
		internal sealed partial class _ISTIBookEvents_EventProvider : _ISTIBookEvents_Event, System.IDisposable
		{
			/// <summary>
			/// The connection point container that will connect to the source.
			/// </summary>
			private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
			
			/// <summary>
			/// A dynamic list to maintain the publishers/sinks.
			/// </summary>
			private System.Collections.ArrayList m_aEventSinkHelpers;
			private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

			/// <summary>
			/// Uses the same lookup pattern with the book interface's GUID and starts an empty
			/// helper list.
			/// </summary>
			private void Init()
			{
				// Get IConnectionPoint from IConnectionPointContainer.
				System.Guid iid = new System.Guid(new byte[]{(byte)137,(byte)67,(byte)180,(byte)157,(byte)140,(byte)236,(byte)233,(byte)77,(byte)189,(byte)82,(byte)132,(byte)60,(byte)51,(byte)214,(byte)116,(byte)132}/*{9DB44389-EC8C-4DE9-BD52-843C33D67484}*/);
				// A failed lookup throws out of add_ before any book helper is advised.
				m_ConnectionPointContainer.FindConnectionPoint(ref iid, out  m_ConnectionPoint);
				//Init the array.
				m_aEventSinkHelpers = new System.Collections.ArrayList();
			}

			/// <summary>
			/// Each call advises its own book helper, so adding the same handler twice makes it run
			/// twice for each update.
			/// </summary>
			public void add_OnSTIBookUpdate(SterlingLib._ISTIBookEvents_OnSTIBookUpdateEventHandler handler)
			{
				lock(this)
				{
					if(this.m_ConnectionPoint == null)
						Init();
	                
					_ISTIBookEvents_SinkHelper helper = new _ISTIBookEvents_SinkHelper();
					// The helper is stored only after Advise succeeds.
					m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
					helper.m_OnSTIBookUpdateDelegate = handler;
					m_aEventSinkHelpers.Add(helper);
				}
			}

			/// <summary>
			/// Removes the first helper with an equal delegate. Because book is the only event kind
			/// here, the point is released when the last book handler goes.
			/// </summary>
			public void remove_OnSTIBookUpdate(SterlingLib._ISTIBookEvents_OnSTIBookUpdateEventHandler handler)
			{
				lock(this)
				{
					//Search the list for the object being unadvised.
				    int numSinks = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
					for(int i = 0;i < numSinks;i++)
					{
						_ISTIBookEvents_SinkHelper helper = (_ISTIBookEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(helper.m_OnSTIBookUpdateDelegate != null && helper.m_OnSTIBookUpdateDelegate.Equals(handler) == true)
						{
							//Found it! Unadvise and remove from list.
							m_aEventSinkHelpers.RemoveAt(i);
							// The cookie comes from the local helper, so removing it from the list
							// first does not matter.
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							//If this is the last one, release connection point.
							if(numSinks <= 1)
							{
								// Guarded because ReleaseComObject throws for objects that are not
								// COM objects.
								if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
									System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								// Clearing both fields makes the next add_ look the connection
								// point up again.
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}

			/// <summary>
			/// Only casts and stores the container, and the cast throws if the object does not
			/// implement the container interface.
			/// </summary>
			public _ISTIBookEvents_EventProvider(object container)
			{
				m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
			}

			// IDisposable
			public void Dispose()
			{
				// UnadviseAll runs before SuppressFinalize. If it throws, finalization is not
				// suppressed.
				UnadviseAll();
				System.GC.SuppressFinalize(this);
			}
		}
		#endregion


	#region _ISTIPositionEvents_SinkHelper class
		/// <summary>
		/// Receives position events and forwards them to the registered delegate.
		/// </summary>
		[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
		public sealed class _ISTIPositionEvents_SinkHelper : _ISTIPositionEvents
		{
			/// <summary>
			/// Holds the Advise cookie for this position sink. It is 0 until a cookie is written.
			/// </summary>
			public int m_dwCookie;
			/// <summary>
			/// The only delegate this helper can forward to. While it is null, position events are
			/// dropped.
			/// </summary>
			public _ISTIPositionEvents_OnSTIPositionUpdateEventHandler m_OnSTIPositionUpdateDelegate;
			
			/// <summary>
			/// Sets the same values the fields would have by default.
			/// </summary>
			internal _ISTIPositionEvents_SinkHelper()
			{
				m_dwCookie = 0;
				m_OnSTIPositionUpdateDelegate = null;
			}

			/// <summary>
			/// The position struct is passed on by ref, so changes the handler makes reach the
			/// caller.
			/// </summary>
			public void OnSTIPositionUpdate(ref structSTIPositionUpdate a)
			{
				// The event is dropped while no delegate has been assigned.
				if(m_OnSTIPositionUpdateDelegate != null)
					m_OnSTIPositionUpdateDelegate(ref a);
			}

		}
		#endregion
}
