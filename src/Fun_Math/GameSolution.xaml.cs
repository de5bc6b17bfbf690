/*
 * Shows the solution screen bound to the shared game model's solution. A click on the selected
 * operation button clears it by sending "none".
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace Fun_Math
{
    public partial class GameSolution : PhoneApplicationPage
    {
        public GameSolution()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            DataContext =  GlobalModels.GameModel.Solution;
        }

        private void MathOpClick(object sender, RoutedEventArgs e)
        {
                var mathOp = sender as MathOpButton;
                if (mathOp == null) return;

                var opString = mathOp.Op;

                // Ordinal match against the current op makes the button a toggle: a second click
                // deselects.
                if (string.CompareOrdinal(opString, GlobalModels.GameModel.Solution.Op) == 0)
                    opString = "none";

                GlobalModels.GameModel.Solution.OpClick(opString);
        }
    }
}
