namespace LMAppModels.Syncs
{
    /// <summary>印刷クラスの同期のインターフェース
    /// <para>印刷時に参照、作成するプロパティ</para>
    /// </summary>
    public interface IPrintSync
    {
        /// <summary>初期画面設定フラグ</summary>
        bool InitDisp { get; set; }
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }

        /// <summary>ダイアログの実施・未実施</summary>
        bool Print { get; set; }
    }
}
