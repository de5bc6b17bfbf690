/*
 * Shows help text built from the current settings. The page binds to itself, and HelpText puts the
 * settings' final result into fixed instructions, so the text follows whatever target the settings
 * page last stored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using MathOps;

namespace Fun_Math
{
    public partial class HelpPage : PhoneApplicationPage
    {
        public HelpPage()
        {
            InitializeComponent();
            // Binding to the page itself lets the markup read HelpText.
            DataContext = this;
        }

        public string HelpText
        {
            get
            {
                // The string is rebuilt on every get, so a changed FinalResult appears the next
                // time the binding reads it.
                return "Use each number once and only once to get a final result of " + SettingsModel.GetInstance().FinalResult.ToString() + ".\r\n\r\nGo to settings page to change the desired final result. Use a bigger number for harder challenges.\r\n\r\nTo practice facts with a particular number, specify that number as the include number on the settings page.\r\nYou can also chose to use pictures on the phone as background and have music on the phone play while playing the game. \r\n\r\nClick on ? to get hints.\r\n\r\nClick on check mark to see the solution.";
            }
        }

    }
}
