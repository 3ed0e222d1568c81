using LMAppModels.Methods;
using LMAppModels.Models;
using Unity;

namespace LMAppUcBlockSetting.Methods
{
    public class GetBlockName : IGetBlockName
    {
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        [Dependency]
        public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

        /// <summary>
        /// Returns the text form of the block name when BlockNameType is Text, otherwise the
        /// numeric form.
        /// </summary>
        public string GetValue(int blockID)
        {
            string r_blockName;
            IBlockNameInfo blockNameInfo = BlockNameInfoMethod.GetBlockName(blockID);
            if (BaseInfo.BlockNameType == BlockNameType.Text)
            {
                r_blockName = blockNameInfo.BlockNameTextDisp;
            }
            else
            {
                r_blockName = blockNameInfo.BlockNameNumericDisp;
            }

            return r_blockName;
        }
    }
}
