using System;
using QuadaVan.Serialization;

namespace QuadaVan.Text
{
	/// <summary>
	/// A named display pattern. Serialized with the keys "name" and "format"; the holder is shown
	/// in lists by its name.
	/// </summary>
	public abstract class FormatHolder : IZDockSerializable
	{
		private string _name;
		private string _format;

		protected FormatHolder()
			: this( String.Empty )
		{
		}

		protected FormatHolder( string name )
		{
			_name = name;
			_format = String.Empty;
		}

		public string Name
		{
			get { return _name; }
		}

		public virtual string Format
		{
			get { return _format; }
			set { _format = value; }
		}

		public override string ToString()
		{
			return _name;
		}

		public virtual void Serialize( ref QuadaVanSerializeNode node )
		{
			node.Add( "name", _name );
			node.Add( "format", this.Format );
		}

		/// <summary>
		/// Reads the name and pattern into this holder and publishes it through node.Instance.
		/// </summary>
		public virtual void DeSerialize( ref QuadaVanSerializeNode node )
		{
			_name = node.GetString( "name", String.Empty );
			_format = node.GetString( "format", String.Empty );
			node.Instance = this;
		}
	}

	/// <summary>
	/// A date and time pattern such as "yyyy/MM/dd", serialized under the "fmthld_date" tag.
	/// </summary>
	[QuadaVanSerialize( "fmthld_date" )]
	public sealed class FormatHolderDate : FormatHolder
	{
		public FormatHolderDate()
		{
		}

		public FormatHolderDate( string name )
			: base( name )
		{
		}

		public FormatHolderDate( string name, string format )
			: base( name )
		{
			this.Format = format;
		}
	}
}
