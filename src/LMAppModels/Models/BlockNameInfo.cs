/*
 * Describes one block name in two forms, a number and a text, and derives display strings for each
 * from format strings in the resources. A BlockID of 0 is treated as "all blocks" rather than a
 * real block, so both display strings fall back to a fixed label in that case. The display
 * properties are computed on every read and raise no change notification of their own.
 */
using LMAppModels.Extentions;
using LMAppModels.Properties;
using Prism.Mvvm;

namespace LMAppModels.Models
{
    /// <summary>
    /// ブロック名情報クラス
    /// </summary>
    public class BlockNameInfo : BindableBase, IBlockNameInfo
    {
        private int blockID;

        /// <summary>
        /// ブロックID
        /// </summary>
        public int BlockID
        {
            get { return blockID; }
            set { SetProperty(ref blockID, value); }
        }

        private int blockNameNumeric;

        /// <summary>
        /// ブロック名（数値）
        /// </summary>
        public int BlockNameNumeric
        {
            get { return blockNameNumeric; }
            set { SetProperty(ref blockNameNumeric, value); }
        }

        private string blockNameText;

        /// <summary>
        /// ブロック名（文字）
        /// </summary>
        public string BlockNameText
        {
            get { return blockNameText; }
            set { SetProperty(ref blockNameText, value); }
        }

        /// <summary>
        /// ブロック名（数値）表示用文字列
        /// </summary>
        public string BlockNameNumericDisp
        {
            // BlockID 0 short-circuits to the all-blocks label, so BlockNameNumeric is ignored
            // then; otherwise, for example, number 3 is placed into Resources.BlockNameNumericDisp
            // through StrFormat.
            get { return (BlockID == 0) ? "全ブロック" : StringExtentions.StrFormat(Resources.BlockNameNumericDisp, BlockNameNumeric); }
        }

        /// <summary>
        /// ブロック名（文字）表示用文字列
        /// </summary>
        public string BlockNameTextDisp
        {
            // Same rule as the numeric form: BlockID 0 gives the all-blocks label, and any other
            // ID formats BlockNameText into Resources.BlockNameTextDisp.
            get { return (BlockID == 0) ? "全ブロック" : StringExtentions.StrFormat(Resources.BlockNameTextDisp, BlockNameText); }
        }
    }
}
