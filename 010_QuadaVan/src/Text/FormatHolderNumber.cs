/*
 * Holds a custom numeric format string together with its parts: left text, thousands separator,
 * number of decimal places, whether the last decimal is a forced 0, and right text. Setting any
 * part calls ReMakeFormat to rebuild the string, and setting Format calls Parse to split a string
 * back into parts. When Parse cannot match its pattern, it stores the string unchanged, clears the
 * parts and sets CanParse to false. DeSerialize builds a new instance from the stored name and
 * format and puts it in node.Instance.
 */
using System;
using System.Text;
using QuadaVan.Serialization;

namespace QuadaVan.Text
{
	[QuadaVanSerialize( "fmthld_number" )]
	public sealed class FormatHolderNumber : FormatHolder
	{
		private bool	_canParse;
		private bool	_isFixedDigit;
		private int		_countDigit;
		private bool	_showSeparator;
		private string	_modifierLeft;
		private string	_modifierRight;

		public FormatHolderNumber()
		{
		}

		public FormatHolderNumber( string name )
			: base( name )
		{
			// A name-only holder starts with an empty format and CanParse false.
			base.Format			= String.Empty;
			_canParse			= false;
			_isFixedDigit		= false;
			_countDigit			= 0;
			_showSeparator		= false;
			_modifierLeft		= String.Empty;
			_modifierRight		= String.Empty;
		}

		public FormatHolderNumber( string name, string format )
			: base( name )
		{
			this.Parse( format );
		}

		public FormatHolderNumber(	string	name,
									bool	isFixedD,
									int		countD,
									bool	showSep,
									string	opL,
									string	opR )
			: base( name )
		{
			_canParse			= true;
			_isFixedDigit		= isFixedD;
			_countDigit			= countD;
			_showSeparator		= showSep;
			_modifierLeft		= opL;
			_modifierRight		= opR;

			this.ReMakeFormat();
		}

		public bool CanParse
		{
			get { return _canParse; }
		}

		public bool IsFixedDigit
		{
			get { return _isFixedDigit; }
			set
			{
				_isFixedDigit = value;
				this.ReMakeFormat();
			}
		}

		public int CountDigit
		{
			get { return _countDigit; }
			set
			{
				// Negative counts become 0 and anything above 14 becomes 15, so 20 is stored as
				// 15.
				if ( value < 0 )
				{
					_countDigit = 0;
				}
				else if ( value > 14 )
				{
					_countDigit = 15;
				}
				else
				{
					_countDigit = value;
				}

				this.ReMakeFormat();
			}
		}

		public bool ShowSeparator
		{
			get { return _showSeparator; }
			set
			{
				_showSeparator = value;
				this.ReMakeFormat();
			}
		}

		public string ModifierLeft
		{
			get { return _modifierLeft; }
			set
			{
				_modifierLeft = value;
				this.ReMakeFormat();
			}
		}

		public string ModifierRight
		{
			get { return _modifierRight; }
			set
			{
				_modifierRight = value;
				this.ReMakeFormat();
			}
		}

		/// <summary>
		/// Reading returns the string last parsed or built; writing goes through Parse, so the
		/// parts follow it.
		/// </summary>
		public override string Format
		{
			get { return base.Format; }
			set { this.Parse( value ); }
		}

		private void ReMakeFormat()
		{
			StringBuilder builder = new StringBuilder();

			if ( _modifierLeft.Length > 0 )
			{
				builder.Append( _modifierLeft );
			}

			if ( _showSeparator )
			{
				builder.Append( "#,##0" );
			}
			else
			{
				builder.Append( '0' );
			}

			// Every decimal place but the last is '#', and the last is '0' when fixed: left "$",
			// separator on, 2 fixed places and right " each" build "$#,##0.#0 each".
			if ( _countDigit > 0 )
			{
				builder.Append( '.' );
				for ( int i = 0; i < _countDigit - 1; i++ )
				{
					builder.Append( '#' );
				}

				if ( _isFixedDigit )
				{
					builder.Append( '0' );
				}
				else
				{
					builder.Append( '#' );
				}
			}

			if ( _modifierRight.Length > 0 )
			{
				builder.Append( _modifierRight );
			}

			base.Format = builder.ToString();
		}

