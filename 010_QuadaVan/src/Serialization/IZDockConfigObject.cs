#region Using Directives


#endregion

namespace QuadaVan.Serialization
{
    #region 接口IZDockConfigObject

    /// <summary>
    /// 继承SDockConfigObject的类主要是做配置属性功能
    /// </summary>
    public interface IZDockConfigObject : IZDockSerializable
    {
        /// <summary>
        /// 得到配置的默认值
        /// </summary>
        /// <returns>返回对象的默认值</returns>
        IZDockConfigObject GetDefaultValue();

        /// <summary>  
        /// 得到一份配置的克隆
        /// </summary>
        IZDockConfigObject Clone();
    }

    #endregion

}
