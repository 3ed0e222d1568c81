using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_vslist」テーブルを操作するクラスのインターフェース</summary>
    public interface IVsListMethod
    {
        /// <summary>対戦カード情報を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsList(Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null);

        /// <summary>対戦カード情報を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsList(int blockID, Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null);

        /// <summary>対戦カード情報に対しスケジュール情報を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<T> GetVsListSchedule<T>(Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null);

        /// <summary>対戦カード情報(進行中のみ)を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsListDuring(int blockID, Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null);


        /// <summary>対戦カード情報(進行中のみ)を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsListDuring(Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null);

        /// <summary>対戦カード情報(結果のみ)を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsListResult(int blockID, Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null,
            Action? RefreeSelectCommand = null);

        /// <summary>対戦カード情報(結果のみ)を取得する</summary>
        /// <param name="PrintCommand">印刷コマンド</param>
        /// <param name="GameStartCommand">ゲーム開始コマンド</param>
        /// <param name="GameEndCommand">ゲーム終了コマンド</param>
        /// <param name="GameStopCommand">ゲーム中断コマンド</param>
        /// <param name="GameTorikeshiCommand">ゲーム取消コマンド</param>
        /// <param name="AutoSpeakCommand">自動呼出コマンド</param>
        /// <param name="RefreeSelectCommand">審判者選択コマンド</param>
        /// <returns>対戦カード情報のリスト</returns>
        List<IVsList> GetVsListResult(Action? PrintCommand = null, Action? GameStartCommand = null,
            Action? GameEndCommand = null, Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null,
            Action? RefreeSelectCommand = null);

        /// <summary>初期化</summary>
        /// <param name="baseInfo">基本情報</param>
        /// <param name="blockSetting">ブロック設定</param>
        /// <param name="vsMatch">対戦カード情報</param>
        /// <param name="setsuInfos">節情報</param>
        void Init(IBaseInfo baseInfo, List<IBlockSetting> blockSetting, VsMatch vsMatch, List<ISetsuInfoDisp> setsuInfos);

        /// <summary>値を保存する</summary>
        /// <param name="vsList">対戦カード情報</param>
        void SaveValue(IVsList vsList);
    }
}
