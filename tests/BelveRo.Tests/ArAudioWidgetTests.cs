/*
 * Unit tests that drive the AR behaviours, the AudioManager source pool, the IMGUI widgets,
 * SceneViewManager and smaller framework components on the engine host. Most tests start from
 * Host.Reset, directly or through StartAr or StartAudio, then add components to fresh GameObjects,
 * run frames with Host.RunFrame or Host.RunFrames, and assert on renderer, collider, audio source
 * or navigation state. Tests that need the whole app use AppScene.Build or AppScene.Boot inside a
 * using block, so the scene's Dispose resets the host and the app's statics when the test ends.
 * The private helpers Child, Widget, StartAr, StartAudio and Sources build the small fixtures
 * these tests share.
 */
#region Namespace References
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets.Code;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using Xunit;
using UI = LandeRa.Unity.Application.UI;
#endregion

namespace BelveRo.Tests
{
    /// <summary>
    /// The AR behaviours, AudioManager, the IMGUI widgets, SceneViewManager and the smaller
    /// framework pieces.
    /// </summary>
    public class ArAudioWidgetTests
    {
        #region AR behaviours
        [Fact]
        public void TrackedTrackableShowsItsChildrenAndALostOneHidesThem()
        {
            Host.Reset();
            var target = new GameObject("Target");
            var trackable = target.AddComponent<ImageTargetBehaviour>();
            trackable.TrackableName = "Floor";
            target.AddComponent<DefaultTrackableEventHandler>();
            GameObject model = Child(target, "Model");
            var box = model.AddComponent<BoxCollider>();
            // A frame runs before the status changes are fed in, so the new behaviours have
            // started first.
            Host.RunFrame();

            // NOT_FOUND counts as lost: the child's renderer and its collider are both switched
            // off.
            trackable.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
            Assert.False(model.renderer.enabled);
            Assert.False(box.enabled);

            // EXTENDED_TRACKED counts as found: both are switched back on and the trackable's name
            // is written to Host.Output.
            trackable.OnTrackerUpdate(TrackableBehaviour.Status.EXTENDED_TRACKED);
            Assert.True(model.renderer.enabled);
            Assert.True(box.enabled);
            Assert.Contains("Trackable Floor found", Host.Output);
        }

        [Fact]
        public void MaskOutPutsTheMaskMaterialOnEverySlot()
        {
            StartAr();
            var mask = (Material)Resources.Load("GUI_Mask", typeof(Material));
            var floor = (Material)Resources.Load("Outline-Selected-BG", typeof(Material));
            var single = new GameObject("Single");
            single.AddComponent<MeshRenderer>().sharedMaterial = floor;
            single.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
            var several = new GameObject("Several");
            // The second material is a copy, so the renderer has two distinct slots and the check
            // proves that each slot is replaced, not just the first.
            several.AddComponent<MeshRenderer>().sharedMaterials = new[] { floor, new Material(floor) };
            several.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
            Host.RunFrame();

            Assert.Same(mask, single.renderer.sharedMaterial);
            Assert.Equal(new[] { mask, mask }, several.renderer.sharedMaterials);
        }

        [Fact]
        public void TurnOffRemovesTheMeshAndTurnOffWordTheRendererAndText()
        {
            StartAr();
            var shape = new GameObject("Shape");
            shape.AddComponent<MeshRenderer>();
            shape.AddComponent<MeshFilter>();
            shape.AddComponent<TurnOffBehaviour>();
            var word = new GameObject("Word");
            word.AddComponent<MeshRenderer>();
            GameObject text = Child(word, "Text");
            word.AddComponent<TurnOffWordBehaviour>();
            Host.RunFrame();

            Assert.Null(shape.GetComponent<MeshRenderer>());
            Assert.Null(shape.GetComponent<MeshFilter>());
            Assert.Null(word.GetComponent<MeshRenderer>());
            // Unity's overloaded == returns true for a destroyed object while the C# reference is
            // still set, so this checks that the Text child was destroyed; Assert.Null would not.
            Assert.True(text == null);
        }

