/*
 * Describes a complete expression in one of two shapes. The chain shape is (Opn1 Op1 V2) Op2 V3;
 * the pair shape is Opn1 Op1 Opn2. A null Opn2 selects the chain shape, and -1 in V2, V3 or Result
 * marks a missing value. Result, ToString and IsComplete all branch on the shape, while IsSameAs
 * and IsNextSame compare two expressions and allow operand order to differ.
 */
namespace MathOps
{
    using System.Linq;

    public class OperationsResult
    {
        public Operand Op1 { get; set; }

        public Operation Opn1 { get; set; }

        public Operation Opn2 { get; set; }

        public int V2 { get; set; }

        public int V3 { get; set; }

        public Operand Op2 { get; set; }

        /// <summary>
        /// Chain example: Opn1 = 2+3, Op1 = Mul, V2 = 4, Op2 = Sub, V3 = 1 gives (5x4)-1 = 19. Pair
        /// example: Opn1 = 2+3, Op1 = Mul, Opn2 = 6-4 gives 5x2 = 10.
        /// </summary>
        public int Result
        {
            get
            {
                if (Opn1 == null) return -1;
                int o1 = Opn1.Result;
                int result;
                if (Opn2 == null)
                {
                    var opn2 = new Operation { Operand1 = o1, Op = Op1, Operand2 = V2 };
                    var opn3 = new Operation { Operand1 = opn2.Result, Op = Op2, Operand2 = V3 };
                    result = opn3.Result;
                }
                else
                {
                    int o3 = Opn2.Result;
                    var opn4 = new Operation { Operand1 = o1, Operand2 = o3, Op = Op1 };
                    result = opn4.Result;
                }

                return result;
            }
        }

        public OperationsResult()
        {
            Refresh();
        }

        /// <summary>
        /// Resets to the empty state, which the constructor also uses. The -1 values in V2 and V3
        /// are the markers IsComplete checks.
        /// </summary>
        public void Refresh()
        {
            Op1 = Operand.None;
            Op2 = Operand.None;
            Opn1 = null;
            Opn2 = null;
            V2 = -1;
            V3 = -1;
        }

        /// <summary>
        /// Brackets follow the order of evaluation. Opn1 = 2+3, Op1 = Add, V2 = 4, Op2 = Mul, V3 =
        /// 2 renders as "(2+3+4)x2". A Mul first step followed by a Sub renders as "(2+3)x4-1", and
        /// the pair shape renders as "(2+3)x(6-4)".
        /// </summary>
        public override string ToString()
        {
            string result = "";
            // If we have a * or /, and we are the first operation,
            // then wrap it in brackets.
            if (Op1 == Operand.Mul || Op1 == Operand.Div)
                result += "(" + Opn1 + ")";
            else
                result += Opn1;
            result += Operation.OpString(Op1);

            //If we have an operation then show that
            if (Opn2 != null)
                result += "(" + Opn2 + ")";
            else if (Op2 == Operand.Mul || Op2 == Operand.Div)
            {
                // If we have a * or /, and we are the second operation,
                // then wrap it in brackets.
                result = "(" + result;
                result += V2 + ")" + Operation.OpString(Op2) + V3;
            }
            else
            {
                result += V2 + Operation.OpString(Op2) + V3;
            }

            return result;
        }

        /// <summary>
        /// Opn1 must be set on this instance. The first pair of inner operations that match is
        /// taken, and IsNextSame compares what remains; for example, 2+3 then x4 matches 3+2 then
        /// x4.
        /// </summary>
        public bool IsSameAs(OperationsResult b)
        {

            if (Opn1.IsSameAs(b.Opn1))
                return IsNextSame(Opn2, b, b.Opn2);
            if (Opn1.IsSameAs(b.Opn2))
                return b.IsNextSame(b.Opn1, this, Opn2);

            if (Opn2 != null && Opn2.IsSameAs(b.Opn1))
                return IsNextSame(Opn1, b, b.Opn2);

            return false;
        }

        /// <summary>
        /// Called on the expression whose Op1 is compared, with opn1 and opn2 being the leftover
        /// parts of each side. Two leftover operations must match each other. A single leftover
        /// operation must equal b's V2 Op2 V3 in either order. With no leftover on this side, V2
        /// and V3 may be swapped but both operators must match.
        /// </summary>
        private bool IsNextSame(Operation opn1, OperationsResult b , Operation opn2)
        {
            if (opn1 != null)
            {
                if (opn2 != null)
                {
                    if (opn1.IsSameAs(opn2) && Op1 == b.Op1)
                        return true;
                }
                else
                {
                    if (((opn1.Operand1 == b.V2 && opn1.Operand2 == b.V3 ) ||
                        opn1.Operand1 == b.V3 && opn1.Operand2 == b.V2) &&
                        opn1.Op == b.Op2 && Op1 == b.Op1)
                        return true;
                }
            }
            else
            {
                if (Op1 == b.Op1 && V2 == b.V2 && Op2 == b.Op2 && V3== b.V3)
                    return true;
                if (Op1 == b.Op1 && V2 == b.V3 && Op2 == b.Op2 && V3== b.V2)
                    return true;
            }


            return false;
        }

        /// <summary>
        /// A null array places no restriction, while an empty array matches nothing because Any
        /// over no elements is false. Opn1 must be set.
        /// </summary>
        public bool Contains(Operand[] requiredOps)
        {
            if (requiredOps == null)
                return true;
            return requiredOps.Any(requiredOp => Op1 == requiredOp 
                                                 || Op2 == requiredOp 
                                                 || Opn1.Op == requiredOp 
                                                 || (Opn2 != null && Opn2.Op == requiredOp));
        }

        /// <summary>
        /// Checks only the inner operations, not the overall Result, so (2-5)x4+20 counts as
        /// negative.
        /// </summary>
        public bool HasNegativeResults()
        {
            return (Opn1.Result < 0  ||(Opn2 != null && Opn2.Result < 0));
        }

        /// <summary>
        /// An expression is complete when Opn1, Opn2 and Op1 are all set, or when Opn1 is set along
        /// with Op1, Op2, V2 and V3. The -1 markers left by Refresh count as unset.
        /// </summary>
        public bool IsComplete()
        {
            if (Opn1 != null && Opn2 != null && Op1 != Operand.None)
                return true;
            return (Opn1 != null &&  V2 != -1 && V3 != -1 && Op2 != Operand.None && Op1 != Operand.None);
        }
    }
}
