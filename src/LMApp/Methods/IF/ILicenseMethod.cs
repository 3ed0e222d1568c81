namespace LMApp.Methods.IF
{
    /// <summary>
    /// ライセンス認証
    /// </summary>
    public interface ILicenseMethod
    {
        /// <summary>保存済みのライセンスが正しいか確認する</summary>
        bool Check();

        /// <summary>指定のライセンスが正しいか確認する</summary>
        bool Check(string key);

        /// <summary>ライセンスを登録する</summary>
        void Regist(string key);
    }
}
