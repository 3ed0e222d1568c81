// Stand-in for the StepbarUserControl step bar control: ItemsSource takes the step items (IStepItem) to list.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace StepbarUserControl
{
    public partial class Stepbar : UserControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(Stepbar));

        public Stepbar()
        {
            InitializeComponent();
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }
}
