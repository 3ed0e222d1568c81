/*
 * Describes a source of block information. It exposes five settable model-method services that an
 * implementation can use to build its result, a lookup that returns one block's entries as an
 * ObservableCollection, and a notification Action for the caller.
 */
using LMAppModels.Methods;
using LMAppModels.Models;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace LMAppUcBlockSetting.Methods
{
    public interface IGetBlockInfo
    {
        IBlockInfoMethod BlockInfoMethod { get; set; }
        IHomeInfoMethod HomeInfoMethod { get; set; }
        IPlayerInfoMethod PlayerInfoMethod { get; set; }
        ITeamInfoMethod TeamInfoMethod { get; set; }
        ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }

        /// <summary>
        /// ブロック番号のブロック情報を返す
        /// </summary>
        /// <param name="blockID">返すブロック番号</param>
        /// <exception cref="SQLiteException"/>
        /// <returns>対象番号のブロック情報</returns>
        ObservableCollection<IBlockInfo> GetValue(int blockID);

        /// <summary>
        /// 通知用アクション　利用元で未格納ならvoid()
        /// </summary>
        Action PropertyChangeAction { get; set; }
    }
}
