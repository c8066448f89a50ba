using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuadaVan.Controls
{
    /// <summary>
    /// グラデーションボタンの外観を指定するインターフェース
    /// Shared face, shadow and gradient settings for gradient-painted buttons.
    /// </summary>
    public interface ILinearGradientButton
    {
        Color ColorFace1 { get; set; }
        Color ColorFace2 { get; set; }
        Color ColorShadow { get; set; }
        /// <summary>
        /// Given as SizeF, so the depth can be fractional and differ in x and y.
        /// </summary>
        SizeF ShadowDepth { get; set; }
        LinearGradientMode GradientMode { get; set; }
        

        /// <summary>
        /// Whether the button can take focus.
        /// </summary>
        bool Selectable { get; set; }
    }
}
