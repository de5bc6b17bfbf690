/*
 * Runs one game screen from the console. The first argument picks the problem generator and builds
 * the game control, then each line of standard input is read as tap words and the screen is
 * printed after the line. The model is read once, after IsCustom is set, and every later tap and
 * print works on that same instance. End of input ends the run with exit code 0. An unknown level
 * ends it with 2 before any input is read.
 */
namespace Play
{
    using System;
    using System.Linq;
    using Fun_Math;
    using MathOps;

    /// <summary>
    /// Does the phone's part for one game screen: makes the game control as the level's page does,
    /// then reads taps from standard input and prints the screen after each line. Message boxes
    /// print themselves as they are shown.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no argument the level is easy; for example "Play hard" gives a HardGenerator.
            var level = args.Length > 0 ? args[0] : "easy";
            var gameControl = new GameContol();
            switch (level)
            {
                case "easy":
                    gameControl.ProblemGenerator = new EasyGenerator();
                    break;
                case "hard":
                    gameControl.ProblemGenerator = new HardGenerator();
                    break;
                case "advanced":
                    gameControl.ProblemGenerator = new AdvancedGenerator();
                    break;
                // Custom leaves ProblemGenerator unset; only IsCustom, set below, marks this
                // level.
                case "custom":
                    break;
                default:
                    Console.Error.WriteLine("usage: Play easy|hard|advanced|custom");
                    return 2;
            }
            // In every case IsCustom is set after ProblemGenerator, and Model is read only after
            // both.
            gameControl.IsCustom = level == "custom";

            var model = gameControl.Model;
            Print(model);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < words.Length; i++)
                {
                    switch (words[i])
                    {
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                            // Tap checks IsEnabled, so tapping a tile that is already used does
                            // nothing.
                            Tap(Tile(model, words[i]));
                            break;
                        case "r1":
                            // r1 and r2 tap the result of an intermediate step, so that result can
                            // be used as an input in the same way as a tile.
                            Tap(model.Solution.TransientResult1.Result);
                            break;
                        case "r2":
                            Tap(model.Solution.TransientResult2.Result);
                            break;
                        case "+":
                        case "-":
                        case "x":
                        case "/":
                            model.OpClick(words[i]);
                            break;
                        case "hint":
                            model.Hint();
                            break;
                        case "solve":
                            model.SolveItCommand.Execute();
                            break;
                        case "new":
                            model.RefreshProblem();
                            break;
                        case "clear":
                            model.RefreshSolution();
                            break;
                        case "edit":
                            model.ToggleEditMode();
                            break;
                        case "type":
                            // The type command needs two more words, a tile number and its new
                            // text: "type 3 7" sets tile 3 to "7" while it is in edit mode. With
                            // too few words, or a tile word outside 1-4, tile is null and the
                            // usage message is printed.
                            var tile = i + 2 < words.Length ? Tile(model, words[i + 1]) : null;
                            if (tile != null && tile.IsInEditMode)
                                tile.Input = words[i + 2];
                            else
                                Console.WriteLine("type takes a tile 1-4 in edit mode and a number");
                            // Both argument words are skipped even when the command is refused.
                            // When fewer than two words follow, i moves past the end and the loop
                            // stops.
                            i += 2;
                            break;
                        default:
                            Console.WriteLine("unknown tap: " + words[i]);
                            break;
                    }
                }
                Print(model);
            }
            return 0;
        }

        /// <summary>
        /// Maps the words 1 to 4 to the model's four tiles. Any other word gives null, which only
        /// the type command can meet, because taps reach this only for 1 to 4.
        /// </summary>
        private static GameInput Tile(GameModel model, string number)
        {
            switch (number)
            {
                case "1": return model.Value1;
                case "2": return model.Value2;
                case "3": return model.Value3;
                case "4": return model.Value4;
                default: return null;
            }
        }

        /// <summary>
        /// A tile's button is disabled once it is used, so a tap on it does nothing.
        /// </summary>
        private static void Tap(GameInput gameInput)
        {
            if (gameInput.IsEnabled)
                gameInput.Clicked();
        }

        private static void Print(GameModel model)
        {
            // Each tile prints as its number, its text and " (used)" once it is disabled, for
            // example "1=3   2=5 (used)".
            var tiles = new[] { model.Value1, model.Value2, model.Value3, model.Value4 }
                .Select((tile, i) => string.Format("{0}={1}{2}", i + 1, tile.Input, tile.IsEnabled ? "" : " (used)"));
            Console.WriteLine("tiles:     " + string.Join("   ", tiles));
            var solution = model.Solution;
            Console.WriteLine("solution:  {0} {1} {2} = {3}", solution.Input1.Input, solution.Op, solution.Input2.Input, solution.Result);
            PrintStep("r1", solution.TransientResult1);
            PrintStep("r2", solution.TransientResult2);
            Console.WriteLine("today:     {0}   all time: {1}", model.ProblemsSolvedToday, model.ProblemsSolvedAllTime);
            // The solutions print only while ResultsVisible is true, as after solve.
            if (model.ResultsVisible)
                Console.WriteLine("solutions: " + string.Join("   ", model.Results));
            Console.WriteLine();
        }

        /// <summary>
        /// Prints one intermediate step as its two inputs, its operator and its result, and marks
        /// the result " (used)" once it has been tapped.
        /// </summary>
        private static void PrintStep(string name, IntermediateSolution step)
        {
            Console.WriteLine("{0}:        {1} {2} {3} = {4}{5}", name, step.Input1.Input, step.Op, step.Input2.Input,
                step.Result.Input, step.Result.IsEnabled ? "" : " (used)");
        }
    }
}
