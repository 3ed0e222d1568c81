/*
 * Holds a width and height as bindable properties; each setter goes through
 * BindableBase.SetProperty, which raises change notification when the value changes.
 */
namespace LMAppUcLeagueTable.Models {
    public class TableSize : BindableBase {

        public TableSize() {
        }
        public TableSize(double width, double height) {
            Width = width;
            Height = height;
        }
        private double width;
        public double Width {
            get => width;
            set => SetProperty(ref width, value);
        }
        private double height;
        public double Height {
            get => height;
            set => SetProperty(ref height, value);
        }
    }
}
