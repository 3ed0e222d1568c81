/*
 * Describes a lookup that returns a block's name from its number, using a settable base info and a
 * block-name method service.
 */
using LMAppModels.Methods;
using LMAppModels.Models;
using System.Data.SQLite;
using System.Windows;

namespace LMAppUcBlockSetting.Methods
{
    public interface IGetBlockName
    {
        IBaseInfo BaseInfo { get; set; }
        IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

        /// <summary>
        /// 指定した番号のブロック名称を返す
        /// </summary>
        /// <param name="blockID">返すブロック番号</param>
        /// <returns>対象番号のブロック名称</returns>
        /// <exception cref="SQLiteException"/>
        string GetValue(int blockID);
    }
}
