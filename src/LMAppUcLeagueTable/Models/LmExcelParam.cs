namespace LMAppUcLeagueTable.Models;

/// <summary>
/// Excel出力時のパラメータ
/// </summary>
public class LmExcelParam : ILmExcelParam
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public LmExcelParam() { }

    /// <summary>
    /// 出力対象のブロックリスト
    /// </summary>
    public List<int> BlockItems { get; } = new List<int>();
}
