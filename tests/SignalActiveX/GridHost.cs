using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.SignalActiveX
{
    // Shows a grid control in a form as the program's windows do, and reads its private parts.
    static class GridHost
    {
        // The grids look for BraraVo.dll in the run folder; these tests run them without it, as
        // the program runs when it is missing (FontColorTests gives it back).
        static GridHost()
        {
            string run = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SignalActiveXRun");
            System.IO.Directory.CreateDirectory(run);
            Zenronex.Data.UserInfo.RunDirectory = run;
        }

        public static Form Show(Control grid)
        {
            Form form = new Form { Width = 800, Height = 500 };
            grid.Dock = DockStyle.Fill;
            form.Controls.Add(grid);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        public static T Field<T>(object target, string name)
        {
            Type t = target.GetType();
            FieldInfo f = null;
            while (f == null && t != null)
            {
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                t = t.BaseType;
            }
            return (T)f.GetValue(target);
        }

        public static DataGridView Grid(Control control, string name)
        {
            return Field<DataGridView>(control, name);
        }

        public static string[] Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }
    }
}
