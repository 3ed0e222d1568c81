/*
 * Works as a trigger: setting DataSync to true notifies listeners, and then it falls back to
 * false.
 */
using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class PlayerDataSync : BindableBase, IPlayerDataSync
  {
    private bool dataSync = false;
    public bool DataSync
    {
      get { return dataSync; }
      set
      {
        SetProperty(ref dataSync, value);
        dataSync = false;
      }
    }
  }

}
