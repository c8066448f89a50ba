/*
 * Checks the current text of a parent object against optional rules and keeps a tooltip describing
 * them on the parent's control. At most one numeric range is active at a time (int, double or
 * float, chosen by the last numeric SetLimit called), and at most one list mode, exact strings or
 * regular expressions, each with an allow list and a deny list. The SetLimit overloads with the
 * extra bool add to deny lists, and the two-argument ones add to allow lists. CheckText applies
 * the range first and then the active list mode. MakeHelpText rebuilds the tooltip from the limits
 * and two builders while ShowToolTip is on.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace QuadaVan.Controls
{

    /// <summary>
    /// 文字列をチェックするクラス
    /// </summary>
    public class CorrectTextCheker : IDisposable
    {
        /// <summary>
        /// Source of CurrentText for CheckText and of the control the tooltip is attached to, and
        /// target of SetInitText; the constructor already writes its InitText, so it must not be
        /// null.
        /// </summary>
        private ICorrectTextChecker _parent;

        /// <summary>
        /// 空白を受け入れるかどうか
        /// </summary>
        private bool _acceptEmpty;

        /// <summary>
        /// double型の範囲でフィルタリングするかどうか
        /// </summary>
        private bool _filterDouble;



        /// <summary>
        /// Inclusive bounds used when _filterDouble is set; _fmin/_fmax and _imin/_imax play the
        /// same role for the float and int ranges.
        /// </summary>
        private double _dmin;

        private double _dmax;


        /// <summary>
        /// After any numeric SetLimit, only one of _filterInt, _filterDouble and _filterFloat is
        /// true, since each overload clears the other two.
        /// </summary>
        private bool _filterFloat;

        private float _fmin;

        private float _fmax;

        private bool _filterInt;

        private int _imin;

        private int _imax;

        /// <summary>
        /// Regex mode; SetLimit and RemoveLimit always set _filterPattern and _filterString as
        /// opposites, though both start false.
        /// </summary>
        private bool _filterPattern;

        /// <summary>
        /// filterPatternがtrueのときマッチを見る正規表現条件のリスト
        /// </summary>
        private List<string> _plist;

        /// <summary>
        /// filterPattern trueでマッチを見ない正規表現条件のリスト
        /// </summary>
        private List<string> _pnlist;


        private bool _filterString;




        /// <summary>
        /// filterString trueのとき、完全一致を見る文字列を格納したリスト
        /// </summary>
        private List<string> _slist;

        /// <summary>
        /// filterString trueのとき、完全一致を見ない文字列を格納したリスト
        /// </summary>
        private List<string> _snlist;

        /// <summary>
        /// Single ToolTip owned by this object and attached to _parent.ControlForToolTip.
        /// </summary>
        private ToolTip _tooltip;

        /// <summary>
        /// toolTipを表示させるかどうか
        /// </summary>
        private bool _showToolTip;

        /// <summary>
        /// Used only for the tooltip text: _bldN gets one line per allow entry and _bldNS one per
        /// deny entry; CheckText uses the lists, not these builders.
        /// </summary>
        private System.Text.StringBuilder _bldN;
        private System.Text.StringBuilder _bldNS;
        /// <summary>
        /// コンストラクタ
        /// 
        /// Check系の変数は              ,true確定   ,false確定 
        /// _filterDouble , _filterInt   ,  min&max  , min&max
        /// _filterString , _filterPattern, list[n] , list[y]
        ///                               = true ならどっちかは false
        /// の組み合わせのみ許可
        /// 
        /// 各条件は初期こんじょんを
        /// 
        /// _acceptEmpty = true
        /// _filterDouble = false    _min _max any
        /// _filterInt    = false    _min _max any
        /// _filterPattern = false , list[n,y] any
        /// _filterString  = false , list[n,y] any
        /// 
        /// にする
        /// </summary>
        public CorrectTextCheker(ICorrectTextChecker parent)
        {
            this._parent = parent;

            // The AcceptEmpty and ShowToolTip setters run here, but a ShowToolTip change from
            // false to false builds no tooltip text.
            this.AcceptEmpty = true;
            this.ShowToolTip = false;
            _filterDouble = false;

            _filterInt = false;

            _filterString = false;

            _filterPattern = false;

            // Writes through the parent at once, so a null parent throws here.
            _parent.InitText = "";

            _plist = new List<string>();
            _pnlist = new List<string>();
            _slist = new List<string>();
            _snlist = new List<string>();

            _bldN = new System.Text.StringBuilder();
            _bldNS = new System.Text.StringBuilder();

            _tooltip = new ToolTip();
            // ShowAlways shows the tip even when the form is not active; InitialDelay is in
            // milliseconds.
            _tooltip.ShowAlways = true;
            _tooltip.InitialDelay = 500;
        }

        #region createhelptext



        private void MakeHelpText()
        {

            string s;  // 制限値設定文字列
            string s2; // filterStirngなど設定文字列
            if (this._filterInt)
            {
                s = (this._imin).ToString() + (this._imax).ToString() + Environment.NewLine;
            }
            else if (this._filterDouble)
            {
                s = this._dmin.ToString() + this._dmax.ToString() + Environment.NewLine;
            }
            else if (this._filterFloat)
            {
                s = this._fmin.ToString() + this._fmax.ToString() + Environment.NewLine;
            }
            else
            {
                s = "制限なし" + Environment.NewLine;
            }



            if (this._filterString)
            {
                // String and regex modes share the builders, so both branches print the same
                // thing: the allow entries, a newline, then the deny entries.
                s2 = this._bldN.ToString() + Environment.NewLine;
                s2 = s2 + this._bldNS.ToString() + Environment.NewLine;
            }
            else if (this._filterPattern)
            {
                s2 = this._bldN.ToString() + Environment.NewLine;
                s2 = s2 + this._bldNS.ToString() + Environment.NewLine;
            }
            else
            {
                // Without a list mode, the tooltip only gets an empty line before the closing
                // word.
                s2 = Environment.NewLine ?? "";
            }
            _tooltip.SetToolTip(this._parent.ControlForToolTip, "MakeHelpText" + Environment.NewLine + s + s2 + "last");

        }


        #endregion


        /// <summary>
        /// ツールチップを表示するかを設定する
        /// このオブジェクトが生成されてから、変更が加わったときにツールチップが
        /// 作られるので、オブジェクト生成後にtrueに変更しても、ツールチップ文字列が空になる
        /// </summary>
        public bool ShowToolTip
        {
            get
            {
                return this._showToolTip;
            }
            set
            {
                // The text is built only on the change from false to true; while the flag stays
                // true, later SetLimit calls rebuild it.
                if (_showToolTip== false)
                {
                    if (value == true)
                    {
                        this.MakeHelpText();
                    }
                }
                this._showToolTip = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                // Returns an empty string when there is no parent, as after Dispose, or no control
                // to attach to.
                if (this._parent == null)
                {
                    return "";
                }
                else if (this._parent.ControlForToolTip == null)
                {
                    return "";
                }
                else
                {
                    return this._tooltip.GetToolTip(this._parent.ControlForToolTip);
                }
            }
            set
            {
                // Setting the text directly replaces whatever MakeHelpText wrote, until the next
                // rebuild.
                if (this._parent != null )
                {
                    if ( this._parent.ControlForToolTip != null)
                    this._tooltip.SetToolTip(this._parent.ControlForToolTip, value);
                }
            }
        }


        #region プロパティ

        /// <summary>
        /// 空文字を受け入れるかどうか
        /// </summary>
        public bool AcceptEmpty
        {
            get
            {
                return this._acceptEmpty;
            }
            set
            {
                this._acceptEmpty = value;
            }
        }





        #endregion





        #region 各フィールド変数の設定サブ


        /// <summary>
        /// 数値入力フィールド用の範囲制限サブ
        /// ※注意
        /// 範囲制限サブは一つの_checkTargetboxに対し、
        /// 排他制御になっています。範囲制限サブを呼び出すと、
        /// 以前の制限は完全に上書きされます。
        /// 
        /// 一つの_checkTargetboxに対し、異なる範囲制限、または異なるタイプの制限は出来ません。
        /// 
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetLimit(double min, double max)
        {
            // Switches to a double range and clears the int and float flags, replacing any earlier
            // range of any type.
            this._filterInt = false;
            this._filterDouble = true;
            this._filterFloat = false;
            _dmin = min;
            _dmax = max;
            if (this._showToolTip == true)
            {
                this.MakeHelpText();
            }
        }

        public void SetLimit(float min, float max)
        {

            // Same as the double overload, but CheckText parses with Single.TryParse and compares
            // against _fmin and _fmax.
            this._filterDouble = false;
            this._filterInt = false;
            this._filterFloat = true;
            _fmin = min;
            _fmax = max;
            if (this._showToolTip == true)
            {
                this.MakeHelpText();
            }
        }

        /// <summary>
        /// 整数入力フィールド用の範囲制限サブ
        /// ※注意
        /// 範囲制限サブは一つの_checkTargetboxに対し、
        /// 排他制御になっています。範囲制限サブを呼び出すと、
        /// 以前の制限は完全に上書きされます。
        /// 一つの_checkTargetboxに対し、異なる範囲制限、または異なるタイプの制限は出来ません。
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetLimit(int min, int max)
        {

            this._filterDouble = false;
            this._filterInt = true;
            _filterFloat = false;
            _imin = min;
            _imax = max;
            if (this._showToolTip == true)
            {
                this.MakeHelpText();
            }
        }
        /// <summary>
        /// ポジティブリストとネガティブリストが混在できない
        /// どっちかに
        /// </summary>
        /// <param name="text"></param>
        /// <param name="ispattern"></param>
        public void SetLimit(string text, bool ispattern,bool fake)
        {
            // Switching between string and regex mode empties both tooltip builders, but the lists
            // keep their entries; those entries are ignored while the other mode is active.
            if (((_filterPattern == true) && (ispattern == false))
                || ( (_filterString == true) && (ispattern == true)))
            {
                _bldN.Length = 0;
                _bldNS.Length = 0;
            }

            // Each call sets the mode from ispattern, so adding one regex after several strings
            // turns string checking off.
            _filterPattern = ispattern;
            _filterString = !(ispattern);

            if (ispattern == true)
            {
                // This overload feeds the deny lists: text that matches any entry here makes
                // CheckText return false.
                _pnlist.Add(text);
                _bldNS.AppendLine(text);

                if (_showToolTip == true)
                {
                    MakeHelpText();
                }
            }
            else
            {
                _snlist.Add(text);
                _bldNS.AppendLine(text);
                if (_showToolTip == true)
                {
                    MakeHelpText();
                }
            }
        }
        /// <summary>
        /// ポジティブリストとネガティブリストが混在できない
        /// どっちかに
        /// </summary>
        /// <param name="text"></param>
        /// <param name="ispattern"></param>
        public void SetLimit(string text, bool ispattern)
        {

            if (((_filterPattern == true) && (ispattern == false))
                || ( (_filterString == true) && (ispattern == true)))
            {
                _bldN.Length = 0;
                _bldNS.Length = 0;
            }

            _filterPattern = ispattern;
            _filterString = !(ispattern);

            if (ispattern == true)
            {
                // Allow entries: while this list is non-empty, the text must equal or match one of
                // them, or be accepted by the range step, for CheckText to pass.
                _plist.Add(text);
                _bldN.AppendLine(text);

                if (_showToolTip == true)
                {
                    MakeHelpText();
                }
            }
            else
            {
                _slist.Add(text);
                _bldN.AppendLine(text);
                if (_showToolTip == true)
                {
                    MakeHelpText();
                }
            }
        }

        /// <summary>
        /// 正規表現か文字列マッチング条件の削除
        /// ポジティブリストとネガティブリストが混在できない(多分)
        /// どっちかに
        /// </summary>
        /// <param name="text"></param>
        /// <param name="ispattern"></param>
        public void RemoveLimit(string text, bool ispattern)
        {

            // Also switches the mode as SetLimit does, but leaves the tooltip builders unchanged,
            // so a removed entry still shows in the tooltip.
            _filterPattern = ispattern;
            _filterString = !(ispattern);

            if (ispattern == true)
            {
                // List.Remove drops only the first equal entry, so a text added twice needs two
                // removals.
                _plist.Remove(text);
            }
            else
            {
                _slist.Remove(text);
            }
        }


        public void RemoveLimit(string text, bool ispattern, bool fake)
        {

            // Removes the text from both the allow list and the deny list of the chosen kind.
            _filterPattern = ispattern;
            _filterString = !(ispattern);

            if (ispattern == true)
            {
                if (_pnlist.Contains(text))
                {
                    _pnlist.Remove(text);
                }

                if (_plist.Contains(text))
                {
                    _plist.Remove(text);
                }
            }
            else
            {
                if (_slist.Contains(text))
                {
                    _slist.Remove(text);
                }
                if (_snlist.Contains(text))
                {
                    _snlist.Remove(text);
                }
            }
        }

        /// <summary>
        /// あたいは使わず、エラー時に 
        /// IParentのスタッブ用
        /// _initTextに文字列を記録し、それをCorrecTextCheckerParentで
        /// SetInitTextをオーバーライドして使ってください。
        /// </summary>
        /// <param name="text"></param>
        public void SetInitText(string text)
        {
            // The text argument is not used; both overloads just forward to the parent.
            this._parent.SetInitText();
        }

        public void SetInitText()
        {
            this._parent.SetInitText();
        }

        /// <summary>
        /// 正規表現の比較を行うリスト
        /// 内部リストのアドレスを返すので、自由に書き換えを可能です。
        /// 有効にするには、foreachで追加をすればよい。
        /// 
        /// foreach(string txt in 返り値のリスト )
        /// {
        /// txt.Add("なんか設定したい文字列"）;
        /// }
        /// </summary>
        public List<string> FilterListPattern
        {
            // Returns the live list, so additions and removals take effect in CheckText at once,
            // but they neither update the tooltip builders nor set the mode flags.
            get { return this._plist; }
        }


        public List<string> FilterListConstString
        {
            get { return this._slist; }
        }

        /// <summary>
        /// コントロールを見てエラーがあれば(return false なら)
        /// VALIDATE_CANCELを返せば無事に = return trueは
        /// VALIDATE_SUCCESSを返す処理が呼ばれるため
        /// オーバーライド不要。
        /// </summary>
        /// <returns></returns>
        public bool CheckText()
        {
            // Reads the parent's text; with AcceptEmpty, an empty string passes before any rule is
            // applied.
            string txt = this._parent.CurrentText;

            bool ret = true;

            if (this._acceptEmpty == true)
            {
                if (txt.Length == 0)
                {
                    return true;
                }
            } // イベントで検査終了のときそのままreturn；

            // A number inside the range returns true at once and skips the list checks; a value
            // outside the range or one that does not parse only sets ret to false, so a later
            // allow-list hit can still pass, e.g. int range 1..10 with allow list {"abc"} accepts
            // "abc".
            if (this._filterInt == true)
            {
                int i = 0;
                if (Int32.TryParse(txt, out i) == true)
                {
                    if ((i >= _imin) && (i <= _imax))
                    {
                        return true;
                    }
                }
                ret = false;
            }
            else if (this._filterDouble == true)
            {
                double d = 0.0;
                // Double.TryParse uses the current culture, so the decimal separator follows the
                // user's settings.
                if (Double.TryParse(txt, out d) == true)
                {
                    if ((_dmin <= d) && (d <= _dmax))
                    {
                        return true;
                    }
                }
                ret = false;
            }
            else if (this._filterFloat == true)
            {
                float d = 0.0f;
                if (Single.TryParse(txt, out d) == true)
                {
                    if ((_fmin <= d) && (d <= _fmax))
                    {
                        return true;
                    }
                }
                ret = false;
            }

            // With an empty allow list only the deny list applies, and text that is not in it
            // keeps ret as the range step left it.
            if (_filterString == true)
            {
                if ((_slist != null) && (_slist.Count > 0))
                {
                    foreach (string s in _slist)
                    {
                        // String.Equals on two strings is ordinal and case-sensitive.
                        if (String.Equals(txt, s))
                        {
                            return true;
                        }
                    }
                    // A deny-list miss below keeps this: with allow {"a"}, deny {"b"} and text
                    // "c", the result is false.
                    ret = false;
                }
                if ((_snlist != null) && (_snlist.Count > 0))
                {
                    foreach (string s in _snlist)
                    {
                        if (String.Equals(txt, s))
                        {
                            return false;
                        }
                    }
                }
            }
            else if (_filterPattern == true)
            {
                if ((_plist != null) && (_plist.Count > 0))
                {
                    foreach (string s in _plist)
                    {
                        // Regex.IsMatch succeeds on a match anywhere in the text unless the
                        // pattern is anchored with ^ and $, and it throws ArgumentException for a
                        // pattern that does not parse.
                        if (Regex.IsMatch(txt, s))
                        {
                            return true;
                        }
                    }
                    ret = false;
                }
                if ((_pnlist != null) && (_pnlist.Count > 0))
                {
                    foreach (string s in _pnlist)
                    {
                        if (Regex.IsMatch(txt, s))
                        {
                            return false;
                        }
                    }
                }

            }

            // Reaching here with true means no range was active, no non-empty allow list was
            // missed and no deny entry was hit.
            return ret;  // false or true
        }


        #endregion

        /// <summary>
        /// The finalizer only drops the parent reference through Dispose.
        /// </summary>
        ~CorrectTextCheker()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // CheckText, SetInitText and MakeHelpText all use _parent, so they need to be called
            // before this; ToolTipText returns an empty string afterwards.
            this._parent = null;
        }
    }
}
