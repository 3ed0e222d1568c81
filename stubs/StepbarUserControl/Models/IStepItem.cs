// Stand-in for StepbarUserControl.Models.IStepItem: one step of the step bar, whose state the program sets.
namespace StepbarUserControl.Models
{
    public interface IStepItem
    {
        StepStateType State { get; set; }
    }
}
