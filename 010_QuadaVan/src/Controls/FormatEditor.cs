/*
 * Drop-down editor that lets a user pick a display type (string, number or time) and a format for
 * it, showing the matching sub-editor below the radio panel. Checking a radio button sets _type,
 * swaps which sub-editor is visible and resizes the control to fit it. Pair and Format read and
 * write through _type to the visible sub-editor. Once SetEditorService has stored the editor
 * service, double-clicks in a sub-editor's list or text box, the hidden Apply button and a click
 * on the already-checked radio all close the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QuadaVan.Controls
{
	public partial class FormatEditor : UserControl, IUITypeEditorItem
	{
		public FormatEditor()
		{
			InitializeComponent();
			this.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			// _minSize must be computed before TextDisplayType is set below, because checking
			// radioString resizes the control to _minSize.
			this.SuspendLayout();
			_minSize = new Size();
			// With a default 3 px margin on each side, the 228x23 panel gives a minimum of 234x29.
			_minSize.Height = this.panel1.Height + this.panel1.Margin.Vertical;
			_minSize.Width = this.panel1.Width + this.panel1.Margin.Horizontal;

			// No radio is checked by the designer, so this fires radioButton1_CheckedChanged,
			// which hides both sub-editors and shrinks to _minSize.
			this.TextDisplayType = TextDisplayType.String;

			this.formatEditorForDate1.ListBox.MouseDoubleClick
				+= new MouseEventHandler(this.ListBox_MouseDoubleClick);
			this.formatEditorForNumber1.ListBox.MouseDoubleClick
				+= new MouseEventHandler(this.ListBox_MouseDoubleClick);
			this.formatEditorForNumber1.TextBox.MouseDoubleClick
				+= new MouseEventHandler(this.ListBox_MouseDoubleClick);
			this.formatEditorForDate1.TextBox.MouseDoubleClick
				+= new MouseEventHandler(this.ListBox_MouseDoubleClick);

			// MouseDown runs before the click changes Checked, so these handlers see the state
			// before the click.
			this.radioString.MouseDown+=new MouseEventHandler(radioString_MouseDown);
			this.radioNumber.MouseDown+=new MouseEventHandler(radioNumber_MouseDown);
			this.radioDate.MouseDown+=new MouseEventHandler(radioDate_MouseDown); 
			this.ResumeLayout();
		}

		/// <summary>
		/// Each flag enables its radio independently, e.g. String | Number disables only radioDate.
		/// The current selection is not changed.
		/// </summary>
		public void SetFilter(TextDisplayType filter)
		{
			if ((filter & TextDisplayType.String) == TextDisplayType.String)
			{
				this.radioString.Enabled = true;
			}
			else
			{
				this.radioString.Enabled = false;
			}
			if ((filter & TextDisplayType.Number) == TextDisplayType.Number)
			{
				this.radioNumber.Enabled = true;
			}
			else
			{
				this.radioNumber.Enabled = false;
			}
			if ((filter & TextDisplayType.Date) == TextDisplayType.Date)
			{
				this.radioDate.Enabled = true;
			}
			else
			{
				this.radioDate.Enabled = false;
			}
		}

		private void radioDate_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicking an unchecked radio switches editors instead; only a click on the current
			// choice closes the drop-down.
			if (this.radioDate.Checked && this._uiSvc != null)
			{
				this._uiSvc.CloseDropDown();
			}
		}

		private void radioNumber_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.radioNumber.Checked && this._uiSvc != null)
			{
				this._uiSvc.CloseDropDown();
			}
		}

		private void radioString_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.radioString.Checked && this._uiSvc != null)
			{
				this._uiSvc.CloseDropDown();
			}
		}
		
		private void ListBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this._uiSvc != null)
			{
				this._uiSvc.CloseDropDown();
			}
		}

		public TextDisplayType TextDisplayType
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;

				// A value other than the three single types leaves the radios unchanged while
				// _type still takes it.
				if (this._type == TextDisplayType.String)
				{
					// Setting Checked on an unchecked radio fires its CheckedChanged handler,
					// which sets _type again and resizes.
					this.radioString.Checked = true;
				}
				else if (this._type == TextDisplayType.Number)
				{
					this.radioNumber.Checked = true;
				}
				else if (this._type == TextDisplayType.Date)
				{
					this.radioDate.Checked = true;
				}
			}
		}

		public FormatTypePair Pair
		{
			get
			{
				switch (_type)
				{
					case TextDisplayType.String:
						return new FormatTypePair(this._type, "");
					case TextDisplayType.Number:
						return new FormatTypePair(this._type, this.formatEditorForNumber1.Format);
					// Any type other than String or Number reads from the date editor.
					default:
						return new FormatTypePair(this._type, this.formatEditorForDate1.Format);
				}
			}
			set
			{
				// The type is applied first so the format goes to the sub-editor that becomes
				// visible; a String pair's format is dropped.
				this.TextDisplayType = value.Type;
				if (_type == TextDisplayType.Number)
				{
					this.formatEditorForNumber1.Format = value.Format;
				}
				else if (_type == TextDisplayType.Date)
				{
					this.formatEditorForDate1.Format = value.Format;
				}
			}
		}

		public string Format
		{
			get
			{
				switch (_type)
				{
					case TextDisplayType.String:
						return "";
					case TextDisplayType.Number:
						return this.formatEditorForNumber1.Format;
					default:
						return this.formatEditorForDate1.Format;
				}
			}
			set
			{
				// For String, or any other value, the assignment is ignored.
				switch (_type)
				{
					case TextDisplayType.Number:
						this.formatEditorForNumber1.Format = value;
						break;
					case TextDisplayType.Date:
						this.formatEditorForDate1.Format = value;
						break;
				}
			}
		}

		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires on the radio being unchecked, so each handler acts only
			// when its own radio became checked.
			if (this.radioString.Checked)
			{
				this._type = TextDisplayType.String;
				this.SuspendLayout();
				this.formatEditorForDate1.Visible = false;
				this.formatEditorForNumber1.Visible = false;
				this.Size = this._minSize;
				this.ResumeLayout();
			}
		}
		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioNumber.Checked)
			{
				this._type = TextDisplayType.Number;
				this.SuspendLayout();
				this.formatEditorForDate1.Visible = false;
				this.formatEditorForNumber1.Visible = true;
				Control ctl = this.formatEditorForNumber1;
				// The height stacks the radio panel's minimum height over the sub-editor plus its
				// vertical margin.
				this.Height = this._minSize.Height + ctl.Height + ctl.Margin.Vertical;
				this.Width = ctl.Width + ctl.Margin.Horizontal;
				this.ResumeLayout();
			}
		}
		private void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioDate.Checked)
			{
				this._type = TextDisplayType.Date;
				this.SuspendLayout();
				this.formatEditorForNumber1.Visible = false;
				this.formatEditorForDate1.Visible = true;
				Control ctl = this.formatEditorForDate1;
				this.Height = this._minSize.Height + ctl.Height + ctl.Margin.Vertical;
				this.Width = ctl.Width + ctl.Margin.Horizontal;
				this.ResumeLayout();
			}
		}

		#region IUITypeEditorItem Members


		/// <summary>
		/// Until this is called _uiSvc is null and none of the handlers can close the drop-down.
		/// </summary>
		public void SetEditorService(IWindowsFormsEditorService svc, ITypeDescriptorContext context)
		{
			_uiContext = context;
			_uiSvc = svc;
		}

		#endregion

		private void button1_Click(object sender, EventArgs e)
		{
			if(this._uiSvc!=null)
			{
				this._uiSvc.CloseDropDown();
			}
		}

		#region Variables

		private Size _minSize;
		private TextDisplayType _type;
		private IWindowsFormsEditorService _uiSvc;
		private ITypeDescriptorContext _uiContext;

		#endregion
	}
}
