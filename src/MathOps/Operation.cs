/*
 * One binary arithmetic step on two integers, plus conversion between Operand values and the
 * operator symbols shown to the player. Result evaluates the step, ToString renders it, and
 * IsSameAs treats addition and multiplication as commutative when comparing two steps.
 */
namespace MathOps
{
    using System;

    public class Operation
    {
        public Int32 Operand1 { get; set; }

        public Int32 Operand2 { get; set; }

        public Operand Op { get; set; }

        /// <summary>
        /// Uses C# integer arithmetic. Division truncates, so 7/2 gives 3, and a zero Operand2
        /// makes Div throw DivideByZeroException. None and unknown operators give -1.
        /// </summary>
        public int Result
        {
            get
            {
                switch (Op)
                {
                    case Operand.Add:
                        return Operand1 + Operand2;

                    case Operand.Sub:
                        return Operand1 - Operand2;

                    case Operand.Mul:
                        return Operand1 * Operand2;

                    case Operand.Div:
                        return Operand1 / Operand2;

                    case Operand.None:
                    default:
                        return -1;
                }
            }
        }

        private const string AddString = "+";
        private const string SubString = "-";
        /// <summary>
        /// Multiplication is shown as the letter x, so StringToOp recognises "x" but not "*".
        /// </summary>
        private const string MulString = "x";
        private const string DivString = "/";
        private const string NoOpString = "";

        /// <summary>
        /// No spaces are inserted: 3, Mul and 4 render as "3x4".
        /// </summary>
        public override string ToString()
        {
            string result = Operand1 + OpString(Op) + Operand2;
            return result;
        }

        /// <summary>
        /// 3+4 matches 4+3 and 2x5 matches 5x2, but 4-3 does not match 3-4, because only Add and
        /// Mul may swap their operands.
        /// </summary>
        public bool IsSameAs(Operation b)
        {
            if (b == null)
                return false;

            if (Op != b.Op)
                return false;

            if (Operand1 == b.Operand1 && Operand2 == b.Operand2)
                return true;

            if ((Op == Operand.Mul || Op == Operand.Add) && Operand1 == b.Operand2 && Operand2 == b.Operand1)
                return true;
            return false;
        }

        public static string OpString(Operand operand)
        {
            switch (operand)
            {
                case Operand.Add:
                    return AddString;
                case Operand.Sub:
                    return SubString;
                case Operand.Mul:
                    return MulString;
                case Operand.Div:
                    return DivString;
                default:
                    return NoOpString;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; null and any unrecognised string map to
        /// Operand.None.
        /// </summary>
        public static Operand StringToOp(string opString)
        {
            if (opString == null)
                return Operand.None;
            if (opString.Equals(AddString))
                return Operand.Add;
            if (opString.Equals(SubString))
                return Operand.Sub;
            if (opString.Equals(MulString))
                return Operand.Mul;
            if (opString.Equals(DivString))
                return Operand.Div;

            return Operand.None;
        }

        public static bool IsOpNone(string op)
        {
            return StringToOp(op) == Operand.None;
        }
    }
}
