/*
 * Searches for ways to combine four integers with addition, subtraction, multiplication and exact
 * division to reach a target. The public GetResults tries all 24 orderings of the numbers and, for
 * each ordering, builds every expression of two fixed shapes. It keeps the expressions that hit
 * the target, contain the required operators and have no negative intermediate values, and it
 * drops any that IsSameAs matches to one already kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace MathOps
{
    public class Solutions
    {
        public static List<OperationsResult> GetResults(int v1, int v2, int v3, int v4, int result, Operand[] requiredOps = null)
        {
            List<OperationsResult> res = new List<OperationsResult>();
            // Orderings take the place of other bracketings: only the two shapes in the private
            // GetResults are built, so placing each number in each position is what covers the
            // rest.
            var perms = GetPermutations(v1, v2, v3, v4);
            foreach (int[] perm in perms)
            {

                res.AddRange(GetResults(perm[0], perm[1], perm[2], perm[3]));
            }
            List<OperationsResult> validRes = new List<OperationsResult>();

            foreach (OperationsResult r in res)
            {

                // The duplicate check scans everything kept so far, so its cost grows with the
                // square of the number of matches.
                if (r.Result == result && r.Contains(requiredOps) && !r.HasNegativeResults())
                {
                    bool add = true;
                    foreach (OperationsResult v in validRes)
                    {
                        if (v.IsSameAs(r))
                        {
                            add = false;
                            break;
                        }
                    }
                    if (add)
                        validRes.Add(r);

                }
                else if (r.Result == result && !r.Contains(requiredOps))
                {
                    // Any expression that reaches the target without the required operators clears
                    // everything found so far and ends the search. A puzzle that can be solved
                    // without those operators therefore returns an empty list.
                    validRes.Clear();
                    break;
                }

            }

            return validRes;
        }

        /// <summary>
        /// Builds two shapes for a fixed ordering: (v1 op v2) op (v3 op v4), and ((v1 op v2) op v3)
        /// op v4.
        /// </summary>
        private static IEnumerable<OperationsResult> GetResults(int v1, int v2, int v3, int v4)
        {
            List<OperationsResult> res = new List<OperationsResult>();
            var ops1 = GetOperations(v1, v2);
            var ops2 = GetOperations(v3, v4);

            foreach (var op1 in ops1)
            {
                //Solutions of the type ( (v1op1v2)op2(v3op3v4))
                foreach (var op2 in ops2)
                {


                    // Combines the two pair results, so Opn1, Opn2 and the joining operator
                    // together describe the whole expression.
                    var ops = GetOperations(op1.Result, op2.Result);

                    res.AddRange(ops.Select((combinedOperation) =>
                    {
                        return new OperationsResult
                        {

                            Opn1 = op1,
                            Opn2 = op2,
                            Op1 = combinedOperation.Op,
                        };
                    }));
                }

                //Solutions of the type ( ((v1op1v2)op2v3)op3v4
                var opsWithV3 = GetOperations(op1.Result, v3);

                foreach (var op2 in opsWithV3)
                {
                    var opsWithV4 = GetOperations(op2.Result, v4);

                    foreach (var op3 in opsWithV4)
                    {
                        // v3 and v4 are stored as V2 and V3, next to the operators that apply
                        // them.
                        res.Add(new OperationsResult
                        {
                            Opn1 = op1,
                            Op1 = op2.Op,
                            V2 = v3,
                            Op2 = op3.Op,
                            V3 = v4,
                        });
                    }

                }

            }
            return res;
        }


        private static IEnumerable<Operation> GetOperations(int v1, int v2)
        {

            List<Operation> ops = new List<Operation>()
            {
                            new Operation{Operand1 =v1, Operand2=v2,Op=Operand.Add},
                            new Operation{Operand1 =v1, Operand2=v2,Op=Operand.Sub},
                            new Operation{Operand1 =v1, Operand2=v2,Op=Operand.Mul}
            };
            // The zero check runs first, so % never divides by zero. Division is offered only when
            // exact: 8 and 2 give four operations, while 7 and 2 give three.
            if (v2 != 0 && v1 % v2 == 0)
                ops.Add(new Operation { Operand1 = v1, Operand2 = v2, Op = Operand.Div });



            return ops;
        }

        private static IEnumerable<int[]> GetPermutations(int v1, int v2, int v3, int v4)
        {

            // Repeated input values produce repeated orderings; for 3, 3, 8, 8 these yield
            // duplicate expressions, which the IsSameAs check later removes.
            int[][] perms = new int[][]
            {
                new int[]{v1,v2,v3,v4},new int[]{v1,v2,v4,v3},
                new int[]{v1,v3,v2,v4},new int[]{v1,v3,v4,v2},
                new int[]{v1,v4,v2,v3},new int[]{v1,v4,v3,v2},
                new int[]{v2,v1,v3,v4},new int[]{v2,v1,v4,v3},
                new int[]{v2,v3,v1,v4},new int[]{v2,v3,v4,v1},
                new int[]{v2,v4,v1,v3},new int[]{v2,v4,v3,v1},
                new int[]{v3,v1,v2,v4},new int[]{v3,v1,v4,v2},
                new int[]{v3,v2,v1,v4},new int[]{v3,v2,v4,v1},
                new int[]{v3,v4,v1,v2},new int[]{v3,v4,v2,v1},
                new int[]{v4,v1,v2,v3},new int[]{v4,v1,v3,v2},
                new int[]{v4,v2,v1,v3},new int[]{v4,v2,v3,v1},
                new int[]{v4,v3,v2,v1},new int[]{v4,v3,v1,v2}
            };
            return perms;
        }
    }



}
