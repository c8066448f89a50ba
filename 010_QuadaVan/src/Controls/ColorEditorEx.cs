using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QuadaVan.Controls
{
	/// <summary>
	/// Drop-down colour editor: recent, named (web) and system colours in three ListBoxForColor
	/// pages. Clicking a colour, or Enter on it, commits it: Color is set, the colour goes to
	/// RecentDataForColor (saved at once), ColorCommit is raised and an open drop-down closes.
	/// Color is Empty while a drop-down has had no choice.
	/// </summary>
	public class ColorEditorEx : UserControl, IUITypeEditorItem
	{
		private static Dictionary<int, KnownColor> _named;
		private static bool _recentLoaded;

		private TabControl _tabs;
		private ListBoxForColor _listRecent;
		private ListBoxForColor _listWeb;
		private ListBoxForColor _listSystem;
		private Color _color = Color.Empty;
		private IWindowsFormsEditorService _service;

		public event ColorCommitEventHandler ColorCommit;

		/// <summary>
		/// ARGB value to named colour, for the known colours that are not system colours.
		/// </summary>
		static ColorEditorEx()
		{
			_named = new Dictionary<int, KnownColor>();
			foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
			{
				Color c = Color.FromKnownColor(k);
				if (!c.IsSystemColor && !_named.ContainsKey(c.ToArgb()))
				{
					_named.Add(c.ToArgb(), k);
				}
			}
		}

		public static bool IsNamedColor(int argb)
		{
			return _named.ContainsKey(argb);
		}

		public static KnownColor GetNamedColor(int argb)
		{
			return _named[argb];
		}

		public ColorEditorEx()
		{
			_tabs = new TabControl();
			_listRecent = CreateList();
			_listWeb = CreateList();
			_listSystem = CreateList();
			foreach (KnownColor k in Enum.GetValues(typeof(KnownColor)))
			{
				Color c = Color.FromKnownColor(k);
				if (c.IsSystemColor)
				{
					_listSystem.Items.Add(c);
				}
				else if (c.A == 255)
				{
					_listWeb.Items.Add(c);
				}
			}
			_tabs.Dock = DockStyle.Fill;
			_tabs.TabPages.Add(CreatePage("Recent", _listRecent));
			_tabs.TabPages.Add(CreatePage("Web", _listWeb));
			_tabs.TabPages.Add(CreatePage("System", _listSystem));
			this.Controls.Add(_tabs);
			this.Size = new Size(220, 240);
			if (!_recentLoaded)
			{
				_recentLoaded = true;
				RecentDataForColor.DeSerializeData();
			}
			ReloadRecent();
		}

		private ListBoxForColor CreateList()
		{
			ListBoxForColor list = new ListBoxForColor();
			list.Dock = DockStyle.Fill;
			list.IntegralHeight = false;
			list.MouseClick += new MouseEventHandler(List_MouseClick);
			list.KeyDown += new KeyEventHandler(List_KeyDown);
			return list;
		}

		private static TabPage CreatePage(string text, Control content)
		{
			TabPage page = new TabPage(text);
			page.Controls.Add(content);
			return page;
		}

		private void ReloadRecent()
		{
			_listRecent.Items.Clear();
			foreach (Color c in RecentDataForColor.GetAll())
			{
				_listRecent.Items.Add(c);
			}
		}

		[DefaultValue(typeof(Color), "")]
		public Color Color
		{
			get { return _color; }
			set
			{
				_color = value;
				// Shows the page that holds the colour, with the colour selected.
				foreach (TabPage page in _tabs.TabPages)
				{
					ListBoxForColor list = page.Controls[0] as ListBoxForColor;
					int i = list.Items.IndexOf(value);
					if (i >= 0)
					{
						_tabs.SelectedTab = page;
						list.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// With a service the editor is a drop-down, and starts with no choice (Color.Empty).
		/// </summary>
		public void SetEditorService(IWindowsFormsEditorService svc, ITypeDescriptorContext context)
		{
			_service = svc;
			if (svc != null)
			{
				_color = Color.Empty;
			}
			ReloadRecent();
		}

		private void List_MouseClick(object sender, MouseEventArgs e)
		{
			ListBoxForColor list = sender as ListBoxForColor;
			int i = list.IndexFromPoint(e.Location);
			if (e.Button == MouseButtons.Left && i >= 0)
			{
				CommitColor((Color)list.Items[i]);
			}
		}

		private void List_KeyDown(object sender, KeyEventArgs e)
		{
			ListBoxForColor list = sender as ListBoxForColor;
			if (e.KeyCode == Keys.Enter && list.SelectedItem is Color)
			{
				e.Handled = true;
				CommitColor((Color)list.SelectedItem);
			}
		}

		private void CommitColor(Color col)
		{
			_color = col;
			RecentDataForColor.Add(col);
			RecentDataForColor.SerializeData();
			if (ColorCommit != null)
			{
				ColorCommit(this, new ColorChangedEventArgs(col));
			}
			if (_service != null)
			{
				_service.CloseDropDown();
			}
		}
	}
}