        [Fact]
        public void KeepAliveBringsAnArCameraAndTheFactoryStarterInstallsTheFactory()
        {
            Host.Reset();
            var ar = new GameObject("ARCamera");
            ar.AddComponent<KeepAliveBehaviour>();
            ar.AddComponent<ComponentFactoryStarterBehaviour>();

            // No frame is run, so these components must already exist once AddComponent returns.
            Assert.NotNull(ar.GetComponent<QCARBehaviour>());
            Assert.NotNull(ar.GetComponent<Camera>());
            Assert.True(QCARRuntimeUtilities.IsQCAREnabled());
            Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
        }

        [Fact]
        public void ToggleQCARBehaviourSwitchesTheArCameraAndRefocusesOnEnable()
        {
            using (AppScene.Build())
            {
                // Build runs no frame itself, so one is run here before the scene's ARCamera is
                // looked up.
                Host.RunFrame();
                var qcar = GameObject.Find("ARCamera").GetComponent<QCARBehaviour>();
                // The focus is set to normal first, so the checks can tell that disabling leaves
                // it alone and enabling switches it to continuous autofocus.
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);

                CameraController.ToggleQCARBehaviour(false);
                Assert.False(qcar.enabled);
                Assert.False(QCARRuntimeUtilities.IsQCAREnabled());
                Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.CurrentFocusMode);