		private void Parse( string format )
		{
			int		firstPos		= format.IndexOf( "#,##0" );
			bool	isFixedD		= false;
			int		countD			= 0;
			bool	showSep			= false;
			string	opL				= String.Empty;
			string	opR				= String.Empty;
			int		count			= format.Length;
			if ( firstPos > -1 )
			{
				if ( firstPos != 0 )
				{
					opL = format.Substring( 0, firstPos );
				}

				showSep = true;
				// This moves to the '0' that ends "#,##0"; the increment below then steps past it,
				// matching the single-'0' branch.
				firstPos += 4;
			}
			else
			{
				showSep = false;

				firstPos = format.IndexOf( "0" );
				if ( firstPos > -1 )
				{
					if ( firstPos != 0 )
					{
						opL = format.Substring( 0, firstPos );
					}
				}
				else
				{
					base.Format			= format;
					_canParse			= false;
					_countDigit			= 0;
					_isFixedDigit		= false;
					_showSeparator		= false;
					_modifierLeft		= String.Empty;
					_modifierRight		= String.Empty;
					return;
				}
			}

			firstPos++;
			// Decimal places are the '#' characters counted up to and including the first '0',
			// which also marks them fixed: "0.##0%" gives 3 places, fixed, with right text "%".
			if ( firstPos < count && String.Equals( format.Substring( firstPos, 1 ), "." ) )
			{
				firstPos++;
				countD = 0;
				while ( firstPos < count )
				{
					string temp = format.Substring( firstPos, 1 );

					if ( temp.Equals( "#" ) )
					{
						countD++;
						firstPos++;
					}
					else if ( temp.Equals( "0" ) )
					{
						countD++;
						isFixedD = true;
						firstPos++;
						break;
					}
					else
					{
						break;
					}
				}

				// A '.' not followed by '#' or '0', as in "0.%", makes the whole string
				// unparseable.
				if ( countD == 0 )
				{
					base.Format			= format;
					_canParse			= false;
					_countDigit			= 0;
					_isFixedDigit		= false;
					_showSeparator		= false;
					_modifierLeft		= String.Empty;
					_modifierRight		= String.Empty;
					return;
				}

				if ( firstPos < count )
				{
					opR = format.Substring( firstPos, count - firstPos );
				}
			}
			else
			{
				countD		= 0;
				isFixedD	= false;
				// Without a decimal point, everything after the integer digit is right text, so
				// "00" gives right text "0".
				if ( firstPos < count )
				{
					opR = format.Substring( firstPos, count - firstPos );
				}
			}

			// The original string is kept as Format rather than a rebuilt one.
			base.Format			= format;
			_canParse			= true;
			_countDigit			= countD;
			_isFixedDigit		= isFixedD;
			_showSeparator		= showSep;
			_modifierLeft		= opL;
			_modifierRight		= opR;
		}

		#region QuadaVanISerialize 멤버

		public override void Serialize( ref QuadaVanSerializeNode node )
		{
			base.Serialize( ref node );
		}

		public override void DeSerialize( ref QuadaVanSerializeNode node )
		{
			base.DeSerialize( ref node );

			// The name is read from node.Instance as it stands after base.DeSerialize; the
			// instance created from it replaces node.Instance, so callers must take the result
			// from the node rather than from this object.
			string name = (node.Instance as FormatHolder).Name;
			if ( node.Contains( "format" ) )
			{
				string format = node.GetString( "format" );

				FormatHolderNumber created = new FormatHolderNumber( name, format );
				node.Instance = created;
			}
			else
			{
				FormatHolderNumber created = new FormatHolderNumber( name );
				node.Instance = created;
			}
		}

		#endregion
	}
}
