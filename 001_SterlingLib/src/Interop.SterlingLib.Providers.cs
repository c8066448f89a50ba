/*
 * Tears down the COM event connections of three event providers that follow one pattern. Each
 * finalizer calls UnadviseAll. Under a lock on the provider, UnadviseAll unadvises every sink
 * helper by its cookie, releases the connection point when it is a COM object, and then nulls both
 * the connection point and the helper list. Because both fields end up null, any later call stops
 * at the first check. Any exception raised during teardown is caught, so the finalizer never
 * throws.
 */
namespace SterlingLib
{
	// The other half of the partial event providers: on Dispose or finalization every sink still
	// advised is unadvised and the connection point is released.
	internal sealed partial class _ISTIEventsEvents_EventProvider
	{
		~_ISTIEventsEvents_EventProvider()
		{
			UnadviseAll();
		}

		private void UnadviseAll()
		{
			// Locking on the provider instance keeps this teardown from interleaving with any
			// other caller that locks the same object.
			lock(this)
			{
				try
				{
					if(m_ConnectionPoint == null)
						return;
					// Each helper's cookie is the value handed back when that sink was advised,
					// and Unadvise needs it to find the connection to drop.
					foreach(_ISTIEventsEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					// Only a runtime-callable wrapper is released. A managed connection point is
					// simply dropped when the field is nulled.
					if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
						System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
				catch(System.Exception)
				{
				}
			}
		}
	}

	internal sealed partial class _ISTIQuoteEvents_EventProvider
	{
		~_ISTIQuoteEvents_EventProvider()
		{
			UnadviseAll();
		}

		private void UnadviseAll()
		{
			lock(this)
			{
				try
				{
					if(m_ConnectionPoint == null)
						return;
					foreach(_ISTIQuoteEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
						System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
				catch(System.Exception)
				{
				}
			}
		}
	}

	internal sealed partial class _ISTIBookEvents_EventProvider
	{
		~_ISTIBookEvents_EventProvider()
		{
			UnadviseAll();
		}

		private void UnadviseAll()
		{
			lock(this)
			{
				try
				{
					if(m_ConnectionPoint == null)
						return;
					foreach(_ISTIBookEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					if(System.Runtime.InteropServices.Marshal.IsComObject(m_ConnectionPoint))
						System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
				catch(System.Exception)
				{
				}
			}
		}
	}
}
