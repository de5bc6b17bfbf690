/*
 * Configures a generator whose five SetParameters arguments all take the saved target result and
 * which requires Mul and Div.
 */
namespace MathOps
{
    public class AdvancedGenerator : BaseGenerator
    {
        public AdvancedGenerator()
        {
            var settings = SettingsModel.GetInstance();
            var finalResult = settings.FinalResult;

            SetParameters(finalResult,
                finalResult,
                finalResult,
                finalResult,
                finalResult);

            RequiredOps = new[]{Operand.Mul,Operand.Div};
        }
    }
}
