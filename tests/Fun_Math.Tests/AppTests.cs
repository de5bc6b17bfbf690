/*
 * Checks the app's project files against its code. The project is found by climbing from the test
 * binaries and is loaded once. The tests check that each menu command navigates to a page the
 * project lists, and that every project item exists and the manifest starts on one of those pages.
 * They also check that the game screen's images exist and are packaged under both themes, that
 * each XAML file matches its code-behind class and handlers, and that the settings page binds only
 * SettingsModel properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MathOps;
using Microsoft.Phone.Controls;
using Xunit;

namespace Fun_Math.Tests
{
    /// <summary>
    /// The app's own files, read as the Windows Phone SDK would build them.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Static initializers run in text order, so Src is set before AppProject below uses it.
        /// </summary>
        private static readonly string Src = FindSrc();

        private static readonly XNamespace MsBuild = "http://schemas.microsoft.com/developer/msbuild/2003";

        private static readonly XDocument AppProject = XDocument.Load(Path.Combine(Src, "Fun_Math", "Fun_Math.csproj"));

        private static string FindSrc()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the test output directory until a folder holds
            // src/Fun_Math/Fun_Math.csproj. If no folder does, dir becomes null above the root and
            // reading FullName throws.
            while (!File.Exists(Path.Combine(dir.FullName, "src", "Fun_Math", "Fun_Math.csproj")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "src");
        }

        /// <summary>
        /// The pages of the app project, each by its path in the app.
        /// </summary>
        private static string[] AppPages()
        {
            // A Page item's Link is used when it is present, otherwise its Include path.
            // Backslashes become slashes and a slash is put in front, so Include="Pages\A.xaml"
            // gives "/Pages/A.xaml", the form of a navigation Uri's OriginalString.
            return AppProject.Descendants(MsBuild + "Page")
                .Select(page => "/" + ((string)page.Element(MsBuild + "Link") ?? (string)page.Attribute("Include")).Replace('\\', '/'))
                .ToArray();
        }

        [Fact]
        public void EveryMenuCommandNavigatesToAPageOfTheApp()
        {
            var page = new PhoneApplicationPage();
            var menuCommands = new MenuCommands(page);
            var pages = AppPages();

            // Every command runs on the same page, so Source holds only the last navigation when
            // it is checked.
            foreach (var command in new Action[] { menuCommands.Easy, menuCommands.Hard, menuCommands.Advanced, menuCommands.Custom,
                menuCommands.Settings, menuCommands.Help, menuCommands.Main })
            {
                command();
                Assert.Contains(page.NavigationService.Source.OriginalString, pages);
            }
        }

        [Fact]
        public void TheAppProjectHoldsEveryFileItNamesAndStartsOnOneOfItsPages()
        {
            var appFolder = Path.Combine(Src, "Fun_Math");
            // Reference items name assemblies, not files, so they are skipped. Every other item's
            // Include must exist under the app folder, and a failure reports that Include.
            foreach (var item in AppProject.Root.Elements(MsBuild + "ItemGroup").Elements().Where(e => e.Name.LocalName != "Reference"))
                Assert.True(File.Exists(Path.Combine(appFolder, ((string)item.Attribute("Include")).Replace('\\', '/'))), (string)item.Attribute("Include"));

            var manifest = XDocument.Load(Path.Combine(appFolder, "Properties", "WMAppManifest.xml"));
            // Single requires exactly one DefaultTask. Its NavigationPage has no leading slash, so
            // one is added to match AppPages.
            var firstPage = (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage");
            Assert.Contains("/" + firstPage, AppPages());
        }

        [Fact]
        public void EveryImageTheGameScreenShowsIsInTheAppForBothThemes()
        {
            var appFolder = Path.Combine(Src, "Fun_Math");
            var xaml = File.ReadAllText(Path.Combine(appFolder, "GameContol.xaml"));
            var project = File.ReadAllText(Path.Combine(appFolder, "Fun_Math.csproj"));
            var model = new GameContol().Model;
            // Collects each property bound as an image source: Source="{Binding
            // PlayPauseImageSource}" gives PlayPauseImageSource. The Contains check makes sure the
            // pattern matched at least that one.
            var imagePaths = Regex.Matches(xaml, "Source=\"\\{Binding (\\w+ImageSource)\\}\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Contains("PlayPauseImageSource", imagePaths);

            foreach (var isDarkTheme in new[] { true, false })
            {
                // The settings are static, and each property is read again after the theme
                // changes, so each path is checked under both themes.
                SettingsModel.GetInstance().IsDarkTheme = isDarkTheme;
                foreach (var imagePath in imagePaths)
                {
                    var path = (string)typeof(GameModel).GetProperty(imagePath).GetValue(model);
                    Assert.True(File.Exists(Path.Combine(appFolder, path.Replace('\\', '/'))), path);
                    // The path must appear exactly as a Content item, so an image that is on disk
                    // but not in the project fails.
                    Assert.Contains("<Content Include=\"" + path + "\">", project);
                }
            }
        }

        [Fact]
        public void EveryXamlFindsItsClassAndHandlersInItsCodeBehind()
        {
            var xamlFiles = Directory.GetFiles(Src, "*.xaml", SearchOption.AllDirectories);
            var pages = AppPages();
            // Requiring App.xaml among the files keeps an empty search from passing with nothing
            // checked.
            Assert.Contains(Path.Combine(Src, "Fun_Math", "App.xaml"), xamlFiles);
            foreach (var xamlFile in xamlFiles)
            {
                var xaml = File.ReadAllText(xamlFile);
                var code = File.ReadAllText(xamlFile + ".cs");
                // The greedy namespace part backtracks to the last dot, so "Fun_Math.App" splits
                // into the namespace Fun_Math and the class App.
                var fullName = Regex.Match(xaml, "x:Class=\"([\\w.]+)\\.(\\w+)\"");
                Assert.True(fullName.Success, xamlFile);
                Assert.Contains("namespace " + fullName.Groups[1].Value, code);
                // The trailing space keeps a longer class name that starts with the same letters
                // from matching.
                Assert.Contains("partial class " + fullName.Groups[2].Value + " ", code);

                foreach (Match link in Regex.Matches(xaml, "NavigateUri=\"([^\"]+)\""))
                    Assert.Contains(link.Groups[1].Value, pages);
                // Each event handler named in the XAML needs a method with the (object sender,
                // SomeArgs e) form in the code-behind.
                foreach (Match handler in Regex.Matches(xaml, "\\s(?:Click|TextChanged|Launching|Closing|Activated|Deactivated)=\"(\\w+)\""))
                    Assert.Matches("void " + handler.Groups[1].Value + "\\(object sender, \\w+ e\\)", code);
            }
        }

        [Fact]
        public void TheSettingsPageBindsOnlyTheSettings()
        {
            var xaml = File.ReadAllText(Path.Combine(Src, "Fun_Math", "SettingsPage.xaml"));
            var bindings = Regex.Matches(xaml, "\\{Binding (\\w+)").Select(m => m.Groups[1].Value).ToArray();

            Assert.Contains("ShowHidePhotoConfirmation", bindings);
            // Every binding must name a public property of SettingsModel; the Contains check above
            // makes sure the pattern found bindings at all.
            Assert.All(bindings, binding => Assert.NotNull(typeof(SettingsModel).GetProperty(binding)));
        }
    }
}
