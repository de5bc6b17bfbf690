/*
 * Reads the final result from settings and passes it to SetParameters with four values 14 to 17
 * below it; 24 gives 24, 10, 9, 8, 7.
 */
namespace MathOps
{
    public class EasyGenerator : BaseGenerator
    {

        public EasyGenerator()
        {
            SettingsModel settings = SettingsModel.GetInstance();
            int res = settings.FinalResult;
            SetParameters(res, res - 14, res - 15, res - 16,
                res - 17);
        }
    }
}
