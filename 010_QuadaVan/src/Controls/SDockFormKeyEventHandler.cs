/*
 * Three event delegate types, each pairing a sender with its matching SDockForm key, key-press or
 * preview-key-down arguments.
 */
namespace QuadaVan.Controls
{
    #region 事件代理

    public delegate void SDockFormKeyEventHandler(object sender, SDockFormKeyEventArgs e);

    public delegate void SDockFormKeyPressEventHandler(object sender, SDockFormKeyPressEventArgs e);

    public delegate void SDockFormPreviewKeyDownEventHandler(object sender, SDockFormPreviewKeyDownEventArgs e);

    #endregion

}
