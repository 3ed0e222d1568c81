/*
 * Player info dialog: edits the IPlayerInfo passed under "PlayerInfo" (see InfoDialogViewModelBase).
 */
using LMAppModels.Models;

namespace LMAppDialog.ViewModels
{
    public class UcPlayerInfoViewModel : InfoDialogViewModelBase<IPlayerInfo>
    {
        public UcPlayerInfoViewModel() : base(nameof(PlayerInfo), p => p.ValidateProperties()) { }

        public IPlayerInfo PlayerInfo => Item;
    }
}
