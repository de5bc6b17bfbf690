/*
 * Forwards a button click to the GameInput bound as this control's DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using MathOps;

namespace Fun_Math
{
    public partial class NumberOp : UserControl
    {
        public NumberOp()
        {
            InitializeComponent();
        }

        private void OnGameInputClick(object sender, RoutedEventArgs e)
        {
            // The click is ignored when the DataContext is not a GameInput.
            GameInput gameInput = this.DataContext as GameInput;
            if (gameInput != null)
                gameInput.Clicked();
        }
    }
}
