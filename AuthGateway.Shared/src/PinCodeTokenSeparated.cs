using System.ComponentModel;

namespace AuthGateway.Shared
{
    /// <summary>
    /// 「PINコード＋トークンの区切り」を選択して使用します。
    /// </summary>
    [DefaultValue(PinCodeTokenSeparated.On)]
    public enum PinCodeTokenSeparated
    {
        /// <summary>
        /// ON：区切り在り
        /// </summary>
        On = 0,

        /// <summary>
        /// OFF：区切り無し
        /// </summary>
        Off = 1,

        /// <summary>
        /// BEFORE_TOKEN：PINコードの後に付与
        /// </summary>
        PriorToken = 2
    }
}
