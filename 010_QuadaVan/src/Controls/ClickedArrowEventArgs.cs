using System;
using System.Windows.Forms;

/// <summary>
/// Data of ArrowInputDialog.ClickedArrow: the axis, the direction (+1 down or right, -1 up or
/// left) and whether the step is large. Global, like ClickedArrowEventHandler that names it.
/// </summary>
public class ClickedArrowEventArgs : EventArgs
{
	private Orientation _orientation;
	private int _direction;
	private bool _isLarge;

	public ClickedArrowEventArgs(Orientation orientation, int direction, bool isLarge)
	{
		_orientation = orientation;
		_direction = direction;
		_isLarge = isLarge;
	}

	public Orientation Orientation { get { return _orientation; } }

	public int Direction { get { return _direction; } }

	public bool IsLarge { get { return _isLarge; } }
}
