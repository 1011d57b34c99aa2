using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using UnityEngine;
using Xunit;

namespace BelveRo.Tests
{
    /// <summary>
    /// Jobs 7, 11 and 12 where the app hands over to the phone: saving and sharing the design,
    /// the in-app web pages and the tutorial movie.
    /// </summary>
    public class NativeBridgeTests
    {
        private const string IHS = "http://m.flooring-store.example/in-home-shopping/app";
        private const string HELP = "http://www.flooring-store.example/app/help";
        private const string LOCATOR = "http://www.flooring-store.example/find-a-store";

        [Fact]
        public void SaveWritesTheScreenshotIntoGalleryAndTheSavedDialogClosesOrOpensAStorePage()
        {
            using (AppScene app = OpenProductFill())
            {
                // The rect runs from the type bar's bottom edge to the texture strip's top edge,
                // in pixels from the screen top; the picture is that rect.
                float top = Screen.height - app.ScreenPoint(app.Find("ProductTypesBG").renderer.bounds.min).y;
                float bottom = Screen.height - app.ScreenPoint(app.Find("ProductTextures").renderer.bounds.max).y;
                app.TapObject("btnToolbox-Save");

                Assert.Equal("DialogSavedScreenshot", app.Current);
                string file = Assert.Single(Directory.GetFiles(DirectorBase.ImageDirectory, "BelveRo-*.png"));
                Assert.Equal(file, new Native().GetLastSavedScreenshotPath());
                byte[] png = File.ReadAllBytes(file);
                Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
                Assert.InRange(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)), bottom - top - 1, bottom - top + 1);

                app.TapObject("btnExit");
                Assert.Equal("ViewProductFill", app.Current);

                // The links close the dialog first, so back from the page returns to the design.
                foreach (var link in new[] { Tuple.Create("btnInHome", IHS), Tuple.Create("btnFindStore", LOCATOR) })
                {
                    app.TapObject("btnToolbox-Save");
                    app.TapObject(link.Item1);
                    Assert.Equal("ViewWeb", app.Current);
                    Assert.Equal(link.Item2, NativeViews.WebView.Url);
                    app.TapObject("btnBack");
                    app.TapObject("btnStart");
                    Assert.Equal("ViewProductFill", app.Current);
                    app.TapObject("btnTypeCarpet");
                }
            }
        }

        [Fact]
        public void ShareSavesTheScreenshotHandsItToTheShareSheetAndOpensTheSharedDialog()
        {
            using (AppScene app = OpenProductFill())
            {
                app.TapObject("btnToolbox-Share");

                string file = Assert.Single(Directory.GetFiles(DirectorBase.ImageDirectory, "BelveRo-*.png"));
                Assert.Equal(file, NativeViews.ShareSheet.File);
                Assert.Equal("Share your design!", NativeViews.ShareSheet.Title);
                Assert.Equal("DialogSharedScreenshot", app.Current);

                // Going over to the share sheet puts the app in the background without ending it.
                Host.Pause(true);
                Assert.False(Application.HasQuit);
            }
        }

        [Fact]
        public void EachWebEntryOpensItsPageJustBelowTheNavigationBar()
        {
            using (AppScene app = AppScene.Boot())
            {
                float barHeight = Screen.height - app.ScreenPoint(app.Navigation.renderer.bounds.min).y;
                var entries = new[]
                {
                    Tuple.Create(new[] { "btnIHS" }, IHS),
                    Tuple.Create(new[] { "btnBlog" }, "http://www.flooring-store.example/blog"),
                    Tuple.Create(new[] { "btnHelp" }, HELP),
                    Tuple.Create(new[] { "btnLocator" }, LOCATOR),
                    Tuple.Create(new[] { "btnAbout", "btnReportAProblem" }, "http://www.flooring-store.example/app/reportaproblem"),
                };
                foreach (var entry in entries)
                {
                    app.GoTo("ViewCamera", new CameraViewModel());
                    app.TapObject("btnAndroidMenu");
                    foreach (string button in entry.Item1)
                    {
                        app.TapObject(button);
                    }

                    Assert.Equal("ViewWeb", app.Current);
                    Assert.True(NativeViews.WebView.IsOpen);
                    Assert.Equal(entry.Item2, NativeViews.WebView.Url);
                    Assert.InRange(NativeViews.WebView.Top, barHeight, barHeight + 4);
                }
            }
        }

        [Fact]
        public void BackWalksThePagesOfAFollowedLinkThenClosesTheWebViewAndReturns()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                app.TapObject("btnAndroidMenu");
                app.TapObject("btnHelp");
                NativeViews.WebView.FollowLink(HELP + "/faq");

                // The phone's back key and the bar's back button step back alike.
                Host.PressKey(KeyCode.Escape);
                Assert.Equal("ViewWeb", app.Current);
                Assert.Equal(HELP, NativeViews.WebView.Url);

                app.TapObject("btnBack");
                Assert.False(NativeViews.WebView.IsOpen);
                Assert.Equal("ViewCamera", app.Current);
            }
        }

        [Fact]
        public void TheTutorialPlaysFullScreenAndComingBackFromThePlayerReturns()
        {
            using (AppScene app = AppScene.Boot())
            {
                app.GoTo("ViewCamera", new CameraViewModel());
                app.TapObject("btnAndroidMenu");
                app.TapObject("btnTutorial");

                Assert.Equal("ViewMovie", app.Current);
                Assert.Contains(Host.Output, line => line == "Handheld.PlayFullScreenMovie: tutorial.mp4 (Minimal, 24 bytes)");

                // The player puts the app in the background without ending it; on return the
                // movie view steps back.
                Host.Pause(true);
                Assert.False(Application.HasQuit);
                Host.Pause(false);
                app.Frames(1);
                Assert.Equal("ViewCamera", app.Current);
            }
        }

        /// <summary>
        /// Product fill past its hints, with a product type chosen so the toolbox is on screen.
        /// </summary>
        private static AppScene OpenProductFill()
        {
            AppScene app = AppScene.Boot();
            app.GoTo("ViewProductFill", new ProductFillViewModel { TextureBuffer = new Texture2D(8, 8) });
            app.TapObject("btnStart");
            app.TapObject("btnTypeCarpet");
            return app;
        }
    }
}
