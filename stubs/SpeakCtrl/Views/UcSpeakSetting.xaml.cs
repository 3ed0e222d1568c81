// Stand-in for SpeakCtrl's settings dialog view (code-behind).
using System.Windows.Controls;

namespace SpeakCtrl.Views
{
    public partial class UcSpeakSetting : UserControl
    {
        public UcSpeakSetting()
        {
            InitializeComponent();
        }
    }
}
