/*
 * A RichTextBox that turns off the RichEdit dual-font option when it is constructed, so the
 * control does not switch fonts on its own. It also replaces a plain Tab key press with a run of
 * spaces. TabSpaceLength holds that space count and also sets the tab stops, both derived from the
 * current font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuadaVan.Controls
{
    /// <summary>Tab巡check追加RichTextBox</summary>
    public class RichTextBoxNoAutoFont : RichTextBox
    {
        const uint IMF_DUALFONT = 0x80u;
        const uint WM_USER = 0x0400u;
        const uint EM_SETLANGOPTIONS = WM_USER + 120;
        const uint EM_GETLANGOPTIONS = WM_USER + 121;

        /// <summary>Tab文字数</summary>
        private int _tabSpaceLength;

        /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        [DllImport("user32.dll")]
        static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);

        [DllImport("User32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);
        public RichTextBoxNoAutoFont()
            : base()
        {
            // Reading Handle creates the native window so the messages have a target. The current
            // language options are read, the IMF_DUALFONT bit is cleared and the result is written
            // back.
            uint lFlagsLang = 0;
            lFlagsLang = SendMessageA(this.Handle, EM_GETLANGOPTIONS, 0, lFlagsLang);
            lFlagsLang = lFlagsLang & (~IMF_DUALFONT);
            SendMessageA(this.Handle, EM_SETLANGOPTIONS, 0, lFlagsLang);

            // This runs before InitializeComponent and uses whatever Font the control has at this
            // point.
            TabSpaceLength = 4;
            InitializeComponent();
        }

        /// <summary>
        /// Tab stop
        /// </summary>
        public int TabSpaceLength
        {
            get { return _tabSpaceLength; }
            set
            {
                // Zero or negative values are ignored, leaving the previous length and tab stops
                // unchanged.
                if (value > 0)
                {
                    _tabSpaceLength = value;
                    // The width is the font size scaled by 72/96 and truncated, times the space
                    // count. For Font.Size 9 and value 4: 9*72/96 = 6.75, which truncates to 6,
                    // giving 24.
                    int iTabSWidth = value * (int)(this.Font.Size * 72f / 96f);
                    int[] tabs = new int[32];
                    for (int i = 0; i < 32; i++)
                    {
                        tabs[i] = iTabSWidth;
                    }
                    this.SelectionTabs = tabs;
                }
            }
        }


        /// <summary>プロパティウィンドウでシリアライズさせるかどうか</summary>
        /// <returns>プロパティウィンドウでシリアライズさせるかどうか</returns>
        public bool ShouldSerializeTabSpaceLength()
        {
            // The designer writes the value only when it differs from the constructor default of
            // 4.
            return !(TabSpaceLength == 4);
        }

		/// <summary>キー検知</summary>
		/// <param name="keyData">キー</param>
		/// <returns>true/false</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Reporting Tab as a non-input key routes it to ProcessDialogKey. Shift+Tab does not
			// equal Keys.Tab, so it keeps the base behaviour.
			if (keyData == Keys.Tab)
				return false;
			return base.IsInputKey(keyData);
		}
		
		/// <summary>キー処理(DialogKey)</summary>
		/// <param name="keyData">キー</param>
		/// <returns>true/false</returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Tab)
			{
				// Consuming Tab here stops focus from moving and types _tabSpaceLength spaces
				// instead.
				string _space=new string(' ',_tabSpaceLength);
				SendKeys.Send(_space);
				
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region component designer で生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
