/*
 * Style choices for menus, tool strips, grips, button hover effects, alignment and fades. None set
 * explicit values, so each member's integer follows its declared order from zero.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace SignalActiveX
{
    public enum MenuType
    {
        Vista,
        Office,
        Custom,
        Flat
    }

    public enum ToolStripType
    {
        VerticalGradient,
        HorizontalGradient,
        FlatColor,
        Image,
        System
    }

    public enum GripType
    {
        Dotted,
        LargeDot, 
        Solid
    }

    public enum ButtonHoverType
    {
        Flat,
        Glow,
        Raised,
        Glass,
        Bevelled
    }

    public enum Align
    {
        LeftAlign,
        CenterAlign,
        RightAlign
    }

    /// <summary>
    /// Unlike the other enums here, this one is internal.
    /// </summary>
    enum FadeType
    {
        None,
        FadeIn,
        FadeOut,
        FadeFast
    }
}
