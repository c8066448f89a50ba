/*
 * Contract for bracketing batched changes between BeginUpdate and EndUpdate, with a readable
 * UpdateDepth.
 */
#region Using Directives


#endregion

namespace QuadaVan.Controls
{
    #region 接口ISupportBeginUpdate

    public interface ISupportBeginUpdate
    {
        void BeginUpdate();
        void EndUpdate();

        int UpdateDepth
        {
            get;
        }
    }

    #endregion

}
