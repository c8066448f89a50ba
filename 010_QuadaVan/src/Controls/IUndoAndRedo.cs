/*
 * Undo/redo contract: run each action, ask whether each is enabled, and subscribe to
 * ChangeUndoRedoState.
 */
namespace QuadaVan.Controls
{
    #region 接口

    public interface IUndoAndRedo
    {

        event ChangeUndoRedoStateEventHandler ChangeUndoRedoState;

        void DoUndo();

        void DoRedo();

        bool UndoEnabled();

        bool RedoEnabled();
    }

    #endregion

}
