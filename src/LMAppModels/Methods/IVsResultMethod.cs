using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_vsresult」テーブルを操作するクラスのインターフェース</summary>
    public interface IVsResultMethod
    {
        /// <summary>対戦結果情報を取得する</summary>
        /// <returns>対戦結果情報のリスト</returns>
        List<IVsResult> GetVsResult();

        /// <summary>対戦結果情報を取得する</summary>
        /// <param name="gameNo">試合番号</param>
        /// <returns>対戦結果情報</returns>
        List<IVsResult> GetVsResult(int gameNo);

        /// <summary>対戦結果情報を取得する</summary>
        /// <param name="gameNo">試合番号</param>
        /// <param name="teamID">チームID</param>
        /// <returns>対戦結果情報</returns>
        IVsResult GetVsResult(int gameNo, int teamID);

        /// <summary>初期化</summary>
        /// <param name="vsLists">対戦カード情報</param>
        void Init(List<IVsList> vsLists);

        /// <summary>値を保存する</summary>
        /// <param name="vsResult">対戦結果情報</param>
        void SaveValue(IVsResult vsResult);

        /// <summary>得点差チェック</summary>
        /// <param name="vsResult">対戦結果情報</param>
        /// <param name="param">the edited side: "Left" or "Right"</param>
        void PointCheck(List<IVsResult> vsResult, string param);
    }
}
