namespace BRAVIRIA.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>Displays a single roster shift and lets the user confirm it.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShiftItemView : ContentView
    {
        /// <summary>Initializes a new instance of the <see cref="ShiftItemView"/> class.</summary>
        public ShiftItemView()
        {
            // Builds the controls from ShiftItemView.xaml; without this call the card shows
            // nothing.
            InitializeComponent();
        }
    }
}
