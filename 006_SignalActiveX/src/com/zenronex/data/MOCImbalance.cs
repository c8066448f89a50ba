/*
 * Holds one MOC imbalance message as an Avro specific record, so the Avro library can read and
 * write it by field position. The schema is parsed once into a static field and lists eight fields
 * in a fixed order. Get and Put map positions 0 to 7 to the matching properties in that same
 * order. Every field except id and side is a union with null, so the matching properties are
 * nullable.
 */
using System;
using Avro;
using Avro.Specific;

namespace com.zenronex.data
{
	public class MOCImbalance : Avro.Specific.SpecificRecord
	{
		private string _id;
		private com.zenronex.data.ImbalanceAction _side;
		private System.Nullable<long> _time;
		private string _symbol;
		private System.Nullable<long> _imbalance;
		private System.Nullable<long> _paired;
		private System.Nullable<long> _adv;
		private System.Nullable<double> _price;
		/// <summary>
		/// The field order here fixes the positions used by Get and Put; a field moved here but not
		/// in both switches would pair values with the wrong property.
		/// </summary>
		private static Avro.Schema _SCHEMA = Avro.Schema.Parse(@"{""type"":""record"",""name"":""MOCImbalance"",""namespace"":""com.zenronex.data"",""fields"":[{""name"":""id"",""type"":""string""},{""name"":""side"",""type"":{""type"":""enum"",""name"":""ImbalanceAction"",""namespace"":""com.zenronex.data"",""symbols"":[""HB"",""BUY"",""SELL"",""N""]}},{""name"":""time"",""type"":[""long"",""null""]},{""name"":""symbol"",""type"":[""string"",""null""]},{""name"":""imbalance"",""type"":[""long"",""null""]},{""name"":""paired"",""type"":[""long"",""null""]},{""name"":""adv"",""type"":[""long"",""null""]},{""name"":""price"",""type"":[""double"",""null""]}]}");
		public override Avro.Schema Schema
		{
			get
			{
				return _SCHEMA;
			}
		}
		public string id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}
		public com.zenronex.data.ImbalanceAction side
		{
			get
			{
				return this._side;
			}
			set
			{
				this._side = value;
			}
		}
		public System.Nullable<long> time
		{
			get
			{
				return this._time;
			}
			set
			{
				this._time = value;
			}
		}
		public string symbol
		{
			get
			{
				return this._symbol;
			}
			set
			{
				this._symbol = value;
			}
		}
		public System.Nullable<long> imbalance
		{
			get
			{
				return this._imbalance;
			}
			set
			{
				this._imbalance = value;
			}
		}
		public System.Nullable<long> paired
		{
			get
			{
				return this._paired;
			}
			set
			{
				this._paired = value;
			}
		}
		public System.Nullable<long> adv
		{
			get
			{
				return this._adv;
			}
			set
			{
				this._adv = value;
			}
		}
		public System.Nullable<double> price
		{
			get
			{
				return this._price;
			}
			set
			{
				this._price = value;
			}
		}
		/// <summary>
		/// Returns the property at a schema position as an object, so a nullable field comes back
		/// as a boxed long or double, or as null. A position outside 0 to 7 throws
		/// AvroRuntimeException with the index, as in Bad index 8 in Get().
		/// </summary>
		public override object Get(int fieldPos)
		{
			switch (fieldPos)
			{
				case 0: return this.id;
				case 1: return this.side;
				case 2: return this.time;
				case 3: return this.symbol;
				case 4: return this.imbalance;
				case 5: return this.paired;
				case 6: return this.adv;
				case 7: return this.price;
				default: throw new Avro.AvroRuntimeException("Bad index " + fieldPos + " in Get()");
			};
		}
		/// <summary>
		/// Casts the incoming object to the property's type, so a value of another type throws
		/// InvalidCastException. null passes for the string and nullable fields, and a boxed long
		/// fits the nullable long casts. An unknown position throws as in Get.
		/// </summary>
		public override void Put(int fieldPos, object fieldValue)
		{
			switch (fieldPos)
			{
				case 0: this.id = (System.String)fieldValue; break;
				case 1: this.side = (com.zenronex.data.ImbalanceAction)fieldValue; break;
				case 2: this.time = (System.Nullable<System.Int64>)fieldValue; break;
				case 3: this.symbol = (System.String)fieldValue; break;
				case 4: this.imbalance = (System.Nullable<System.Int64>)fieldValue; break;
				case 5: this.paired = (System.Nullable<System.Int64>)fieldValue; break;
				case 6: this.adv = (System.Nullable<System.Int64>)fieldValue; break;
				case 7: this.price = (System.Nullable<System.Double>)fieldValue; break;
				default: throw new Avro.AvroRuntimeException("Bad index " + fieldPos + " in Put()");
			};
		}
	}
}
