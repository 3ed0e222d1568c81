/*
 * Shares a block ID, a team-data flag and an order number between views. Each change notifies on
 * its own, so a listener may see one property updated before the others.
 */
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class LeagueTableSync : BindableBase
  {
    private int blockID;
    public int BlockID
    {
      get { return blockID; }
      set
      {
        SetProperty(ref blockID, value);
      }
    }

    private bool teamDataFlg;
    public bool TeamDataFlg
    {
      get { return teamDataFlg; }
      set
      {
        SetProperty(ref teamDataFlg, value);
      }
    }

    private int orderNum;
    public int OrderNum
    {
      get { return orderNum; }
      set
      {
        SetProperty(ref orderNum, value);
      }
    }
  }
}
