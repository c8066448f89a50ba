/*
 * Carries the Color passed to its constructor, read-only through the Color property, as event
 * data.
 */
using System;
using System.Drawing;

namespace QuadaVan.Controls
{
    public class ColorChangedEventArgs : EventArgs
    {
        private Color _col;
        public ColorChangedEventArgs(Color col)
        {
            _col = col;
        }

        public Color Color
        {
            get
            {
                return _col;
            }
        }
    }
}
