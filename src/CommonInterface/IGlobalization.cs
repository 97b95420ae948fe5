using System;

namespace Solvelio.CommonInterface
{
    /// <summary>
    /// Number rounding and display formatting are supplied by the implementer, so culture rules
    /// live outside the controls.
    /// </summary>
    public interface IGlobalization
    {
        /// <summary>
        /// 数值按指定小数位数进行四舍五入。
        /// </summary>
        /// <param name="number">待四舍五入的数</param>
        /// <param name="decimalDigits">小数点后的位的数</param>
        string RoundNumber(IFormattable number,int decimalDigits);

        /// <summary>
        ///数值格式化显示。
        /// </summary>
        /// <param name="number">待处理的数值</param>
        /// <returns>按参数格式化的显示字符串</returns>
        string FormatNumber(IFormattable number);
    }
}
