/*
 * Drives each screen of the booted app by taps, drags and pinches on its named objects. It checks
 * labels, button states, transforms, renderers, view models and stored settings. Every test boots
 * through AppScene, enters a view with GoTo and a view model, and reads objects back with Find and
 * Get. The Input helpers turn fractions of an object's renderer bounds into world points, and
 * world points into screen points through app.ScreenPoint. They feed those points to Host as
 * presses, moves and releases with a frame after each, or as two touches for a pinch. Products and
 * settings written through ProductsDA and SettingsDA before a GoTo are what the entered screen
 * then reads.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Code;
using BelveRo.DataAccess;
using BelveRo.Enums;
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using Xunit;

namespace BelveRo.Tests
{
    /// <summary>
    /// Jobs 4-10 and 13: each screen driven by taps, drags and pinches on its named objects.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// The camera's first prompt, expected on entry, after Redo and after stepping back.
        /// </summary>
        private const string STEP_ONE = "Tap anywhere on the screen to take your picture.";

        [Fact]
        public void WelcomeOpensTheCamera()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewWelcome");
                app.TapObject("btnLetsGetStart");

                Assert.Equal("ViewCamera", app.Current);
                // Let's-get-started enters the camera with a CameraViewModel it made itself.
                Assert.IsType<CameraViewModel>(app.Navigation.CurrentView.Model);
            }
        }

        [Fact]
        public void CameraTakesAPictureRedoesItAndContinuesToOutlineWithIt()
        {
            using (AppScene app = AppScene.Boot())
            {
                var model = new CameraViewModel();
                app.GoTo("ViewCamera", model);
                UILabelBase message = app.Get<UILabelBase>("Message");
                Assert.Equal(STEP_ONE, message.Text);

                // The capture waits for the end of the frame of the tap.
                app.TapObject("btnTakePicture");
                // Step two: the prompt asks what next, Redo and Continue show, the picture's
                // renderer is on and the model holds the captured texture.
                Assert.Equal("What would you like to do?", message.Text);
                Assert.True(app.Get<UIButtonBase>("btnRedo").Visible);
                Assert.True(app.Get<UIButtonBase>("btnContinue").Visible);
                Assert.True(app.Find("TakenPictureBuffer").renderer.enabled);
                Assert.NotNull(model.TextureBuffer);

                // Redo goes back to step one, hiding Continue and the picture.
                app.TapObject("btnRedo");
                Assert.Equal(STEP_ONE, message.Text);
                Assert.False(app.Get<UIButtonBase>("btnContinue").Visible);
                Assert.False(app.Find("TakenPictureBuffer").renderer.enabled);

                app.TapObject("btnTakePicture");
                // Kept so the checks below can show that Continue passes on this very texture
                // object.
                Texture2D picture = model.TextureBuffer;
                app.TapObject("btnContinue");

                Transform outline = app.Find("ViewOutline");
                // The outline's own model and its TakenPictureBuffer material both hold that same
                // instance.
                Assert.Same(picture, ((OutlineViewModel)outline.GetComponent<OutlineController>().Model).TextureBuffer);
                Assert.Same(picture, outline.Find("TakenPictureBuffer").renderer.material.mainTexture);
            }
        }

        [Fact]
        public void CameraOpensTheMainMenuOnStartWhenThatSettingIsOn()
        {
            using (AppScene app = AppScene.Boot())
            {
                // Written before entering, so the camera's start finds the setting on and opens
                // the menu dialog at once.
                new SettingsDA().SetShowMenuOnStart(true);
                app.GoTo("ViewCamera", new CameraViewModel());

                Assert.Equal("DialogMainMenu", app.Current);
            }
        }

        [Fact]
        public void OutlineDrawsUndoesAndClearsAreasAndHandsTheClosedOnesToProductFill()
        {
            using (AppScene app = AppScene.Boot())
            {
                // Entering the outline shows its hint dialog first, and btnStart closes it so the
                // outline takes input.
                app.GoTo("ViewOutline", new OutlineViewModel { TextureBuffer = new Texture2D(8, 8), DeletePreviousOutlines = true });
                Assert.Equal("DialogOutline", app.Current);
                app.TapObject("btnStart");
                // This is the reference for At: the taps below are fractions of its renderer
                // bounds, measured from its middle.
                Transform outline = app.Find("ViewOutline");

                // Clear All right after entering leaves area mode on, so the taps below draw.
                app.TapObject("btnClearAll");

                // Done is disabled while no area can continue, and a disabled button ignores taps.
                Assert.Equal(State.Disabled, app.Get<UIButtonBase>("btnDone").State);
                // The tap is dropped and the app stays on the outline.
                app.TapObject("btnDone");
                Assert.Equal("ViewOutline", app.Current);

                // The first tap makes an area and its first point, the next ones add points.
                TapAt(app, At(outline, -0.2f, 0));
                TapAt(app, At(outline, 0.2f, 0));
                // Points a (-0.2, 0), b (0.2, 0) and c (0, 0.3) make a triangle in one area.
                TapAt(app, At(outline, 0, 0.3f));
                Assert.Single(outline.GetComponentsInChildren<WaypointContainerController>());
                // Captured before the insert below, so it holds just the three tapped points.
                Waypoint[] points = outline.GetComponentsInChildren<Waypoint>();
                Assert.Equal(3, points.Length);

                // A tap on the line from a to b inserts a point there.
                TapAt(app, At(outline, 0, 0));
                Assert.Equal(4, outline.GetComponentsInChildren<Waypoint>().Length);

                Transform third = points[2].transform;
                Vector3 before = third.position;
                Vector3 moved = At(outline, 0.1f, 0.35f);
                // The target keeps the point's own z, so the drag changes only x and y. The x is
                // then compared to one decimal place.
                Drag(app, third.position, new Vector3(moved.x, moved.y, third.position.z));
                Assert.Equal(moved.x, third.position.x, 1);

                // A tap on the first point ends the outline there and closes the area.
                TapAt(app, points[0].transform.position);
                WaypointContainerController area = outline.GetComponentInChildren<WaypointContainerController>();
                Assert.True(area.HasCompletedMesh);
                Assert.True(area.transform.Find("GeneratedMesh").renderer.enabled);
                // Done turns enabled only after one more frame.
                app.Frames(1);
                Assert.Equal(State.Enabled, app.Get<UIButtonBase>("btnDone").State);

                // Undo takes back the closing point, then the move.
                app.TapObject("btnUndo");
                Assert.False(area.HasCompletedMesh);
                Assert.Equal(State.Disabled, app.Get<UIButtonBase>("btnDone").State);
                app.TapObject("btnUndo");
                // The second undo puts the point back exactly where it was before the drag.
                Assert.Equal(before, third.position);

                // Closed again; a second area is undone as a whole.
                TapAt(app, points[0].transform.position);
                app.TapObject("btnAddNewArea");
                // With area mode on again, this single tap starts a second area.
                TapAt(app, At(outline, 0, -0.2f));
                Assert.Equal(2, outline.GetComponentsInChildren<WaypointContainerController>().Length);
                app.TapObject("btnUndo");
                Assert.Single(outline.GetComponentsInChildren<WaypointContainerController>());

                // Done, enabled again by the closed area, moves on to product fill.
                app.TapObject("btnDone");
                var fill = (ProductFillViewModel)app.Find("ViewProductFill").GetComponent<ProductFillController>().Model;
                // Product fill gets exactly one mesh container, the closed area's own view model,
                // and is told to remove meshes made earlier.
                Assert.Same(area.ViewModel, Assert.Single(fill.MeshContainers));
                Assert.True(fill.RemovePreviouslyCreatedMeshes);

                // Back on the outline (past the fill hints), with a new area begun, Clear All drops
                // every area and turns area mode back on.
                app.Navigation.PreviousView();
                app.Navigation.PreviousView();
                app.TapObject("btnStart");
                Assert.Equal("ViewOutline", app.Current);
                TapAt(app, At(outline, 0, -0.2f));
                // Starting an area turned area mode off.
                Assert.False(app.Get<UIToggleButtonBase>("btnAddNewArea").Toggled);
                app.TapObject("btnClearAll");
                Assert.Empty(outline.GetComponentsInChildren<WaypointContainerController>());
                Assert.True(app.Get<UIToggleButtonBase>("btnAddNewArea").Toggled);
            }
        }

        [Fact]
        public void OutlineUndoActsOnTheAreaEachEntryRecordedAndForgetsDeletedOutlines()
        {
            using (AppScene app = AppScene.Boot())
            {
                // One model is used for both entries, so its DeletePreviousOutlines at the second
                // entry decides whether the first area survives.
                var model = new OutlineViewModel { TextureBuffer = new Texture2D(8, 8), DeletePreviousOutlines = true };
                app.GoTo("ViewOutline", model);
                app.TapObject("btnStart");
                Transform outline = app.Find("ViewOutline");
                TapAt(app, At(outline, 0, -0.2f));

                // A new picture deletes the outlines; undo then finds nothing left to take back.
                model.DeletePreviousOutlines = true;
                app.GoTo("ViewOutline", model);
                app.TapObject("btnStart");
                // Undo on the emptied outline changes nothing, and the taps after it still draw a
                // first area.
                app.TapObject("btnUndo");
                TapAt(app, At(outline, -0.2f, 0));
                TapAt(app, At(outline, 0.2f, 0));
                TapAt(app, At(outline, 0, 0.3f));
                // Only one area exists, so the area drawn before the second entry is gone.
                WaypointContainerController first = Assert.Single(outline.GetComponentsInChildren<WaypointContainerController>());
                Waypoint[] points = first.GetComponentsInChildren<Waypoint>();
                TapAt(app, points[0].transform.position);
                Mesh mesh = first.transform.Find("GeneratedMesh").GetComponent<MeshFilter>().mesh;
                // The closed triangle's generated mesh has one vertex per point.
                Assert.Equal(3, mesh.vertices.Length);

                // With a second area begun, a point inserted on the first area's line is undone
                // there, and the first area's mesh loses it again.
                app.TapObject("btnAddNewArea");
                TapAt(app, At(outline, 0, -0.2f));
                // (0, 0) lies on the first area's line from a to b. The point goes there rather
                // than to the second area just begun, and that mesh grows to four vertices.
                TapAt(app, At(outline, 0, 0));
                Assert.Equal(4, mesh.vertices.Length);
                app.TapObject("btnUndo");
                Assert.Equal(3, mesh.vertices.Length);
                // Host output holds no line about Mesh.vertices, even though the mesh shrank from
                // four vertices back to three.
                Assert.DoesNotContain(Host.Output, line => line.Contains("Mesh.vertices"));

                // A move in the first area, a third area: undoing all three removes the second area.
                Drag(app, points[2].transform.position, At(outline, 0.1f, 0.35f));
                app.TapObject("btnAddNewArea");
                TapAt(app, At(outline, 0.3f, -0.3f));
                // The undo entries left are the second area, the move and the third area. Three
                // undos take them back newest first, so the last one removes the second area.
                for (int i = 0; i < 3; i++)
                {
                    app.TapObject("btnUndo");
                }
                // Destroyed objects leave the hierarchy at the end of the frame, so a frame runs
                // before the areas are counted.
                app.Frames(1);
                Assert.Same(first, Assert.Single(outline.GetComponentsInChildren<WaypointContainerController>()));
            }
        }

        [Fact]
        public void ProductFillLaysTexturesTurnsTiltsZoomsMovesTheToolboxAndClearsOnLeaving()
        {
            using (AppScene app = AppScene.Boot())
            {
                // Seven carpets: one more than the scroller shows.
                for (int i = 0; i < 7; i++)
                {
                    new ProductsDA().AddProduct("P" + i, (int)FlooringType.Carpet, "P" + i + ".png", i, DateTime.Now);
                    File.WriteAllBytes(Path.Combine(DirectorBase.ImageDirectory, "P" + i + ".png"), new Texture2D(4, 4).EncodeToPNG());
                }
                var mesh = new WaypointContainerViewModel();
                mesh.Verticies.AddRange(new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(0, 1, 1) });
                mesh.Triangles.AddRange(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) });
                var model = new ProductFillViewModel { TextureBuffer = new Texture2D(8, 8) };
                // One triangle at depth 1, which product fill draws as Mesh-0 with the GUI_Mask
                // material.
                model.MeshContainers.Add(mesh);
                app.GoTo("ViewProductFill", model);
                app.TapObject("btnStart");
                Transform view = app.Find("ViewProductFill");
                Assert.Equal("GUI_Mask", view.Find("Mesh-0/GeneratedMesh").renderer.material.name);

                // A product type fills the scroller and lays its first texture on the floor.
                app.TapObject("btnTypeCarpet");
                Renderer floor = app.Find("FlooringObject").renderer;
                Assert.Equal("P0.png", floor.material.mainTexture.name);
                Transform scroller = app.Find("ProductTextures");
                // All seven products become items. The first item is toggled, and item 1 is
                // labelled P1.
                BelveRoToggleButton[] items = scroller.GetComponentsInChildren<BelveRoToggleButton>();
                Assert.Equal(7, items.Length);
                Assert.True(items[0].Toggled);
                Assert.Equal("P1", items[1].transform.Find("Text").GetComponent<TextMesh>().text);
                // Tapping item 1 lays P1 on the floor and untoggles item 0.
                app.TapObject(items[1].transform);
                Assert.Equal("P1.png", floor.material.mainTexture.name);
                Assert.False(items[0].Toggled);

                // A drag along the strip above the items scrolls them, no further than the list
                // reaches past the scroller, and back no further than its start.
                Vector3 first = items[0].transform.position;
                // This is how far the list reaches past the scroller: seven item widths less the
                // scroller's width. If the scroller were six items wide, that would be one item
                // width.
                float overhang = 7 * items[0].renderer.bounds.size.x - scroller.renderer.bounds.size.x;
                // The drag covers 80 percent of the scroller's width near its top edge, which is
                // more than the overhang, so the items stop at the limit, checked to three decimal
                // places.
                Drag(app, At(scroller, 0.4f, 0.45f), At(scroller, -0.4f, 0.45f));
                Assert.Equal(first.x - overhang, items[0].transform.position.x, 3);
                // The drag back is just as long and stops at the start position.
                Drag(app, At(scroller, -0.4f, 0.45f), At(scroller, 0.4f, 0.45f));
                Assert.Equal(first.x, items[0].transform.position.x, 3);

                app.TapObject("btnToolbox-Rotate");
                Transform handle = app.Find("RotateHandle");
                // The handle is dragged to the right edge of the rotation tool's bounds, which
                // turns the floor about y.
                Drag(app, handle.position, At(app.Find("RotationTool"), 0.5f, 0));
                Assert.NotEqual(0f, floor.transform.localRotation.eulerAngles.y);

                // Pressed mid-slider, then dragged to its top: the value goes 0.5 then 1, one degree.
                app.TapObject("btnToolbox-Perspective");
                Transform slider = app.Find("PerspectiveToolSlider");
                Drag(app, slider.position, At(slider, 0, 0.6f));
                Assert.Equal(1f, app.Get<UISliderBase>("PerspectiveToolSlider").Value);
                // Euler angles wrap into 0 to 360, so a tilt of minus one degree about x reads as
                // 359.
                Assert.Equal(359f, floor.transform.parent.localRotation.eulerAngles.x, 2);

                // Pinching in to half the distance doubles the tiling; past the cap it stays.
                app.TapObject("btnToolbox-Zoom");
                // The first pinch sets a distance of 200 pixels. 100 is half of it, so the tiling
                // doubles to 2.
                Pinch(200);
                Pinch(100);
                Assert.Equal(new Vector2(2, 2), floor.material.mainTextureScale);
                // 0.1 pixels is 2000 times closer than 200, yet the tiling stays at 2.
                Pinch(0.1f);
                Assert.Equal(new Vector2(2, 2), floor.material.mainTextureScale);
                // With no touches the fingers lift, and a frame lets the zoom tool see it.
                Host.SetTouches();
                app.Frames(1);

                // The header folds the toolbox and unfolds it raised; a drag keeps it in its box.
                Transform toolbox = app.Find("Toolbox-DragArea");
                app.TapObject("btnToolbox-Header");
                Assert.False(app.Get<UIGroupBase>("Group-Elements").Visible);
                app.TapObject("btnToolbox-Header");
                Assert.True(app.Get<UIGroupBase>("Group-Elements").Visible);
                Assert.True(toolbox.position.y >= 1.0028f);
                Drag(app, toolbox.position, At(view, 0.2f, -0.4f));
                // The toolbox follows the drag across to 0.2 of the view's width but keeps its
                // raised y of 1.00283 instead of going down to the target.
                Assert.Equal(At(view, 0.2f, 0).x, toolbox.position.x, 3);
                Assert.Equal(1.00283f, toolbox.position.y, 3);

                // Leaving for the camera clears product fill. The items and Mesh-0 are gone, and
                // the floor is hidden and no longer shows P1. The type and zoom toggles are off,
                // and the Camera object's camera is disabled.
                app.GoTo("ViewCamera", new CameraViewModel());
                Assert.Empty(app.Find("ProductTextures").GetComponentsInChildren<BelveRoToggleButton>());
                Assert.Null(view.Find("Mesh-0"));
                Assert.False(floor.enabled);
                // The floor's texture may be gone entirely, so a null texture counts as a null
                // name.
                Assert.NotEqual("P1.png", floor.material.mainTexture == null ? null : floor.material.mainTexture.name);
                Assert.False(app.Get<UIToggleButtonBase>("btnTypeCarpet").Toggled);
                Assert.False(app.Get<UIToggleButtonBase>("btnToolbox-Zoom").Toggled);
                Assert.False(app.Find("Camera").GetComponent<Camera>().enabled);
            }
        }

        [Fact]
        public void SettingsShowsAndSavesTheThreeToggles()
        {
            using (AppScene app = AppScene.Boot())
            {
                // The hints, menu-on-start and welcome-screen toggles, in that order. A new
                // database shows them as on, off, on.
                string[] toggles = { "btnHelpfulHints", "btnMainMenu", "btnWelcomeScreen" };
                app.GoTo("viewSettings", new SettingsViewModel());
                Assert.Equal(new[] { true, false, true }, toggles.Select(t => app.Get<UIToggleButtonBase>(t).Toggled));

                foreach (string toggle in toggles)
                {
                    // Each tap flips its toggle and stores it at once, as the SettingsDA reads
                    // right after this loop show.
                    app.TapObject(toggle);
                }
                var settings = new SettingsDA();
                Assert.Equal(new[] { false, true, false }, new[] { settings.GetShowHints(), settings.GetShowMenuOnStart(), settings.GetShowWelcomeScreen() });

                // Entering again shows the stored values.
                app.GoTo("viewSettings", new SettingsViewModel());
                Assert.Equal(new[] { false, true, false }, toggles.Select(t => app.Get<UIToggleButtonBase>(t).Toggled));
            }
        }

        [Fact]
        public void MenuButtonOpensAndClosesTheSlidingMainMenuWhoseEntriesOpenTheirViews()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                app.TapObject("btnAndroidMenu");
                Assert.Equal("DialogMainMenu", app.Current);
                Transform panel = app.Find("TranslationGroup");
                float start = panel.position.x;
                // The panel slides over these five frames, so its x ends up right of where it
                // opened.
                app.Frames(5);
                Assert.True(panel.position.x > start);
                app.TapObject("btnAndroidMenu");
                Assert.Equal("ViewCamera", app.Current);

                // A tap on the menu's backdrop closes it too.
                app.TapObject("btnAndroidMenu");
                app.TapObject("DialogMainMenu");
                Assert.Equal("ViewCamera", app.Current);

                // Each entry is the menu button, the view or dialog it opens, and the type of
                // model that view gets.
                var entries = new[]
                {
                    Tuple.Create("btnIHS", "ViewWeb", typeof(InHomeShoppingViewModel)),
                    Tuple.Create("btnAbout", "DialogAbout", typeof(AboutViewModel)),
                    Tuple.Create("btnBlog", "ViewWeb", typeof(BlogViewModel)),
                    Tuple.Create("btnHelp", "ViewWeb", typeof(HelpViewModel)),
                    Tuple.Create("btnLocator", "ViewWeb", typeof(LocatorViewModel)),
                    Tuple.Create("btnSettings", "viewSettings", typeof(SettingsViewModel)),
                    Tuple.Create("btnCamera", "ViewCamera", typeof(CameraViewModel)),
                    Tuple.Create("btnTutorial", "ViewMovie", typeof(TutorialMoviePlayerViewModel)),
                };
                foreach (var entry in entries)
                {
                    // Every entry opens from the camera, with the menu freshly opened.
                    app.GoTo("ViewCamera", new CameraViewModel());
                    app.TapObject("btnAndroidMenu");
                    app.TapObject(entry.Item1);
                    Assert.Equal(entry.Item2, app.Current);
                    Assert.IsType(entry.Item3, app.Navigation.CurrentView.Model);
                }
            }
        }

        [Fact]
        public void AboutShowsTheVersionOkClosesItAndReportOpensTheWebViewOverTheViewBelow()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                app.GoTo("DialogAbout", new AboutViewModel());
                Assert.Equal("Version 1.2", app.Get<UILabelBase>("txtVersion").Text);
                app.TapObject("btnOk");
                Assert.Equal("ViewCamera", app.Current);

                // The dialog is closed before the web view opens, so back leads to the camera.
                app.GoTo("DialogAbout", new AboutViewModel());
                app.TapObject("btnReportAProblem");
                Assert.Equal("ViewWeb", app.Current);
                Assert.IsType<ReportAProblemViewModel>(app.Navigation.CurrentView.Model);
                app.Navigation.PreviousView();
                Assert.Equal("ViewCamera", app.Current);
            }
        }

        [Fact]
        public void BackKeyOnCameraOpensExitWhoseCancelReturnsAndOkQuits()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                // The back key on the camera opens the Exit dialog over it, and the camera view
                // stays at its panel distance.
                Host.PressKey(KeyCode.Escape);
                Assert.Equal("DialogExit", app.Current);
                Assert.Equal(DirectorBase.CAMERA_DISTANCE_FROM_PANEL, app.Find("ViewCamera").localPosition.z);

                app.TapObject("btnCancel");
                Assert.Equal("ViewCamera", app.Current);
                Assert.False(Application.HasQuit);

                Host.PressKey(KeyCode.Escape);
                // The back key opens Exit again, and OK quits.
                app.TapObject("btnOk");
                Assert.True(Application.HasQuit);
            }
        }

        [Fact]
        public void NavigationBarSetsButtonsTitleAndInfoPerViewAndLogsEachScreen()
        {
            using (AppScene app = AppScene.Boot())
            {
                UIButtonBase back = app.Get<UIButtonBase>("btnBack"), menu = app.Get<UIButtonBase>("btnAndroidMenu");
                UILabelBase title = app.Get<UILabelBase>("Title");
                // Before any view, the bar shows neither back nor menu.
                Assert.False(back.Visible || menu.Visible);

                app.GoTo("ViewWelcome");
                // The welcome view turns off the back button's collider and the background image.
                Assert.False(back.collider.enabled);
                Assert.False(app.Find("BackgroundImage").renderer.enabled);

                app.GoTo("ViewCamera", new CameraViewModel());
                Assert.True(menu.Visible && !back.Visible);
                Assert.Equal("Flooring at your Fingertips", title.Text);
                Assert.False(app.Navigation.IsNavigationInfoVisible);

                app.GoTo("ViewOutline", new OutlineViewModel { TextureBuffer = new Texture2D(8, 8) });
                app.TapObject("btnStart");
                Assert.True(back.Visible && !menu.Visible);
                Assert.Equal("Outline Floor Area", title.Text);
                Assert.True(app.Navigation.IsNavigationInfoVisible && app.Navigation.IsNavigationIconVisible);
                // The leading spaces are part of the expected message.
                Assert.Equal("        Outline Floor", app.Navigation.NavigationInfoMessage);

                // The info area opens the outline hints; without a model the title is the view's name.
                app.TapObject("btnInfoArea");
                Assert.Equal("DialogOutline", app.Current);
                Assert.Equal("DialogOutline", title.Text);
                Assert.False(app.Navigation.IsNavigationInfoVisible);

                // Each entry names the view and its controller type in parentheses, and the log
                // holds seven entries by this point.
                Assert.Contains("Loading Complete - ViewCamera (Assets.Code.CameraController)", app.Analytics.LoggedScreens);
                Assert.Equal(7, app.Analytics.LoggedScreens.Count);
            }
        }

        #region Input
        /// <summary>
        /// The point at these fractions of the object's width and height from its middle.
        /// </summary>
        private static Vector3 At(Transform t, float x, float y)
        {
            // The point comes from the renderer's world bounds, so the object needs a renderer,
            // and z is always the centre's. For bounds centred at (0, 1, 5) and sized (2, 4, 0),
            // At(t, 0.5, -0.25) is (1, 0, 5).
            Bounds b = t.renderer.bounds;
            return new Vector3(b.center.x + x * b.size.x, b.center.y + y * b.size.y, b.center.z);
        }

        private static void TapAt(AppScene app, Vector3 world)
        {
            // The world point becomes a screen point through app.ScreenPoint before Host taps
            // there.
            Host.Tap(app.ScreenPoint(world));
        }

        /// <summary>
        /// Presses at one world point, moves to the other, releases there: a frame each.
        /// </summary>
        private static void Drag(AppScene app, Vector3 from, Vector3 world)
        {
            Host.PointerDown(app.ScreenPoint(from));
            Host.RunFrame();
            Host.PointerMove(app.ScreenPoint(world));
            Host.RunFrame();
            // The move and the release at the same point each get their own frame, so the app sees
            // the move before the finger lifts.
            Host.PointerUp(app.ScreenPoint(world));
            Host.RunFrame();
        }

        /// <summary>
        /// Two touches this many pixels apart, for one frame.
        /// </summary>
        private static void Pinch(float distance)
        {
            // Both touches sit at x 320 and report Moved, with finger 1 that many pixels above
            // finger 0's y of 500. Only the gap between them changes from one call to the next.
            Host.SetTouches(
                new Touch { fingerId = 0, position = new Vector2(320, 500), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = new Vector2(320, 500 + distance), phase = TouchPhase.Moved });
            Host.RunFrame();
        }
        #endregion
    }
}
