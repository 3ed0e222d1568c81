using LMAppModels.Models;

namespace LMAppModels.Methods.Print
{
    /// <summary>
    /// Prints match cards in three ways: the unprinted card picked in the combo box, one given
    /// card, or a given list of cards.
    /// </summary>
    public interface ICardPrint
    {
        /// <summary>対戦カードを印刷する
        /// <para>対戦場面でのカード印刷</para>
        /// <para>コンボボックスで選択されている未印刷のカードを印刷するのみ。</para></summary>
        void CardPrintStart();

        /// <summary>対戦カードを印刷する
        /// <para>試合中のカードからのカード印刷</para>
        /// <para>指定されたカードを印刷する。</para>
        /// </summary>
        /// <param name="vsList">対戦カード情報</param>
        void CardPrintStart(IVsList vsList);

        /// <summary>対戦カードを印刷する
        /// <para>指定された複数のカードを印刷する。</para>
        /// </summary>
        /// <param name="vsLists">対戦カード情報リスト</param>
        void CardPrintStart(List<IVsList> vsLists);
    }
}
