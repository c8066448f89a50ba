namespace SignalActiveX
{
    /// <summary>
    /// The tool strip and menu painter of the grids: QuadaVan's vtExtender, with its menu style
    /// taken in this assembly's MenuType (the same members in the same order).
    /// </summary>
    public class tsPainter : QuadaVan.Controls.vtExtender
    {
        public new MenuType MenuStyle
        {
            get { return (MenuType)base.MenuStyle; }
            set { base.MenuStyle = (QuadaVan.Controls.MenuType)value; }
        }
    }
}
