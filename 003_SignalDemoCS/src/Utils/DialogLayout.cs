using System;
using System.Drawing;
using System.Windows.Forms;

namespace SignalDemoCS.Utils
{
    /// <summary>
    /// Places the controls of the program's small start-up dialogs.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// A fixed, centred dialog of the given client size.
        /// </summary>
        internal static void Init(Form form, string text, int width, int height)
        {
            form.Text = text;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
        }

        internal static Label AddLabel(Control parent, string text, int x, int y, int width, int height)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(x, y);
            label.Size = new Size(width, height);
            parent.Controls.Add(label);
            return label;
        }

        internal static TextBox AddTextBox(Control parent, int x, int y, int width)
        {
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x, y);
            textBox.Width = width;
            parent.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// A labelled text box on one row: the label at x, the box 110 px to its right.
        /// </summary>
        internal static TextBox AddField(Control parent, string label, int x, int y, int width)
        {
            AddLabel(parent, label, x, y + 3, 105, 20);
            return AddTextBox(parent, x + 110, y, width);
        }

        internal static Button AddButton(Control parent, string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(100, 26);
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }
    }
}
