/*
 * Picks four random numbers for a puzzle and retries until Solutions.GetResults finds at least one
 * way to combine them into the target result using RequiredOps. A numeric IncludeNumber setting
 * fixes Value4 instead of drawing it at random. The Random instance is created on first use and
 * reused across calls.
 */
using System;

namespace MathOps
{
    public partial class BaseGenerator : IProblemGenerator
    {
        private int _result;
        private int _range1;
        private int _range2;
        private int _range3;
        private int _range4;

        private const int minValue = 4;

        /// <summary>
        /// Each argument is raised to at least 4. For example, SetParameters(2, 10, 3, 20, 1)
        /// stores 4, 10, 4, 20, 4.
        /// </summary>
        protected void SetParameters(int result, int range1, int range2, int range3, int range4)
        {
            _result = Math.Max(result, minValue);
            _range1 = Math.Max(range1, minValue);
            _range2 = Math.Max(range2, minValue);
            _range3 = Math.Max(range3, minValue);
            _range4 = Math.Max(range4, minValue);
        }

        public void Generate()
        {
            Random random = Random;
            string includeNumber;
            bool successParsed;
            int number;
            System.Collections.Generic.List<OperationsResult> results;
            do
            {
                includeNumber = SettingsModel.GetInstance().IncludeNumber;
                successParsed = false;
                // The 9 is only an initial value: TryParse overwrites number. When the setting is
                // empty, successParsed stays false and the random draw is used instead.
                number = 9;
                if (!String.IsNullOrEmpty(includeNumber))
                    successParsed = Int32.TryParse(includeNumber, out number);

                // Random.Next excludes its upper bound, so a range of 10 yields values 1 to 9. The
                // IncludeNumber setting is re-read on every attempt.
                Value4 = successParsed ? number : random.Next(1, _range4);
                Value2 = random.Next(1, _range2);
                Value3 = random.Next(1, _range3);
                Value1 = random.Next(1, _range1);

                results = Solutions.GetResults(Value1, Value2, Value3, Value4, _result, RequiredOps);
            } while (results.Count <= 0);
        }

        private Random _random;
        private Random Random
        {
            get { return _random ?? (_random = new Random()); }
        }

        public int Value1 { get; private set; }

        public int Value2 { get; private set; }

        public int Value3 { get; private set; }

        public int Value4 { get; private set; }
    }
}
