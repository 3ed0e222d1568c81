using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_blockinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface IBlockInfoMethod
    {
        /// <summary>ブロック情報を取得する</summary>
        /// <param name="teamInfoFlg">チーム情報を含める場合はtrue</param>
        /// <param name="memberInfoFlg">メンバー情報を含める場合はtrue</param>
        /// <returns>ブロック情報のリスト</returns>
        List<IBlockInfo> GetBlockInfo(bool teamInfoFlg = false, bool memberInfoFlg = false);

        /// <summary>ブロック情報を取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <returns>ブロック情報のリスト</returns>
        List<IBlockInfo> GetBlockInfo(int blockID);

        /// <summary>ブロック情報を取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="teamInfoFlg">チーム情報を含める場合はtrue</param>
        /// <returns>ブロック情報のリスト</returns>
        List<IBlockInfo> GetBlockInfo(int blockID, bool teamInfoFlg);

        /// <summary>ブロック情報を取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="teamInfoFlg">チーム情報を含める場合はtrue</param>
        /// <param name="memberInfoFlg">メンバー情報を含める場合はtrue</param>
        /// <returns>ブロック情報のリスト</returns>
        List<IBlockInfo> GetBlockInfo(int blockID, bool teamInfoFlg, bool memberInfoFlg);

        /// <summary>ブロック情報を初期化する</summary>
        /// <param name="blockSettings">ブロック設定</param>
        void Init(List<IBlockSetting> blockSettings);

        /// <summary>ブロック情報を登録する</summary>
        /// <param name="blockInfo">ブロック情報</param>
        void SaveValue(IBlockInfo blockInfo);
    }
}
