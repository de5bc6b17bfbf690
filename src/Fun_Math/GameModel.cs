/*
 * Drives one screen of a number puzzle: four GameInput boxes hold the numbers, a SolutionModel
 * builds the player's attempt, and Solutions.GetResults supplies the answers for SolveIt, Hint and
 * the hint counters. Each new problem and each solve updates session and all-time counters, which
 * feed the progress bars and "solved/total" strings through UpdateLines. Static state shared by
 * every instance covers background music (random songs, a skip/delete list, pause and stop flags)
 * and random background photos drawn from the device's picture albums. Hash code lists exclude
 * deleted songs and photos from the random picks.
 */
namespace Fun_Math
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using Microsoft.Xna.Framework.Media;
	using MVVMHelpers;
	using MathOps;

	public class GameModel : NotificationObject
	{
		/// <summary>
		/// The inputs must exist before SolutionModel is built from this model, and the click
		/// handlers are wired afterwards. Music starts at once, and PlaySong itself returns early
		/// if songs are turned off in settings.
		/// </summary>
		public GameModel(GameContol gameControl)
		{
			GameControl = gameControl;
			SolveItCommand = new DelegateCommand(SolveIt, CanSolveIt);
			Value1 = new GameInput(gameControl.IsCustom);
			Value2 = new GameInput(gameControl.IsCustom);
			Value3 = new GameInput(gameControl.IsCustom);
			Value4 = new GameInput(gameControl.IsCustom);

			Solution = new SolutionModel(this);

			Value1.Click += Solution.GameInputClick;
			Value2.Click += Solution.GameInputClick;
			Value3.Click += Solution.GameInputClick;
			Value4.Click += Solution.GameInputClick;

			// StoppedSongs is static, so a StopSong call made earlier would otherwise keep
			// SongStateChanged from starting the next song for this new game.
			StoppedSongs = false;

			RaisePropertyChanged(() => ShouldAllowEdit);

			MediaPlayer.MediaStateChanged += SongStateChanged;
			PlaySong();
		}

		public string SessionResults
		{
			get { return string.Format("{0},{1},{2},{3}", TotalProblems, SolvedWithNoHints, SolvedWithOneHint, SolvedWithTwoHints); }
			// Every session counter is reset before parsing, so a malformed or partial string
			// leaves zeros rather than old values. For example, "5,3,1,0" gives 5 problems, 3
			// solved without hints and 1 solved with one hint.
			set
			{
				var session = value.Split(',');
				TotalProblems = 0;
				SolvedWithNoHints = 0;
				SolvedWithOneHint = 0;
				SolvedWithTwoHints = 0;
				if (session.Length == 4)
				{
					int solvedValue;
					if (Int32.TryParse(session[0], out solvedValue)) TotalProblems = solvedValue;
					if (Int32.TryParse(session[1], out solvedValue)) SolvedWithNoHints = solvedValue;
					if (Int32.TryParse(session[2], out solvedValue)) SolvedWithOneHint = solvedValue;
					if (Int32.TryParse(session[3], out solvedValue)) SolvedWithTwoHints = solvedValue;
				}

				UpdateLines();
			}
		}

		public string AllTimeResults
		{
			get { return string.Format("{0},{1},{2},{3}", ATTotalProblems, ATSolvedWithNoHints, ATSolvedWithOneHint, ATSolvedWithTwoHints); }
			// Unlike SessionResults, a string without exactly four fields leaves the existing
			// all-time counters unchanged, and so does a field that does not parse.
			set
			{
				var session = value.Split(',');
				if (session.Length == 4)
				{
					int solvedValue;
					if (Int32.TryParse(session[0], out solvedValue)) ATTotalProblems = solvedValue;
					if (Int32.TryParse(session[1], out solvedValue)) ATSolvedWithNoHints = solvedValue;
					if (Int32.TryParse(session[2], out solvedValue)) ATSolvedWithOneHint = solvedValue;
					if (Int32.TryParse(session[3], out solvedValue)) ATSolvedWithTwoHints = solvedValue;
				}

				UpdateLines();
			}
		}

		public void UpdateAllTimeResults()
		{
			ATTotalProblems += TotalProblems;
			UpdateLines();
		}

		private int TotalProblems { get; set; }
		private int SolvedWithNoHints { get; set; }
		private int SolvedWithOneHint { get; set; }
		private int SolvedWithTwoHints { get; set; }

		private int ATTotalProblems { get; set; }
		private int ATSolvedWithNoHints { get; set; }
		private int ATSolvedWithOneHint { get; set; }
		private int ATSolvedWithTwoHints { get; set; }

		/// <summary>
		/// Shortens a count for display: at 100 or more only the last two digits are kept, marked
		/// "+" below 1000 and "*" from 1000 up. For example, 150 gives "+50", 1234 gives "*34" and
		/// 42 gives "42".
		/// </summary>
		private static string GetNumberString(int number)
		{
			var prefix = string.Empty;
			if (number >= 1000)
			{
				number = number % 100;
				prefix = "*";
			} 
			else if (number >= 100)
			{
				number = number % 100;
				prefix = "+";
			}

			return string.Format("{0}{1}", prefix, number);
		}

		public string ProblemsSolvedToday
		{
			get { return string.Format("{0}/{1}", GetNumberString(SolvedWithNoHints + SolvedWithOneHint + SolvedWithTwoHints), GetNumberString(TotalProblems)); }
		}

		public string ProblemsSolvedAllTime
		{
			get { return string.Format("{0}/{1}", GetNumberString(ATSolvedWithNoHints + ATSolvedWithOneHint + ATSolvedWithTwoHints), GetNumberString(ATTotalProblems)); }
		}

		private const double LineWidth = 180;

		/// <summary>
		/// Scales a count to a bar length out of LineWidth (180). For example, 3 solved of 4 gives
		/// 3 * 180 / 4 = 135. A zero total returns the given default instead of dividing by zero.
		/// </summary>
		private static double GetWidth(double numerator, double denominator, double defaultValue)
		{
			if (denominator == 0) return defaultValue;
			return (numerator * LineWidth) / denominator;
		}

		public double SuccessEndPoint
		{
			// With no problems yet, the success bar is drawn at full width while the other bars
			// stay at zero.
			get { return GetWidth(SolvedWithNoHints, TotalProblems, LineWidth); }
		}

		public double Hint1EndPoint
		{
			get { return GetWidth(SolvedWithOneHint, TotalProblems, 0); }
		}
		public double Hint2EndPoint
		{
			get { return GetWidth(SolvedWithTwoHints, TotalProblems, 0); }
		}
		public double FailureEndPoint
		{
			// The failure bar covers the problems counted but not solved: the total minus all
			// three solved counts.
			get { return GetWidth(TotalProblems - SolvedWithNoHints - SolvedWithOneHint - SolvedWithTwoHints, TotalProblems, 0); }
		}

		public double ATSuccessEndPoint
		{
			get { return GetWidth(ATSolvedWithNoHints, ATTotalProblems, LineWidth); }
		}

		public double ATHint1EndPoint
		{
			get { return GetWidth(ATSolvedWithOneHint, ATTotalProblems, 0); }
		}
		public double ATHint2EndPoint
		{
			get { return GetWidth(ATSolvedWithTwoHints, ATTotalProblems, 0); }
		}
		public double ATFailureEndPoint
		{
			get { return GetWidth(ATTotalProblems - ATSolvedWithNoHints - ATSolvedWithOneHint - ATSolvedWithTwoHints, ATTotalProblems, 0); }
		}

		/// <summary>
		/// Photos chosen for deletion are identified only by their hash codes. The list is static,
		/// so it holds for every GameModel instance in the process.
		/// </summary>
		public static List<int> DeletedPhotoHashCodes = new List<int>();

		public void DeleteCurrentPhoto()
		{
			DeletedPhotoHashCodes.Add(CurrentPhotoHashCode);
			// Reading BackGroundImage picks a new random photo, so this notification replaces the
			// deleted photo on screen.
			RaisePropertyChanged(() => BackGroundImage);
		}

		public static List<int> DeletedSongHashCodes = new List<int>();

		public void DeleteCurrentSong()
		{
			DeletedSongHashCodes.Add(CurrentSongHashCode);
			MediaPlayer.Stop();
			PlaySong();
		}

		/// <summary>
		/// Adds the current song to the exclusion list only for the duration of the PlaySong call.
		/// This keeps the new random pick from repeating the same song, and the entry is then
		/// removed so the song stays playable later.
		/// </summary>
		public void SkipSong()
		{
			DeletedSongHashCodes.Add(CurrentSongHashCode);
			MediaPlayer.Stop();
			PlaySong();
			DeletedSongHashCodes.RemoveAt(DeletedSongHashCodes.Count - 1);
		}

		public string Data
		{
			// The four input states are stored only while no solution is shown. Once results
			// exist, an empty string is stored instead.
			get
			{
				if (Results.Count == 0)
				{
					var s = string.Format("{0}|{1}|{2}|{3}", Value1.State, Value2.State, Value3.State, Value4.State);
					return s;
				}

				return "";
			}
			set
			{
				// Restores the four inputs only from a string that splits on '|' into exactly four
				// parts. A null or differently shaped value is ignored.
				if (value == null) return;

				var state = value.Split('|');
				if (state.Length == 4)
				{
					Value1.Input = state[0];
					Value2.Input = state[1];
					Value3.Input = state[2];
					Value4.Input = state[3];
				}
			}
		}

		private static PictureAlbumCollection _photos;
		private static PictureAlbumCollection Photos
		{
			get
			{
				if (_photos == null)
				{
					MediaPlayer.Queue.ToString();
					MediaLibrary mediaLibrary = null;
					// If several local device sources exist, the albums of the last one found are
					// kept.
					foreach (var source in MediaSource.GetAvailableMediaSources())
					{
						if (source.MediaSourceType == MediaSourceType.LocalDevice)
						{
							mediaLibrary = new MediaLibrary(source);
							_photos = mediaLibrary.RootPictureAlbum.Albums;
						}
					}
				}

				return _photos;
			}
		}
		private static SongCollection _songs;
		private static SongCollection Songs
		{
			get
			{
				if (_songs == null)
				{
					var mediaLibrary = new MediaLibrary();
					_songs = mediaLibrary.Songs;
				}

				return _songs;
			}
		}

		private static int CurrentSongHashCode { get; set; }
		/// <summary>
		/// Tries up to eleven random indexes, since the loop condition is checked after each try
		/// and post-increments. First throws when no deleted hash code matches, so reaching the
		/// catch means the song is not excluded. If every try hits an excluded song, nothing is
		/// played and CurrentSongHashCode keeps its old value.
		/// </summary>
		public static void PlaySong()
		{
			if (Settings.PlaySongs == false ||
					Songs.Count == 0 || Paused)
			{
				return;
			}
			int loopCount = 0;
			int idx = 0;
			bool foundSong = false;
			do
			{
				idx = GameModel.Random.Next(0, Songs.Count);
				try
				{
					var songHashCode = Songs[idx].GetHashCode();
					DeletedSongHashCodes.First(i => i == songHashCode);
				}
				catch (Exception)
				{
					foundSong = true;
					break;
				}
			} while (loopCount++ < 10);

			if (foundSong)
			{
				MediaPlayer.Play(Songs[idx]);
				CurrentSongHashCode = Songs[idx].GetHashCode();
			}
		}

		private static bool Paused { get; set; }

		/// <summary>
		/// Toggles between paused and playing. When unpausing, a song paused mid-play is resumed;
		/// otherwise a new random song is started. Paused is static and shared.
		/// </summary>
		public void Mute()
		{
			if (Paused)
			{
				Paused = false;
				if (MediaPlayer.State == MediaState.Paused)
					MediaPlayer.Resume();
				else
					PlaySong();
			}
			else
			{
				Paused = true;
				MediaPlayer.Pause();
			}

			RaisePropertyChanged(() => PlayPauseImageSource);
		}

		public string PauseText
		{
			get
			{
				if (!Paused) return "Pause";
				return "Resume";
			}
		}

		private static bool StoppedSongs { get; set; }
		public static void StopSong()
		{
			MediaPlayer.Stop();
			StoppedSongs = true;
		}

		/// <summary>
		/// Starts another random song whenever playback leaves the Playing state, unless StopSong
		/// was called or the user paused. This gives continuous shuffled playback.
		/// </summary>
		private static void SongStateChanged(object sender, EventArgs e)
		{
			if (MediaPlayer.State != MediaState.Playing && !StoppedSongs && !Paused)
				PlaySong();
		}

		public bool ShowPhotos { get { return Settings.ShowPhotos == true; } }
		public bool PlaySongs { get { return Settings.PlaySongs == true; } }

		private int CurrentPhotoHashCode { get; set; }

		private System.Windows.Media.ImageBrush _backGroundImage;

		/// <summary>
		/// Each read picks a fresh random photo, so the getter is not idempotent. Each outer pass
		/// tries up to ten times to land on an album that has pictures, then picks a random picture
		/// and checks it against the deleted list the same way PlaySong does. If all eleven passes
		/// hit deleted photos, the previously shown brush is returned. Any exception is reported in
		/// a message box and yields no background.
		/// </summary>
		public System.Windows.Media.ImageBrush BackGroundImage
		{
			get
			{
				if (Settings.ShowPhotos != true || Photos.Count == 0) return null;

				try
				{
					int loopCount = 0;
					int albumTries = 0;
					int albumIdx = 0;
					int pictureIdx = 0;
					bool foundPicture = false;
					do
					{
						albumTries = 0;
						albumIdx = 0;
						while (albumTries < 10)
						{
							albumIdx = GameModel.Random.Next(0, Photos.Count());
							albumTries++;
							if (Photos[albumIdx].Pictures.Count != 0)
							{
								break;
							}
						}
						pictureIdx = GameModel.Random.Next(0, Photos[albumIdx].Pictures.Count);
						CurrentPhotoHashCode = Photos[albumIdx].Pictures[pictureIdx].GetHashCode();
						
						try
						{
							DeletedPhotoHashCodes.First(i => i == CurrentPhotoHashCode);
						}
						catch (Exception)
						{
							foundPicture = true;
							break;
						}
					} while (loopCount++ < 10);

					if (foundPicture)
					{
						var brush = new System.Windows.Media.ImageBrush();
						var myBitmapImage = new System.Windows.Media.Imaging.BitmapImage();
						myBitmapImage.SetSource(Photos[albumIdx].Pictures[pictureIdx].GetImage());
						brush.ImageSource = myBitmapImage;
						_backGroundImage = brush;
						return brush;
					}
					return _backGroundImage;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				return null;
			}
		}

		public bool MenuIconsVisible
		{
			get { return (Settings.ShowPhotos == true || Settings.PlaySongs == true); }
		}

		private static Random _random;
		/// <summary>
		/// A single Random, created on first use and shared by the song and photo picks, so rapid
		/// calls do not reseed it.
		/// </summary>
		private static Random Random
		{
			get
			{
				if (_random == null)
					_random = new Random();

				return _random;
			}
		}
		private void SetEditMode(bool editMode)
		{
			Value1.IsInEditMode = editMode;
			Value2.IsInEditMode = editMode;
			Value3.IsInEditMode = editMode;
			Value4.IsInEditMode = editMode;
		}

		/// <summary>
		/// Value1's edit mode stands for all four inputs, and the toggle applies its opposite to
		/// all of them. Toggling is refused until every input has text.
		/// </summary>
		public void ToggleEditMode()
		{
			if (!IsProblemComplete)
			{
				MessageBox.Show("Please enter all 4 numbers");
				return;
			}
			var editMode = Value1.IsInEditMode;
			SetEditMode(!editMode);
		}

		public string PlayPauseImageSource { get { return Paused ? GetImagePath("Play.png") : GetImagePath("Pause.png"); } }
		public string SkipSongImageSource { get { return GetImagePath("NextSong.png"); } }
		public string EditImageSource { get { return GetImagePath("edit.png"); } }
		public string NextImageSource { get { return GetImagePath("next.png"); } }
		public string RefreshImageSource { get { return GetImagePath("refresh.png"); } }
		public string DeleteImageSource { get { return GetImagePath("delete.png"); } }
		public string MenuImageSource { get { return GetImagePath("delete.png"); } }
		public string FavoriteImageSource { get { return GetImagePath("favorite.png"); } }
		public string HintImageSource { get { return GetImagePath("hint.png"); } }
		public string SolveImageSource { get { return GetImagePath("right.png"); } }

		/// <summary>
		/// Builds a theme-specific relative path. For example, "next.png" under the dark theme
		/// gives Images\Dark\next.png.
		/// </summary>
		private static string GetImagePath(string imageFileName)
		{
			string path = @"Images\";
			if (Settings.IsDarkTheme)
				path += "Dark";
			else
				path += "Light";
			path = path + @"\" + imageFileName;
			return path;
		}

		/// <summary>
		/// Inputs are disabled once they have been used in the solution or consumed by SolveIt, so
		/// this is true when none is left to pick.
		/// </summary>
		public bool AllInputsUsed
		{
			get
			{
				return (!Value1.IsEnabled && !Value2.IsEnabled &&
						!Value3.IsEnabled && !Value4.IsEnabled);
			}
		}

		public SolutionModel Solution { get; set; }
		public GameInput Value1 { get; set; }
		public GameInput Value2 { get; set; }
		public GameInput Value3 { get; set; }
		public GameInput Value4 { get; set; }

		public GameInput SolutionInput1 { get; set; }
		public GameInput SolutionInput2 { get; set; }

		private GameContol GameControl { get; set; }

		public DelegateCommand SolveItCommand { get; private set; }

		private List<OperationsResult> _results;
		public List<OperationsResult> Results
		{
			// Created lazily, so setting Results to null effectively resets it to an empty list on
			// the next read.
			get { return _results ?? (_results = new List<OperationsResult>()); }
			set
			{
				_results = value;
				RaisePropertyChanged(() => Results);
				RaisePropertyChanged(() => ResultsVisible);
			}
		}

		/// <summary>
		/// Clears the player's attempt and the shown results, then makes all four inputs selectable
		/// again. Assigning null goes through the setter, so Results and ResultsVisible notify
		/// their listeners.
		/// </summary>
		public void RefreshSolution()
		{
			Solution.Refresh();
			Results.Clear();
			Results = null;
			Value1.IsEnabled = true;
			Value2.IsEnabled = true;
			Value3.IsEnabled = true;
			Value4.IsEnabled = true;
			RaisePropertyChanged(() => ShouldAllowEdit);
		}

		/// <summary>
		/// Hint flags are reset first so Solved scores the new problem correctly. With no problem
		/// generator, the inputs are blanked and put into edit mode for the player to type a
		/// problem, and nothing is counted. Otherwise the generated numbers are loaded and both the
		/// session and all-time totals grow by one.
		/// </summary>
		public void RefreshProblem()
		{
			Hint1Used = false;
			Hint2Used = false;
			RaisePropertyChanged(() => BackGroundImage);
			RefreshSolution();

			var problemGenerator = GameControl.ProblemGenerator;
			if (problemGenerator == null)
			{
				SetEditMode(true);
				Value1.Input = "";
				Value2.Input = "";
				Value3.Input = "";
				Value4.Input = "";
			}
			else
			{
				problemGenerator.Generate();
				Value1.Input = problemGenerator.Value1.ToString();
				Value2.Input = problemGenerator.Value2.ToString();
				Value3.Input = problemGenerator.Value3.ToString();
				Value4.Input = problemGenerator.Value4.ToString();

				TotalProblems++;
				ATTotalProblems++;
				UpdateLines();
			}
		}

		/// <summary>
		/// Scores the solve by hint level; a second hint counts only when Hint1Used is also set.
		/// The full solution is then shown through SolveIt.
		/// </summary>
		public void Solved()
		{
			if (Hint1Used)
			{
				if (Hint2Used)
				{
					SolvedWithTwoHints++;
					ATSolvedWithTwoHints++;
				}
				else
				{
					SolvedWithOneHint++;
					ATSolvedWithOneHint++;
				}
			}
			else
			{
				SolvedWithNoHints++;
				ATSolvedWithNoHints++;
			}
			SolveIt();
		}

		/// <summary>
		/// Raises change notifications for every derived display value that depends on the
		/// counters, settings or Results, so the bars, totals and button states redraw together.
		/// </summary>
		private void UpdateLines()
		{
			RaisePropertyChanged(() => SuccessEndPoint);
			RaisePropertyChanged(() => Hint1EndPoint);
			RaisePropertyChanged(() => Hint2EndPoint);
			RaisePropertyChanged(() => FailureEndPoint);
			RaisePropertyChanged(() => ProblemsSolvedToday);

			RaisePropertyChanged(() => ATSuccessEndPoint);
			RaisePropertyChanged(() => ATHint1EndPoint);
			RaisePropertyChanged(() => ATHint2EndPoint);
			RaisePropertyChanged(() => ATFailureEndPoint);
			RaisePropertyChanged(() => ProblemsSolvedAllTime);

			RaisePropertyChanged(()=> MenuIconsVisible);

			RaisePropertyChanged(() => ShowPhotos);
			RaisePropertyChanged(() => PlaySongs);
			RaisePropertyChanged(() => ShouldAllowEdit);
		}

		/// <summary>
		/// RefreshSolution runs first so any partial attempt is cleared. All four inputs are then
		/// disabled while the solutions are shown.
		/// </summary>
		public void SolveIt()
		{
			try
			{
				RefreshSolution();
				Value1.IsEnabled = Value2.IsEnabled = Value3.IsEnabled = Value4.IsEnabled = false;
				int result = Settings.FinalResult;
				// Int32.Parse throws on empty or non-numeric input; the catch below then enables
				// the inputs again and says so.
				Results = Solutions.GetResults(Int32.Parse(Value1.Input), Int32.Parse(Value2.Input), Int32.Parse(Value3.Input), Int32.Parse(Value4.Input), result);
				if (IsCustom)
				{
					// In custom mode, editing ends once solutions have been computed; SetEditMode
					// receives false here.
					SetEditMode(!IsCustom);
				}
				UpdateLines();
			}
			catch (Exception ex)
			{
				Value1.IsEnabled = Value2.IsEnabled = Value3.IsEnabled = Value4.IsEnabled = true;
				MessageBox.Show("Please enter numbers in all 4 boxes or " + ex.Message);
			}
		}

		public bool ResultsVisible
		{
			get { return (Results.Count != 0); }
		}

		/// <summary>
		/// Returns the first still-enabled input, checked in order Value1 to Value4, whose number
		/// equals the one given. This way a repeated number maps to a different box on each use. If
		/// none matches, the player is told and null is returned. Int32.Parse throws on a
		/// non-numeric box, and callers catch that.
		/// </summary>
		private GameInput FindInput(int input)
		{
			var v1 = Int32.Parse(Value1.Input);
			var v2 = Int32.Parse(Value2.Input);
			var v3 = Int32.Parse(Value3.Input);
			var v4 = Int32.Parse(Value4.Input);

			var gameInput = (input == v1 && Value1.IsEnabled) ? Value1 :
				(input == v2 && Value2.IsEnabled) ? Value2 :
				(input == v3 && Value3.IsEnabled) ? Value3 :
				(input == v4 && Value4.IsEnabled) ? Value4 : null;
			
			if (gameInput == null)
	            MessageBox.Show("No more hints to show. Click on the check mark to see the solution.");

			return gameInput;
		}

		public static SettingsModel Settings { get { return SettingsModel.GetInstance(); } }

		private bool Hint1Used { get; set; }
		private bool Hint2Used { get; set; }

		/// <summary>
		/// Hints fill the player's attempt one step at a time from the first computed solution. The
		/// first hint fills Solution.Input1 with that solution's first operand and sets the
		/// operator. The second hint looks for a solution whose first operation starts with the
		/// chosen value and fills Input2 with its second operand. If no solution starts with it,
		/// the loop walks every result, re-enabling the previously chosen input each time, so the
		/// last result's first operand ends up in Input1.
		/// </summary>
		public void Hint()
		{
			try
			{
				var v1 = Int32.Parse(Value1.Input);
				var v2 = Int32.Parse(Value2.Input);
				var v3 = Int32.Parse(Value3.Input);
				var v4 = Int32.Parse(Value4.Input);

				var results = Solutions.GetResults(v1, v2, v3, v4, Settings.FinalResult);

				GameInput gameInput = null;

				var usedCount = 0;
				if (!Value1.IsEnabled) usedCount++;
				if (!Value2.IsEnabled) usedCount++;
				if (!Value3.IsEnabled) usedCount++;
				if (!Value4.IsEnabled) usedCount++;

				// With two or more inputs already disabled, no further hint is given.
				if (usedCount >= 2)
				{
				    MessageBox.Show("No hints to show. Click on the check mark to see the solution.");
				    return;
				}

				if (results.Count > 0)
				{
					// -1 marks an empty first slot; it is taken from whether an input has been
					// assigned, not from the slot's text.
					var current = (Solution.Input1.GameInput == null) ? -1 : Int32.Parse(Solution.Input1.Input);
					if (current == -1)
					{
						var input = results[0].Opn1.Operand1;
						gameInput = FindInput(input);
						if (gameInput == null) return;

						Solution.Input1.GameInput = gameInput;
						Solution.Op = Operation.OpString(results[0].Opn1.Op);
						Hint1Used = true;
					}
					else
					{
						bool found = false;
						foreach (var res in results)
						{
							if (res.Opn1.Operand1 == current)
							{
								var input = res.Opn1.Operand2;
								Solution.Op = Operation.OpString(res.Opn1.Op);
								gameInput = FindInput(input);
								if (gameInput == null) return;

								Solution.Input2.GameInput = gameInput;
								found = true;
								Hint2Used = true;
								break;
							}
						}
						if (!found)
						{
							foreach (var res in results)
							{
								if (gameInput != null)
								{
									gameInput.IsEnabled = true;
								}
								gameInput = FindInput(res.Opn1.Operand1);
								if (gameInput == null) return;

								Solution.Input1.GameInput = gameInput;
								gameInput.IsEnabled = false;
								Hint1Used = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Please enter numbers in all 4 boxes or " + ex.Message);
			}
		}

		public bool IsProblemComplete
		{
			get
			{
                if (string.IsNullOrEmpty(Value1.Input) || string.IsNullOrEmpty(Value2.Input) ||
					string.IsNullOrEmpty(Value3.Input) || string.IsNullOrEmpty(Value4.Input))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Uses the same four-box emptiness test as IsProblemComplete; SolveItCommand uses it to
		/// enable or disable itself.
		/// </summary>
		private bool CanSolveIt()
		{
            if (string.IsNullOrEmpty(Value1.Input) || string.IsNullOrEmpty(Value2.Input) ||
                string.IsNullOrEmpty(Value3.Input) || string.IsNullOrEmpty(Value4.Input))
            {
                return false;
            }
            return true;
		}

		private bool _isCustom;
		/// <summary>
		/// Propagates the custom flag to all four inputs. ShouldAllowEdit depends on it and is
		/// notified too.
		/// </summary>
		public bool IsCustom
		{
			get { return _isCustom; }
			set
			{
				if (_isCustom == value) return;
				_isCustom = value;
				Value1.IsCustom = value;
				Value2.IsCustom = value;
				Value3.IsCustom = value;
				Value4.IsCustom = value;

				RaisePropertyChanged(() => IsCustom);
				RaisePropertyChanged(() => ShouldAllowEdit);
			}
		}

		/// <summary>
		/// Editing is allowed only in custom mode and only while no solution is shown.
		/// </summary>
		public bool ShouldAllowEdit { get { return IsCustom && Results.Count == 0; } }


		private string _selectedOp;
		public string SelectedOp
		{
			get { return _selectedOp; }
			set
			{
				if (_selectedOp == value) return;

				_selectedOp = value;
				RaisePropertyChanged(() => SelectedOp);
			}
		}

		private static List<string> _availableOps;
		/// <summary>
		/// Built once and cached statically: the display string of every Operand value except None.
		/// </summary>
		public IEnumerable<string> AvailableOps
		{
			get
			{
				if (_availableOps == null)
				{
					_availableOps = new List<string>();
					foreach (var o in EnumHelper.GetValues<Operand>())
					{
						if (o != Operand.None)
							_availableOps.Add(Operation.OpString(o));
					}
				}
				return _availableOps;
			}
		}

		/// <summary>
		/// Forwards the chosen operator to the SolutionModel, which handles building the attempt.
		/// </summary>
		public void OpClick(string opString)
		{
			Solution.OpClick(opString);
		}
	}
}
