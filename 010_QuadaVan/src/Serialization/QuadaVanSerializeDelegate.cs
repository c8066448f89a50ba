#region Using Directives


#endregion

namespace QuadaVan.Serialization
{
    /// <summary>
    /// 返回内置对象，并将传入的字符串值根据内置对象的格式做相应转换
    /// </summary>
    public delegate object ToObjectDelegete(string value);

    /// <summary>
    /// 将传入的内置对象转换成序列化的字符串值
    /// </summary>
    public delegate string ToStringDelegete(object value);
}
