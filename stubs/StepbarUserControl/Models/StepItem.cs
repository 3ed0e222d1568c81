// Stand-in for StepbarUserControl.Models.StepItem: a step with its caption; a state change is announced so the bar repaints.
using System.ComponentModel;

namespace StepbarUserControl.Models
{
    public class StepItem : IStepItem, INotifyPropertyChanged
    {
        private StepStateType state;

        public StepItem(string content, StepStateType state = StepStateType.Unworked)
        {
            Content = content;
            this.state = state;
        }

        public string Content { get; }

        public StepStateType State
        {
            get => state;
            set
            {
                if (state == value) return;
                state = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(State)));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
