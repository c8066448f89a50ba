/*
 * Three undo/redo states: NoChanged, Enabled and UnEnabled.
 */
namespace QuadaVan.Controls
{
    #region 枚举类型

    public enum UndoRedoState
    {
        NoChanged,
        Enabled,
        UnEnabled
    }

    #endregion

}
