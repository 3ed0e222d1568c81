namespace LMApp.Methods.IF
{
    /// <summary>
    /// 試合組み作成（試合開始）
    /// </summary>
    public interface IGameStart
    {
        /// <summary>
        /// 試合開始処理
        /// </summary>
        /// <returns>true OK／false:処理中断</returns>
        bool Proc();
    }
}
