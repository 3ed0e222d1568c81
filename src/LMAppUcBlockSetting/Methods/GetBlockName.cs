/*
 * Returns the display name of one block, choosing the text or the numeric form by
 * BaseInfo.BlockNameType.
 */
using LMAppModels.Methods;
using LMAppModels.Models;
using Unity;

namespace LMAppUcBlockSetting.Methods
{
    public class GetBlockName : IGetBlockName
    {
        #region プロパティ
        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }
        [Dependency]
        public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// Returns the text form of the block name when BlockNameType is Alphabet, otherwise the
        /// numeric form.
        /// </summary>
        public string GetValue(int blockID)
        {
            IBlockNameInfo blockNameInfo = BlockNameInfoMethod!.GetBlockName(blockID);
            string info;
            // Uses the Disp variants of the name, while the list view models build positions from
            // BlockNameText and BlockNameNumeric.
            if (BaseInfo!.BlockNameType == BlockNameType.Alphabet)
                info = blockNameInfo.BlockNameTextDisp;
            else
            info = blockNameInfo.BlockNameNumericDisp; 
            return info;
        }
        #endregion メソッド
    }
}
