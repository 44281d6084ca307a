namespace Obveza.Utility.DotNet
{
    #region Namespaces


    #endregion Namespaces

    /// <summary>
    /// Zip ファイルの処理モード
    /// </summary>
    public enum ZipMode
    {
        /// <summary>
        /// 読み取り
        /// </summary>
        Read,

        /// <summary>
        /// 作成
        /// </summary>
        Create,

        /// <summary>
        /// 更新
        /// </summary>
        Update
    }
}
