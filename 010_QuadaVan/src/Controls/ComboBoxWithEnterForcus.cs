/*
 * A drop-down combo box whose text is checked by a CorrectTextCheker before Enter, Shift+Enter,
 * Tab or Shift+Tab moves focus. Text that passes is recorded as the last accepted value. Text that
 * fails is replaced by that value and selected, and focus stays on the box.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace QuadaVan.Controls
{
	/// <summary>
	/// ComboBoxWithEnterForcus の概要の説明です。
	/// </summary>
	public class ComboBoxWithEnterForcus : System.Windows.Forms.ComboBox, ICorrectTextChecker
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Last accepted text; it is the value restored when a check fails.
		/// </summary>
		private string _lastText;
		private CorrectTextCheker _checker;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public ComboBoxWithEnterForcus()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.DropDownStyle = ComboBoxStyle.DropDown;
			_checker = new CorrectTextCheker( this );
		}
		//=================================================
		//====================================
		public string InitText
		{
			get
			{
				return _lastText;
			}
			set
			{
				_lastText = value;
			}
		}
		public string CurrentText
		{
			get
			{
				return Text;
			}
		}
		public CorrectTextCheker Checker
		{
			get
			{
				return _checker;
			}
		}
		public Control ControlForToolTip
		{
			get
			{
				return this;
			}
		}
		//====================================
		public void SetInitText(string text)
		{
			Text = text;
			_lastText = text;
		}
		//====================================
		public void SetInitText()
		{
			// Marks whatever is currently typed as accepted, without changing it.
			_lastText = Text;
		}

		//========================
	
		protected override bool ProcessDialogKey( Keys keyData )
		{
			// Tabキーを押した時の処理
			switch( keyData )
			{
					// Shift+Enterキーを押した時
				case Keys.Return|Keys.Shift:
					if( _checker.CheckText() )
					{
						_lastText = Text;
						// Forwarded as Tab|Shift|LButton, which has the same value as Shift+Tab,
						// so Shift+Enter moves focus backwards.
						return base.ProcessDialogKey( Keys.Tab|Keys.Shift|Keys.LButton );
					}
					this.Text = _lastText;
					this.SelectAll();
					// base is not called, so no focus move happens.
					return false;

				case Keys.Return:
					if( _checker.CheckText() )
					{
						_lastText = Text;
						return base.ProcessDialogKey( Keys.Tab );
					}
					this.Text = _lastText;
					this.SelectAll();
					return false;

				// Keys.Back|Keys.LButton is 8|1 = 9, the value of Keys.Tab, so this case is
				// Shift+Tab.
				case Keys.Back|Keys.Shift|Keys.LButton:
					if( _checker.CheckText() )
					{
						_lastText = Text;
						return base.ProcessDialogKey( keyData );
					}
					this.Text = _lastText;
					this.SelectAll();
					return false;

				case Keys.Tab:
					if( _checker.CheckText() )
					{
						_lastText = Text;
						return base.ProcessDialogKey( keyData );
					}
					this.Text = _lastText;
					this.SelectAll();
					return false;
				// Other keys pass through unchecked.
				default:
					return base.ProcessDialogKey( keyData );
			}
		}
		//========================
	}

}
