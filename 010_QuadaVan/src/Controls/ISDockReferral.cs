/*
 * Exposes two getters returning an SDockTabPage and an SDockPane.
 */
namespace QuadaVan.Controls
{
	public interface ISDockReferral
	{
		SDockTabPage GetTabPage();
		SDockPane GetPane();
	}
}
