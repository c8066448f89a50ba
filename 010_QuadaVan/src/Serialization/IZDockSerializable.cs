/*
 * Types implementing this read from and write to a QuadaVanSerializeNode passed by reference.
 */
#region Using Directives


#endregion

namespace QuadaVan.Serialization
{
    /// <summary>
    /// 所有实现该接口的类，都满足序列化的接口
    /// </summary>
    public interface IZDockSerializable
    {
        void DeSerialize(ref QuadaVanSerializeNode node);

        void Serialize(ref QuadaVanSerializeNode node);
    }
}
