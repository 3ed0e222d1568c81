// Stand-in for StepbarUserControl.Models.StepStateType: the state of one step of the step bar.
namespace StepbarUserControl.Models
{
    public enum StepStateType
    {
        Unworked,
        Active,
        Worked
    }
}
