/*
 * Plays the game through the app's own GameContol and GameModel and checks what it shows:
 * messages, scores, hints, solutions, restored state, songs and photos. The constructor resets the
 * shared static settings, lists, library and messages before each test. A custom game is built by
 * typing four numbers and leaving edit mode. A level game is built by giving a generator before
 * setting IsCustom. MessageBox.Shown keeps every message in order, so the tests assert on exactly
 * what was shown.
 */
using System.Linq;
using System.Windows;
using Fun_Math;
using MathOps;
using Microsoft.Xna.Framework.Media;
using Xunit;

// The settings, the media library and the player are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fun_Math.Tests
{
    public class GameTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with a final result of
        /// 24, no number to include, photos and songs on, nothing deleted, an empty library and no
        /// messages.
        /// </summary>
        public GameTests()
        {
            var settings = SettingsModel.GetInstance();
            settings.FinalResult = 24;
            settings.IncludeNumber = "";
            settings.ShowPhotos = true;
            settings.PlaySongs = true;
            GameModel.DeletedPhotoHashCodes = new System.Collections.Generic.List<int>();
            GameModel.DeletedSongHashCodes = new System.Collections.Generic.List<int>();
            var library = new MediaLibrary();
            library.Songs.Clear();
            library.RootPictureAlbum.Albums.Clear();
            MessageBox.Shown.Clear();
        }

        /// <summary>
        /// A Custom page's game screen with the four numbers typed in and edit mode left.
        /// </summary>
        private static GameModel Custom(params string[] numbers)
        {
            var gameControl = new GameContol();
            gameControl.IsCustom = true;
            var model = gameControl.Model;
            model.Value1.Input = numbers[0];
            model.Value2.Input = numbers[1];
            model.Value3.Input = numbers[2];
            model.Value4.Input = numbers[3];
            // Leaving edit mode makes the typed numbers the problem. With a tile empty the model
            // stays in edit mode and shows a message, as the custom edit-mode test checks.
            model.ToggleEditMode();
            return model;
        }

        private static GameModel Level(IProblemGenerator problemGenerator)
        {
            var gameControl = new GameContol();
            // ProblemGenerator is set before IsCustom, as in the Play example.
            gameControl.ProblemGenerator = problemGenerator;
            gameControl.IsCustom = false;
            return gameControl.Model;
        }

        private static int[] Numbers(GameModel model)
        {
            // int.Parse throws on an empty tile, so this is used only on a complete problem.
            return new[] { model.Value1, model.Value2, model.Value3, model.Value4 }.Select(v => int.Parse(v.Input)).ToArray();
        }

        [Fact]
        public void PlayingOneTwoThreeFourToTwentyFourIsCorrectCountedAndSolved()
        {
            var model = Custom("1", "2", "3", "4");

            // Traced: 1 + 2 makes 3, and that step's result becomes the next first input; + 3
            // gives 6, then x 4 gives 24, the final result set in the constructor.
            model.Value1.Clicked();
            model.OpClick("+");
            model.Value2.Clicked();
            Assert.Equal("3", model.Solution.TransientResult1.Result.Input);
            Assert.Same(model.Solution.TransientResult1.Result, model.Solution.Input1.GameInput);
            model.OpClick("+");
            model.Value3.Clicked();
            model.OpClick("x");
            model.Value4.Clicked();

            Assert.Equal(new[] { "Correct" }, MessageBox.Shown);
            Assert.Equal("1/0", model.ProblemsSolvedToday);
            Assert.True(model.ResultsVisible);
            // Once the problem is solved, each listed solution evaluates to 24.
            Assert.All(model.Results, r => Assert.Equal(24, r.Result));
        }

        [Fact]
        public void LevelProblemsHaveASolutionForTheFinalResult()
        {
            var easy = Numbers(Level(new EasyGenerator()));
            // A generated easy problem must have at least one way to make 24.
            Assert.NotEmpty(Solutions.GetResults(easy[0], easy[1], easy[2], easy[3], 24));

            var hard = Numbers(Level(new HardGenerator()));
            var hardResults = Solutions.GetResults(hard[0], hard[1], hard[2], hard[3], 24);
            Assert.NotEmpty(hardResults);
            // Each hard solution must pass Contains for Mul and Div, and NotUsed names the other
            // two operators.
            Assert.All(hardResults, r => Assert.True(r.Contains(new[] { Operand.Mul, Operand.Div }), r.ToString()));
            Assert.Equal(new[] { Operand.Add, Operand.Sub }, new HardGenerator().NotUsed);

            // With IncludeNumber set to 7, the fourth tile of a new easy problem must be 7.
            SettingsModel.GetInstance().IncludeNumber = "7";
            Assert.Equal(7, Numbers(Level(new EasyGenerator()))[3]);
        }

        [Fact]
        public void HintsGiveTheFirstNumberAndOperatorThenTheSecondNumberThenNoMore()
        {
            var model = Custom("1", "2", "3", "4");

            // The first hint fills in the first number and the operator, the second completes step
            // one as 1 + 2 = 3, and the third only shows a message; Single also proves that no
            // earlier message appeared.
            model.Hint();
            Assert.Equal("1", model.Solution.Input1.Input);
            Assert.Equal("+", model.Solution.Op);

            model.Hint();
            Assert.Equal("1 + 2 = 3", string.Format("{0} {1} {2} = {3}", model.Solution.TransientResult1.Input1.Input,
                model.Solution.TransientResult1.Op, model.Solution.TransientResult1.Input2.Input, model.Solution.TransientResult1.Result.Input));

            model.Hint();
            Assert.Equal("No hints to show. Click on the check mark to see the solution.", MessageBox.Shown.Single());
        }

        [Fact]
        public void HintOnAnEmptyTileAsksForAllFourNumbers()
        {
            // Custom has already shown "Please enter all 4 numbers" for the empty tile, so the
            // hint's message is read with Last rather than Single.
            var model = Custom("1", "2", "3", "");

            model.Hint();

            Assert.StartsWith("Please enter numbers in all 4 boxes or ", MessageBox.Shown.Last());
        }

        [Fact]
        public void SolveItListsEverySolutionButNotWithATileEmpty()
        {
            var model = Custom("1", "2", "3", "4");
            model.SolveItCommand.Execute();
            Assert.True(model.ResultsVisible);
            // Results print in the form "(1+2+3)x4", with x for multiplication.
            Assert.Contains("(1+2+3)x4", model.Results.Select(r => r.ToString()));
            Assert.True(model.AllInputsUsed);

            // RefreshSolution hides the solutions again and marks the inputs as unused.
            model.RefreshSolution();
            Assert.False(model.ResultsVisible);
            Assert.False(model.AllInputsUsed);

            // With a tile emptied, Execute leaves the solutions hidden.
            model.Value4.Input = "";
            model.SolveItCommand.Execute();
            Assert.False(model.ResultsVisible);
        }

        [Fact]
        public void AnInexactDivisionIsRefused()
        {
            // 7 / 2 is not exact, so the step is refused: the second input stays empty and tile 2
            // stays enabled for another try.
            var model = Custom("7", "2", "3", "4");

            model.Value1.Clicked();
            model.OpClick("/");
            model.Value2.Clicked();

            Assert.Equal("7 is not divisible by 2.", MessageBox.Shown.Single());
            Assert.Null(model.Solution.Input2.GameInput);
            Assert.True(model.Value2.IsEnabled);
        }

        [Fact]
        public void CustomLeavesEditModeOnlyWithAllFourNumbersAndNewClearsThem()
        {
            // With the third tile empty, leaving edit mode is refused with a message and the tiles
            // stay editable.
            var model = Custom("1", "2", "", "4");
            Assert.Equal("Please enter all 4 numbers", MessageBox.Shown.Single());
            Assert.True(model.Value1.IsInEditMode);

            model.Value3.Input = "3";
            model.ToggleEditMode();
            Assert.False(model.Value1.IsInEditMode);
            Assert.True(model.Value1.ButtonVisible);

            // On a custom game, RefreshProblem returns to edit mode and empties the tiles.
            model.RefreshProblem();
            Assert.True(model.Value1.IsInEditMode);
            Assert.Equal("", model.Value4.Input);
        }

        [Fact]
        public void ScoresAndTheProblemSurviveBeingSavedAndRestored()
        {
            var settings = SettingsModel.GetInstance();
            // The stored easy all-time results, which the first launch reads.
            settings.AllTimeEasyResults = "3,1,1,0";
            // Easy's page: the first launch reads the all-time results from the settings.
            var first = Level(new EasyGenerator());
            first.AllTimeResults = settings.AllTimeEasyResults;
            first.UpdateAllTimeResults();
            first.RefreshProblem();
            Assert.Equal("0/2", first.ProblemsSolvedToday);
            Assert.Equal("2/5", first.ProblemsSolvedAllTime);

            // Leaving the page, then coming back to it from the page's state.
            var data = first.Data;
            var session = first.SessionResults;
            settings.AllTimeEasyResults = first.AllTimeResults;
            var back = Level(new EasyGenerator());
            back.Data = data;
            back.SessionResults = session;
            back.AllTimeResults = first.AllTimeResults;
            Assert.Equal(data, back.Data);
            Assert.Equal("0/2", back.ProblemsSolvedToday);
            Assert.Equal("2/5", back.ProblemsSolvedAllTime);

            // A new launch has no page state: the stored results and its first problem.
            var relaunch = Level(new EasyGenerator());
            relaunch.AllTimeResults = settings.AllTimeEasyResults;
            relaunch.UpdateAllTimeResults();
            Assert.Equal("0/1", relaunch.ProblemsSolvedToday);
            Assert.Equal("2/6", relaunch.ProblemsSolvedAllTime);
        }

        [Fact]
        public void AFinalResultIsReadBackAndTheTitleFollowsIt()
        {
            var settings = SettingsModel.GetInstance();
            var changed = new System.Collections.Generic.List<string>();
            // Records the name of each changed property so the test can check that TitleText
            // follows FinalResult.
            settings.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            settings.FinalResult = 30;

            Assert.Equal(30, settings.FinalResult);
            Assert.Equal("FUN MATH - MAKE 30", settings.TitleText);
            Assert.Contains("TitleText", changed);
            changed.Clear();
            // Setting the same value again raises no PropertyChanged.
            settings.FinalResult = 30;
            Assert.Empty(changed);
            // With 30 as the final result: 5 / 5 = 1, + 5 = 6, x 5 = 30.
            var model = Custom("5", "5", "5", "5");
            model.SolveItCommand.Execute();
            Assert.Contains("(5/5+5)x5", model.Results.Select(r => r.ToString()));
        }

        [Fact]
        public void SongsSkipNeverPlayAgainPauseAndResume()
        {
            var songs = new MediaLibrary().Songs;
            songs.Add(new Song("first"));
            songs.Add(new Song("second"));
            var model = Level(new EasyGenerator());
            var playing = MediaPlayer.Queue.ActiveSong;
            // With PlaySongs on, creating a level game starts one of the library's songs.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            // Skipping moves to another song without recording a deletion.
            model.SkipSong();
            Assert.NotSame(playing, MediaPlayer.Queue.ActiveSong);
            Assert.Empty(GameModel.DeletedSongHashCodes);

            playing = MediaPlayer.Queue.ActiveSong;
            // Deleting records the current song's hash code and moves on to another song.
            model.DeleteCurrentSong();
            Assert.Equal(new[] { playing.GetHashCode() }, GameModel.DeletedSongHashCodes);
            Assert.NotSame(playing, MediaPlayer.Queue.ActiveSong);

            playing = MediaPlayer.Queue.ActiveSong;
            // Mute pauses the player and switches the button to Play.png; the second Mute resumes
            // the same song.
            model.Mute();
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            Assert.EndsWith("Play.png", model.PlayPauseImageSource);
            model.Mute();
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Same(playing, MediaPlayer.Queue.ActiveSong);
        }

        [Fact]
        public void APhotoIsTheBackgroundUntilHidden()
        {
            var album = new PictureAlbum("Camera Roll");
            var picture = new Picture("one", new byte[] { 1, 2, 3 });
            album.Pictures.Add(picture);
            // The album is added under the root album, where the game finds the photo for its
            // background.
            new MediaLibrary().RootPictureAlbum.Albums.Add(album);
            var model = Level(new EasyGenerator());

            Assert.NotNull(model.BackGroundImage);
            model.DeleteCurrentPhoto();
            Assert.Equal(new[] { picture.GetHashCode() }, GameModel.DeletedPhotoHashCodes);

            SettingsModel.GetInstance().ShowPhotos = false;
            // The background reads as null as soon as ShowPhotos is off, on the same model.
            Assert.Null(model.BackGroundImage);
        }
    }
}