                CameraController.ToggleQCARBehaviour(true);
                Assert.True(qcar.enabled);
                Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentFocusMode);
            }
        }
        #endregion

        #region Audio
        [Fact]
        public void AudioManagerPlaysTheCameraClipReusesIdleSourcesAndRefusesASecondCopy()
        {
            // With the pool field nulled, this first Play creates the only source in the scene.
            StartAudio();
            AudioManager.Play("camera");
            AudioSource first = Sources().Single();
            Assert.True(first.isPlaying);
            Assert.Equal("camera", first.clip.name);
            Assert.Equal(0.5f, first.clip.length, 3);

            // Passing false refuses a second copy while "camera" is already playing, so no source
            // is added.
            AudioManager.Play("camera", false);
            Assert.Single(Sources());
            // With the default, the busy first source cannot be reused, so a second source joins
            // the pool.
            AudioManager.Play("camera");
            Assert.Equal(2, Sources().Length);

            // Enough frames run for both sources to finish their half-second clip; the next Play
            // then reuses an idle source instead of adding a third.
            Host.RunFrames(20);
            Assert.DoesNotContain(Sources(), s => s.isPlaying);
            AudioManager.Play("camera");
            Assert.Equal(2, Sources().Length);
            Assert.Single(Sources(), s => s.isPlaying);

            // A clip that does not load leaves its source idle in the pool, for the next play.
            AudioManager.Play("missing");
            AudioManager.Play("camera");
            Assert.Equal(2, Sources().Length);
        }

        [Fact]
        public void AudioManagerStopsByNameAllButOneAndAll()
        {
            StartAudio();
            Resources.Register("click", new AudioClip { name = "click" });
            AudioManager.Play("camera", true, true);
            // The fourth argument is the volume, read back from the click source below.
            AudioManager.Play("click", true, true, 0.5f);
            AudioSource camera = Sources().Single(s => s.clip.name == "camera");
            AudioSource click = Sources().Single(s => s.clip.name == "click");
            Assert.Equal(0.5f, click.volume);

            AudioManager.Stop("click");
            Assert.True(camera.isPlaying);
            Assert.False(click.isPlaying);

            AudioManager.Play("click", true, true);
            // The source whose clip is named "camera" keeps playing although the argument is
            // capitalised, so the name match is expected to ignore case.
            AudioManager.StopAll("Camera");
            Assert.True(camera.isPlaying);
            Assert.False(click.isPlaying);

            AudioManager.StopAll();
            Assert.False(camera.isPlaying);
        }
        #endregion

        #region IMGUI widgets and scaffolding
        [Fact]
        public void UIButtonFiresTappedOnForAClickInsideItsRectOnly()
        {
            Host.Reset();
            // The rect spans x 100 to 300 and y 100 to 200 in GUI space; taps are given in screen
            // space with y measured from the bottom, so Screen.height - 150 lands at GUI y 150. x
            // 200 is inside the rect, x 50 is outside.
            var button = new UIButton(new Rect(100, 100, 200, 100), new[] { "normal", "pressed" });
            int taps = 0;
            button.TappedOn += () => taps++;
            new GameObject("GUI").AddComponent<GuiDrawer>().Element = button;

            Host.Tap(new Vector2(200, Screen.height - 150));
            Assert.Equal(1, taps);
            Host.Tap(new Vector2(50, Screen.height - 150));
            Assert.Equal(1, taps);
        }

        [Fact]
        public void UIRectScalesEveryValueByScreenWidth()
        {
            // Screen.width is shared by every test, so it is saved here and restored in the
            // finally block.
            int width = Screen.width;
            Screen.width = 800;
            try
            {
                Rect rect = new UIRect(0.1f, 0.5f, 0.25f, 0.1f).rect;
                // Every value, the height included, is multiplied by the width of 800: 0.1 gives
                // 80, 0.5 gives 400, 0.25 gives 200.
                Assert.Equal(new[] { 80f, 400f, 200f, 80f }, new[] { rect.x, rect.y, rect.width, rect.height });
            }
            finally
            {
                Screen.width = width;
            }
        }

        [Fact]
        public void SceneViewManagerInitsThenUpdatesInputBeforeItsManagerAndDraws()
        {
            Host.Reset();
            var go = new GameObject("SceneView");
            var manager = go.AddComponent<AppManager>();
            go.AddComponent<SceneViewManager>().mAppManager = manager;
            // The count is read before the frames run, and each frame adds one to it.
            int input = InputController.UpdateCount;

            Host.RunFrames(2);

            // InitManager runs once; then, in each frame, the input update comes before
            // UpdateManager, and Draw follows.
            Assert.Equal(new[] { "InitManager", "UpdateManager after input " + (input + 1), "Draw", "UpdateManager after input " + (input + 2), "Draw" }, manager.Calls);
        }
        #endregion

        #region Framework pieces
        [Fact]
        public void AnimatedPaneCyclesWhileItsViewIsCurrentAndPausesOtherwise()
        {
            using (AppScene scene = AppScene.Boot())
            {
                Texture2D[] textures = { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
                GameObject go = Child(scene.Find("viewSplash").gameObject, "Animation");
                var pane = go.AddComponent<UI.UIAnimatedPane>();
                pane.AnimatedTextures = new List<Texture2D>(textures);
                // Each frame, after a short sleep, advances the pane one texture, wrapping after
                // the last: four frames show textures 1, 2, 0 and 1.
                pane.AnimationInterval = 1;

                var shown = new List<Texture>();
                for (int i = 0; i < 4; i++)
                {
                    Thread.Sleep(5);
                    Host.RunFrame();
                    shown.Add(go.renderer.material.mainTexture);
                }
                Assert.Equal(new Texture[] { textures[1], textures[2], textures[0], textures[1] }, shown);

                // Once ViewWelcome is current the splash is not, so the pane stays on textures[1]
                // through the later frames.
                scene.GoTo("ViewWelcome");
                Thread.Sleep(5);
                scene.Frames(2);
                Assert.Same(textures[1], go.renderer.material.mainTexture);
            }
        }

        [Fact]
        public void ClickablePaneOpensThePackageView()
        {
            using (AppScene scene = AppScene.Boot())
            {
                // The pane is expected to open a view by this name, so the view gets the
                // Background child that views carry and an Ordinal clear of the scene's own.
                var view = new GameObject("viewPrivateCollectionsPackageView");
                view.transform.parent = scene.Root;
                view.AddComponent<MeshRenderer>();
                Child(view, UIBaseObj.TRANSFORM_BACKGROUND);
                view.AddComponent<UIViewBase>().Ordinal = 100;
                GameObject pane = Widget(scene, "PackagesPane", 0);
                pane.AddComponent<UI.UIClickablePane>();
                // One frame runs so the new view and pane have started before the tap.
                scene.Frames(1);

                scene.TapObject(pane.transform);

                Assert.Equal("viewPrivateCollectionsPackageView", scene.Current);
            }
        }

        [Fact]
        public void BelveRoToggleButtonTurnsItsSiblingsOff()
        {
            using (AppScene scene = AppScene.Boot())
            {
                var buttons = new BelveRoToggleButton[3];
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i] = Widget(scene, "btnType" + i, i - 1).AddComponent<BelveRoToggleButton>();
                    // The first button starts off and the other two start on.
                    buttons[i].Toggled = i > 0;
                }
                scene.Frames(1);

                scene.TapObject(buttons[0].transform);

                // Tapping the first button turns it on and each of its siblings off.
                Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.Toggled));
            }
        }

        [Fact]
        public void TextureAtlasAppliesTheTableRectsThroughTheDirector()
        {
            // Build is used so that a director exists for the atlas to read its table through.
            using (AppScene.Build())
            {
                var atlas = new GameObject("Atlas");
                GameObject about = Child(atlas, "About-BG");
                GameObject other = Child(atlas, "Unlisted");
                atlas.AddComponent<UI.UITextureAtlas>();
                Host.RunFrame();

                Material m = about.renderer.material;
                Assert.Equal(new[] { 0.2304688f, 0.1757813f, 0.2641602f, 0.07299805f }, new[] { m.mainTextureOffset.x, m.mainTextureOffset.y, m.mainTextureScale.x, m.mainTextureScale.y });
                // A child not in the table keeps the default texture scale of 1.
                Assert.Equal(1f, other.renderer.material.mainTextureScale.x);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Draws one IMGUI element in OnGUI, as AppManager's views do.
        /// </summary>
        private class GuiDrawer : MonoBehaviour
        {
            public UIElement Element;

            private void OnGUI()
            {
                // Element must be set before the first OnGUI call, as the test does right after
                // adding the component.
                Element.Draw();
            }
        }

        /// <summary>
        /// A clickable widget on the splash view, in front of it, column steps across.
        /// </summary>
        private static GameObject Widget(AppScene scene, string name, float column)
        {
            GameObject go = Child(scene.Find("viewSplash").gameObject, name);
            // Local y 1 puts the widget towards the camera, in front of the view's plane, and
            // column steps it along local z, across the screen.
            go.transform.localPosition = new Vector3(0, 1, column);
            go.AddComponent<BoxCollider>();
            return go;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            // The renderer is what the tests read materials and enabled state from.
            child.AddComponent<MeshRenderer>();
            return child;
        }

        /// <summary>
        /// An empty scene with the AR camera running.
        /// </summary>
        private static void StartAr()
        {
            Host.Reset();
            // The QCARBehaviour is what MaskOutBehaviour and the TurnOff behaviours run alongside
            // in these tests.
            new GameObject("ARCamera").AddComponent<QCARBehaviour>();
        }

        /// <summary>
        /// An empty scene and an empty source pool, as at the app's start.
        /// </summary>
        private static void StartAudio()
        {
            Host.Reset();
            // Clearing AudioManager's private static pool keeps sources from an earlier test out
            // of the counts below.
            typeof(AudioManager).GetField("_audioSources", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        private static AudioSource[] Sources()
        {
            // The pool is measured through every AudioSource in the scene, so sources from other
            // objects would be counted too.
            return UnityEngine.Object.FindObjectsOfType<AudioSource>();
        }
        #endregion
    }
}
