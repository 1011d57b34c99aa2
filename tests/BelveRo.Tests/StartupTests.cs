using System.IO;
using BelveRo.DataAccess;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.InputManagement;
using Xunit;

namespace BelveRo.Tests
{
    /// <summary>
    /// The start of the app on a fresh install.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void FirstStartCopiesTheDatabaseMakesTheFoldersAndShowsTheSplash()
        {
            using (AppScene app = AppScene.Boot())
            {
                Assert.True(DirectorBase.IsDatabaseLoaded);
                Assert.True(File.Exists(Path.Combine(app.DataPath, "BelveRo.db")));
                Assert.Equal("1.2", new SettingsDA().GetDBVersion());
                foreach (string folder in new[] { "Gallery", "Gallery/Thumbnails", "Video", "Music" })
                {
                    Assert.True(Directory.Exists(Path.Combine(app.DataPath, folder)), folder);
                }
                Assert.NotNull(app.Director.GetComponent<InputManager>());

                // The Ordinal 0 view is shown at panel distance; the others wait behind the camera.
                Assert.Equal("viewSplash", app.Current);
                Assert.Equal(DirectorBase.CAMERA_DISTANCE_FROM_PANEL, app.Find("viewSplash").localPosition.z);
                Assert.Equal(-1f, app.Find("ViewWelcome").localPosition.z);
            }
        }
    }
}
