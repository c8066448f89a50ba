// Stand-in for Avro.Specific.SpecificRecord, the abstract record base class that the generated
// records in 006_SignalActiveX/src/com/zenronex/data derive from and that Apache.Avro 1.12.2 no
// longer has; it only declares ISpecificRecord's members. Compiled into SignalActiveX.dll.
namespace Avro.Specific
{
    public abstract class SpecificRecord : ISpecificRecord
    {
        public abstract Schema Schema { get; }
        public abstract object Get(int fieldPos);
        public abstract void Put(int fieldPos, object fieldValue);
    }
}
