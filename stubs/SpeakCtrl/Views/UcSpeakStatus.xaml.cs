// Stand-in for SpeakCtrl's status dialog view (code-behind).
using System.Windows.Controls;

namespace SpeakCtrl.Views
{
    public partial class UcSpeakStatus : UserControl
    {
        public UcSpeakStatus()
        {
            InitializeComponent();
        }
    }
}
