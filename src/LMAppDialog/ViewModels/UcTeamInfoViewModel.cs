/*
 * Team info dialog: edits the ITeamInfo passed under "TeamInfo" (see InfoDialogViewModelBase).
 */
using LMAppModels.Models;

namespace LMAppDialog.ViewModels
{
    public class UcTeamInfoViewModel : InfoDialogViewModelBase<ITeamInfo>
    {
        public UcTeamInfoViewModel() : base(nameof(TeamInfo), t => t.ValidateProperties()) { }

        public ITeamInfo TeamInfo => Item;
    }
}
