/*
 * Declares a generator with a Generate action and four read-only integer values.
 */
using System.Windows;

namespace MathOps
{
    public interface IProblemGenerator
    {
        void Generate();
        int Value1 { get; }
        int Value2 { get; }
        int Value3 { get; }
        int Value4 { get; }
    }
}
