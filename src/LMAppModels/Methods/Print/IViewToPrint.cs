using LMAppModels.Models;
using LMAppModels.Syncs;
using System.Printing;

namespace LMAppModels.Methods.Print
{
    /// <summary>Viewクラスを印刷するクラスのインターフェース</summary>
    public interface IViewToPrint
    {
        /// <summary>印刷で使用する用紙サイズを取得・設定する</summary>
        PageMediaSizeName PageMediaSizeName { get; set; }

        /// <summary>印刷で使用する用紙向きを取得・設定する</summary>
        PageOrientation PageOrientation { get; set; }

        /// <summary>印刷対象のViewクラスを取得・設定する</summary>
        string PrintViewClassName { get; set; }

        /// <summary>対戦カードを印刷する
        /// <para>コンボボックスで選択されている対戦カードを印刷する</para></summary>
        void PrintVsCard();

        /// <summary>対戦カードを印刷する
        /// <para>指定された対戦カードを印刷する</para></summary>
        /// <param name="vsLists">対戦カード情報リスト</param>
        void PrintVsCard(List<IVsList> vsLists);

        /// <summary>順位表を印刷する
        /// <para>コンボボックスで選択されているブロックの順位表を印刷する</para></summary>
        void PrintLeagueTable();

        /// <summary>順位表を印刷する
        /// <para>指定されたブロックIDの順位表を印刷する</para></summary>
        /// <param name="list">ブロックIDリスト</param>
        void PrintLeagueTable(List<int> list);

        /// <summary>総合順位表を印刷する</summary>
        /// <param name="totalRankListSync">総合順位表情報</param>
        void PrintTotalRankList(ITotalRankListSync totalRankListSync);
    }
}
