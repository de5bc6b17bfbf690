/*
 * Represents one step the player builds: two SolutionInput slots, an operator string that starts
 * empty, and a non-custom GameInput showing the step's result. Only Op raises change
 * notifications; replacing the slot or result objects does not.
 */
namespace Fun_Math
{
    using MathOps;
    using MVVMHelpers;

    public class IntermediateSolution : NotificationObject
    {
        public IntermediateSolution()
        {
            Input1 = new SolutionInput();
            Input2 = new SolutionInput();
            Op = Operation.OpString(Operand.None);
            Result = new GameInput(false);
        }

        public SolutionInput Input1 { get; set; }
        public SolutionInput Input2 { get; set; }
        private string _op;
        public string Op
        {
            get { return _op; }
            set
            {
                _op = value;
                RaisePropertyChanged(() => Op);
            }
        }
        public GameInput Result { get; set; }


        /// <summary>
        /// Clears both slots and the result text but leaves Op unchanged.
        /// </summary>
        public void Refresh()
        {
            Input1.GameInput = null;
            Input2.GameInput = null;
            Result.Input = string.Empty;
        }
        public SettingsModel Settings
        {
            get { return SettingsModel.GetInstance(); }
        }

    }
}
