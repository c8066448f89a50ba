/*
 * Event data that gives handlers one grid cell's row and column index and carries back a
 * background color, which stays Color.Empty until a handler assigns one.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SignalActiveX
{
    public class CellBackColorEventArgs:EventArgs
    {
        int m_RowIndex;
        int m_ColIndex;
        Color m_BackColor = Color.Empty;

        /// <summary>
        /// The indices are stored exactly as given, with no range check.
        /// </summary>
        public CellBackColorEventArgs(int row, int col)
            : base()
        {

            m_RowIndex = row;
            m_ColIndex = col;

        }


        public int RowIndex
        {
            get
            {
                return m_RowIndex;
            }
        }

        public int ColIndex
        {
            get
            {
                return m_ColIndex;
            }
        }
        public Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;
            }
        }
    }
}
