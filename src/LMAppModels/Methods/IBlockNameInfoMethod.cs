using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_blockname」テーブルを操作するクラスのインターフェース</summary>
    public interface IBlockNameInfoMethod
    {
        /// <summary>ブロック名称を全件取得する</summary>
        /// <returns>ブロック名称</returns>
        List<IBlockNameInfo> GetBlockNames();

        /// <summary>ブロック名称を取得する</summary>
        /// <param name="blockID">ブロックID</param>
        /// <returns>ブロック名称</returns>
        IBlockNameInfo GetBlockName(int blockID);

        /// <summary>ブロック名称を初期化する</summary>
        /// <param name="blockSettings">ブロック設定</param>
        void Init(List<IBlockSetting> blockSettings);

        /// <summary>ブロック名称を登録する</summary>
        /// <param name="blockNameInfo">ブロック名称</param>
        void SaveValue(IBlockNameInfo blockNameInfo);
    }
}
