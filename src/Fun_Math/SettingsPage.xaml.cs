/*
 * Binds the settings page to the shared settings instance and copies both text boxes back into it
 * whenever either text changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using MathOps;
using Microsoft.Xna.Framework.Media;

namespace Fun_Math
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {

            DataContext = MathOps.SettingsModel.GetInstance();
            InitializeComponent();
        }


        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SettingsModel settings = SettingsModel.GetInstance();

            int res = 24;

            // TryParse sets res to 0 when it fails, so the fallback must be assigned again: "abc"
            // or an empty box gives 24.
            if (!int.TryParse(resultBox.Text, out res))
                res = 24;

            settings.FinalResult = res;
            // The include number is stored as raw text, without parsing.
            settings.IncludeNumber = this.IncludeNumber.Text;
        }
    }
}
