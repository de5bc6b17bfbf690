/*
 * Builds a user's solution step by step from the game's numbers. Clicking inputs fills Input1,
 * then Input2 once an operation is chosen, and the Op or input changes run RefreshSolution.
 * RefreshSolution computes Result, reports success when every input is used, both intermediate
 * results are consumed and Result equals FinalResult, and otherwise stores the step in
 * TransientResult1 or TransientResult2. That resets the inputs and op and clicks the new result,
 * so it can feed the next step.
 */
using System;
using MathOps;
using System.Windows;

namespace Fun_Math
{
    public class SolutionModel : MVVMHelpers.NotificationObject
    {
        private string _op;
        public SolutionModel(GameModel gameModel)
        {
            // GameModel must be set first: assigning Op below runs RefreshSolution, which reads
            // GameModel.AllInputsUsed, so a null gameModel fails there.
            GameModel = gameModel;
            
            Input1 = new SolutionInput();
            Input2 = new SolutionInput();

            TransientResult1 = new IntermediateSolution();
            TransientResult2 = new IntermediateSolution();

            TransientResult1.Result.Click += GameInputClick;
            TransientResult2.Result.Click += GameInputClick;

            Input1.InputChanged += InputChanged;
            Input2.InputChanged += InputChanged;

            // Op is assigned last because its setter refreshes and needs both inputs and both
            // intermediate results to exist.
            Op = Operation.OpString(Operand.None);
        }

        public SettingsModel Settings
        {
            get { return SettingsModel.GetInstance(); }
        }

        public bool IsOpEnabled
        {
            get { return Operation.IsOpNone(Op) == false; }
        }


        private GameModel GameModel { get; set; }

        /// <summary>
        /// Empty unless both inputs and an op are set; e.g. inputs 3 and 8 with Mul give "24". The
        /// operands are parsed from each input's Input text.
        /// </summary>
        public string Result
        {
            get
            {
                if (Input1.GameInput != null && Input2.GameInput != null &&
                    Operation.IsOpNone(Op) == false)
                {
                    var op = new Operation
                                 {
                                     Operand1 = int.Parse(Input1.Input),
                                     Operand2 = int.Parse(Input2.Input),
                                     Op = Operation.StringToOp(Op)
                                 };

                    return op.Result.ToString();
                }

                return string.Empty;
            }
        }
       
        private void InputChanged(object sender, EventArgs e)
        {
            RefreshSolution();
        }

        private void RefreshSolution()
        {
            RaisePropertyChanged(() => Result);

            var resultInt = -1;
            var resultIsValid = int.TryParse(Result, out resultInt);

            // The success check runs before any intermediate result is stored, so the final step
            // never becomes a transient result.
            if (GameModel.AllInputsUsed && 
                TransientResult1.Result.IsEnabled == false &&
                TransientResult2.Result.IsEnabled == false)
            {
                if (resultIsValid && resultInt == SettingsModel.GetInstance().FinalResult)
                {
                    MessageBox.Show("Correct");
                    GameModel.Solved();
                    return;
                }
            }

            if (!string.IsNullOrEmpty(Result))
            {

                // A slot is used when it is empty or when one of the current inputs is that slot's
                // own result, so chaining from TransientResult1 overwrites it instead of taking
                // slot 2.
                if (TransientResult1.Input1.GameInput == null ||
                        Input1.GameInput == TransientResult1.Result ||
                        Input2.GameInput == TransientResult1.Result)
                {
                    UpdateTransientResult(TransientResult1);
      
                }
                else if (TransientResult2.Input1.GameInput == null ||
                            Input1.GameInput == TransientResult2.Result ||
                            Input2.GameInput == TransientResult2.Result)
                {
                    UpdateTransientResult(TransientResult2);
                }
            }
        }

        /// <summary>
        /// Clicked comes after both inputs and the op are cleared; GameInputClick, wired to this
        /// Result's Click, puts a clicked input into an empty Input1. Clearing Op reruns
        /// RefreshSolution, but with no op Result is empty, so that nested call neither reports
        /// success nor stores another step.
        /// </summary>
        private void UpdateTransientResult(IntermediateSolution transientResult)
        {
            transientResult.Op = Op;
            transientResult.Result.Input = Result;
            transientResult.Input1.GameInput = Input1.GameInput;
            transientResult.Input2.GameInput = Input2.GameInput;
            transientResult.Result.IsEnabled = true;
            Input1.GameInput = null;
            Input2.GameInput = null;
            Op = Operation.OpString(Operand.None);
            transientResult.Result.Clicked();
        }

        public SolutionInput Input1 { get; set; }
        public SolutionInput Input2 { get; set; }

        public IntermediateSolution TransientResult1 { get; set; }
        public IntermediateSolution TransientResult2 { get; set; }

        public string Op
        {
            get { return _op; }
            set 
            { 
                _op = value;
                RaisePropertyChanged(() => Op);
                RaisePropertyChanged(() => IsOpEnabled);
                RefreshSolution();                
            }
        }

        /// <summary>
        /// Until an op is chosen, a click replaces Input1 and re-enables the one it displaces.
        /// After that a click fills Input2 once; later clicks are ignored.
        /// </summary>
        public void GameInputClick(object sender, EventArgs e)
        {
            var gameInput = sender as GameInput;
           
            if (Input1.GameInput == null || 
                Operation.IsOpNone(Op))
            {
                if (Input1.GameInput != null)
                {
                    Input1.GameInput.IsEnabled = true;
                }

                Input1.GameInput = gameInput;
                return;
            }

            if (Input2.GameInput == null)
            {
                
                if (Operation.StringToOp(Op) == Operand.Div)
                {
                    int op1;
                    int op2;
                    var op1OK = int.TryParse(Input1.GameInput.Input, out op1);
                    var op2OK = int.TryParse(gameInput.Input, out op2);

                    // Division must be exact: 7 by 2 leaves 1 and is refused. The op2 == 0 test
                    // comes first, so the || stops before a modulo by zero. If either text fails
                    // to parse, the division is allowed.
                    if (op1OK && op2OK && (op2 == 0 || op1 % op2 != 0))
                    {
                        MessageBox.Show(Input1.GameInput.Input + " is not divisible by " + gameInput.Input + ".");
                        return;
                    }
                }
                Input2.GameInput = gameInput;
                return;
            }
        }

        /// <summary>
        /// Full reset for a new problem: inputs, both intermediate results and the op.
        /// RefreshTransientResults below clears only the intermediate results.
        /// </summary>
        public void Refresh()
        {

            Input1.GameInput = null;
            Input2.GameInput = null;

            TransientResult1.Refresh();
            TransientResult2.Refresh();

            Op = Operation.OpString(Operand.None);

            RaisePropertyChanged(() => Op);   
        }

        public void RefreshTransientResults()
        {
            TransientResult1.Refresh();
            TransientResult2.Refresh();
        }

        public void OpClick(string opString)
        {
            // The Op setter already raises change notifications and reruns RefreshSolution.
            Op = opString;
            RefreshSolution();
        }
    }
}
