namespace Fun_Math
{
    using System.Windows.Controls;

    /// <summary>
    /// An operator button of the GameSolution page; Op is the operator it chooses.
    /// </summary>
    public class MathOpButton : Button
    {
        public string Op { get; set; }
    }
}
