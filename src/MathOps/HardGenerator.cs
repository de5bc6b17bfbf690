/*
 * Makes hard problems from the settings' final result, giving SetParameters the values 15, 10 and
 * 5 below it, and requires Mul and Div.
 */
namespace MathOps
{
    public class HardGenerator : BaseGenerator
    {
        public HardGenerator()
        {
            SettingsModel setModel = SettingsModel.GetInstance();
            int result = setModel.FinalResult;

            SetParameters(result, result - 15, result - 10, result - 5, result);
            RequiredOps = new[] { Operand.Mul, Operand.Div };
        }
    }
}
