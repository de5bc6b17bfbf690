/*
 * Hosts one puzzle board. The constructor creates a GameModel bound to this control, publishes it
 * through GlobalModels.GameModel and makes it the DataContext, and each button handler then
 * forwards to that model. Number buttons carry a GameInput and solution slots carry a
 * SolutionInput as their DataContext, and the handlers use these to move numbers between board and
 * slots. Setting ProblemGenerator or IsCustom pushes the change into the model, so Model must
 * already exist; the constructor ensures that.
 */
namespace Fun_Math
{
    using System.Windows;
    using System.Windows.Controls;
    using MathOps;

    public partial class GameContol : UserControl
    {
        public GameContol()
        {
            InitializeComponent();

            // The model is created after InitializeComponent and given this control. Storing it in
            // GlobalModels lets code elsewhere reach this board's model.
            Model = new GameModel(this);
            GlobalModels.GameModel = Model;
            DataContext = Model;
        }

        public GameModel Model { get; set; }

        private MathOps.IProblemGenerator _problemGenerator;
        public static readonly DependencyProperty IsCustomProperty =
            DependencyProperty.Register("IsCustom", typeof (bool), typeof (GameContol), null);

        /// <summary>
        /// Assigning a generator immediately calls RefreshProblem, which asks the model for a new
        /// problem.
        /// </summary>
        public IProblemGenerator ProblemGenerator
        {
            get { return _problemGenerator; }
            set
            {
                _problemGenerator = value;
                RefreshProblem(null, null);
            }
        }


        private void SolveIt(object sender, RoutedEventArgs e)
        {
            Model.SolveItCommand.Execute();
        }

        private void Hint(object sender, RoutedEventArgs e)
        {
            Model.Hint();
        }

        private void RefreshProblem(object sender, RoutedEventArgs e)
        {
            Model.RefreshProblem();
        }

        private void RefreshSolution(object sender, RoutedEventArgs e)
        {
            Model.RefreshSolution();
        }

        /// <summary>
        /// Senders that are not buttons, and buttons whose DataContext is not a GameInput, are
        /// ignored.
        /// </summary>
        private void OnGameInputClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            var inputState = button.DataContext as GameInput;
            if (inputState != null)
                inputState.Clicked();
        }

        /// <summary>
        /// The setter writes the dependency property and then copies the value into the model. A
        /// value set through binding or a direct SetValue call bypasses this CLR setter and does
        /// not reach Model.
        /// </summary>
        public bool IsCustom
        {
            get { return (bool) GetValue(IsCustomProperty); }
            set
            {
                SetValue(IsCustomProperty, value);
                Model.IsCustom = value;
            }
        }


        /// <summary>
        /// Tapping a filled solution slot empties it. The number it held is re-enabled on the
        /// board, then the slot's link is cleared; the GameInput must be read before it is set to
        /// null.
        /// </summary>
        private void SolnInputClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            var inputState = button.DataContext as SolutionInput;
            if (inputState != null)
            {
                if (inputState.GameInput != null)
                    inputState.GameInput.IsEnabled = true;
                inputState.GameInput = null;
            }
        }


        private void ToggleEditMode(object sender, RoutedEventArgs e)
        {
            Model.ToggleEditMode();
        }

        private void OpClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;
            var op = button.Content as string;
            if (op == null) return;
            Model.OpClick(op);
        }

        /// <summary>
        /// The OK/Cancel prompt appears only when ShowHidePhotoConfirmation is true, and a null
        /// setting counts as false. Without a prompt the result stays OK, so the photo is hidden at
        /// once.
        /// </summary>
        private void DeletePhoto(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.OK;
            if (SettingsModel.GetInstance().ShowHidePhotoConfirmation ?? false)
            {
                result = MessageBox.Show("Are you sure you don't want to see this photo anymore? Please go to the settings page if you don't want to see this confirmation anymore.",
                                "Hide this photo", MessageBoxButton.OKCancel);
            }
            if (result == MessageBoxResult.OK)
                Model.DeleteCurrentPhoto();
        }

        /// <summary>
        /// Uses the same ShowHidePhotoConfirmation setting as the photo prompt to decide whether to
        /// ask before removing the current song.
        /// </summary>
        private void DeleteSong(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBoxResult.OK;
            if (SettingsModel.GetInstance().ShowHidePhotoConfirmation ?? false)
            {
                result = MessageBox.Show("Are you sure you don't want to listen to this song anymore? Please go to the settings page if you don't want to see this confirmation anymore.",
                                "Don't play this song", MessageBoxButton.OKCancel);
            }
            if (result == MessageBoxResult.OK)
                Model.DeleteCurrentSong();
        }

        private void SkipSong(object sender, RoutedEventArgs e)
        {
            Model.SkipSong();
        }

        private void Mute(object sender, RoutedEventArgs e)
        {
            Model.Mute();
        }

        /// <summary>
        /// Tapping an operator slot clears it by setting its content to the string for
        /// Operand.None, which Operation.OpString returns as an empty string.
        /// </summary>
        private void SolnOpClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;
            button.Content = Operation.OpString(Operand.None);
        }
    }
}
