/*
 * Boots the app and checks the navigation's rules. A dialog opens over the current view, and that
 * view is not loaded again when the dialog closes. One step back reloads the earlier view with the
 * same model, now flagged as back navigation. Pausing the app ends it only when the current view
 * has not handed over to the phone.
 */
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using Xunit;

namespace BelveRo.Tests
{
    /// <summary>
    /// The navigation's rules: dialogs over views, stepping back, leaving the app.
    /// </summary>
    public class NavigationTests
    {
        [Fact]
        public void ADialogOpensOverTheViewWhichIsNotLoadedAgainWhenItCloses()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                app.TapObject("btnTakePicture");
                app.TapObject("btnAndroidMenu");
                Transform camera = app.Find("ViewCamera"), menu = app.Find("DialogMainMenu");
                Assert.Equal("DialogMainMenu", app.Current);
                // The view under the dialog stays at its panel distance, while the dialog sits at
                // a z from 0 to half a unit short of it.
                Assert.Equal(DirectorBase.CAMERA_DISTANCE_FROM_PANEL, camera.localPosition.z);
                Assert.InRange(menu.localPosition.z, 0, camera.localPosition.z - 0.5f);

                app.TapObject("btnAndroidMenu");
                Assert.Equal("ViewCamera", app.Current);
                // Once closed, the dialog is parked at z -1.
                Assert.Equal(-1f, menu.localPosition.z);
                // Loading the camera again would have reset it to step one.
                Assert.Equal("What would you like to do?", app.Get<UILabelBase>("Message").Text);
            }
        }

        [Fact]
        public void BackStepsOnceAndLoadsTheEarlierViewAgainWithItsModelMarkedAsBackNavigation()
        {
            using (AppScene app = AppScene.Boot())
            {
                var model = new CameraViewModel();
                app.GoTo("ViewCamera", model);
                app.TapObject("btnTakePicture");
                app.TapObject("btnContinue");
                app.TapObject("btnStart");
                Assert.False(model.IsBackNavigation);

                // A second step back from the camera would open the Exit dialog.
                app.TapObject("btnBack");
                Assert.Equal("ViewCamera", app.Current);
                // The same model instance comes back, now flagged. The camera restarts at step
                // one, and the outline view is parked at z -1.
                Assert.Same(model, app.Navigation.CurrentView.Model);
                Assert.True(model.IsBackNavigation);
                Assert.Equal("Tap anywhere on the screen to take your picture.", app.Get<UILabelBase>("Message").Text);
                Assert.Equal(-1f, app.Find("ViewOutline").localPosition.z);
            }
        }

        [Fact]
        public void LeavingTheAppEndsItOnlyWhileNoViewHasHandedOverToThePhone()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewWeb", new HelpViewModel());
                // The web view has handed over to the phone, so pausing here leaves the app
                // running. Later, on the camera, a resume leaves it running and only a pause
                // quits.
                Host.Pause(true);
                Assert.False(Application.HasQuit);
                Host.Pause(false);

                app.GoTo("ViewCamera", new CameraViewModel());
                Host.Pause(false);
                Assert.False(Application.HasQuit);
                Host.Pause(true);
                Assert.True(Application.HasQuit);
            }
        }
    }
}
