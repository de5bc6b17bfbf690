/*
 * Holds a problem generator's tuning values, the operations it must use and the four usable
 * operations. NotUsed derives the complement of RequiredOps from Usable.
 */
using System.Linq;

namespace MathOps
{
    public partial class BaseGenerator
    {
        #region Properties

        public int NumOperands { get; set; }

        public int EasyBase { get; set; }

        public int EasyExponent { get; set; }

        public int EasyAddition { get; set; }

        public int EasySubtraction { get; set; }

        public int EasyMultiplication { get; set; }

        public int EasyDivision { get; set; }


        public Operand[] RequiredOps { get; set; }

        /// <summary>
        /// Returns the usable operations missing from RequiredOps; with two required ops the two
        /// slots hold the other two, and with none required they hold Add and Div.
        /// </summary>
        public Operand[] NotUsed
        {
            get
            {
                var _notUsed = new Operand[2];

                // RequiredOps must be set, since Contains runs on it; with one required op such as
                // Add, the slots hold Sub and Div.
                var used = Usable.Where(op => RequiredOps.Contains(op));
                _notUsed[0] = Usable.FirstOrDefault(op => !used.Contains(op));
                _notUsed[1] = Usable.LastOrDefault(op => !used.Contains(op));

                return _notUsed;
            }
        }

        public Operand[] Usable 
        { 
            get
            {
                // Each get returns a new array in the order Add, Sub, Mul, Div; that order decides
                // which ops NotUsed picks first and last.
                return
                    new[]
                            {
                                Operand.Add,
                                Operand.Sub,
                                Operand.Mul,
                                Operand.Div
                            };
            }
        }

        public int FinalResult { get; set; }

        public bool SingleResult { get; set; }

        #endregion
    }
}
