/*
 * Lists four arithmetic operations, Add, Sub, Mul and Div, plus a None member.
 */
namespace MathOps
{
    public enum Operand
    {
        Add,
        Sub,
        Mul,
        Div,
        None
    }
}
