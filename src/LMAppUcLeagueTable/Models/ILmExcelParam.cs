/*
 * Carries the block numbers to export, one worksheet per block.
 */
namespace LMAppUcLeagueTable.Models {
    public interface ILmExcelParam {
        List<int> BlockItems { get; }
    }
}
