/*
 * Each test runs the app's texture sync against a FlooringService started in this process on a
 * free port, serving a temporary copy of the test Data folder. The process-wide default web proxy
 * is pointed at that service, so the app's requests reach it. The constructor copies the files,
 * starts the service and sets the proxy, and Dispose undoes each step. Tests either boot the whole
 * scene or call Sync repeatedly on one shared data path to act as successive app starts. Each test
 * then checks the downloaded files and the product rows.
 */
#region Namespace References
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Assets.Code;
using BelveRo.DataAccess;
using BelveRo.Enums;
using BelveRo.Models;
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;
using UI = LandeRa.Unity.Application.UI;
#endregion

namespace BelveRo.Tests
{
    //=========================================================================//
    /// <summary>
    /// The splash's product sync against the texture service stand-in, run in this process on a
    /// free port and reached through the proxy setting, as the app reaches it with http_proxy.
    /// </summary>
    //=========================================================================//
    public class SplashSyncTests : IDisposable
    {
        /// <summary>
        /// The first-start test expects a message with this prefix ending in "/3)", matching the
        /// three rows it expects.
        /// </summary>
        private const string DOWNLOADING = "Downloading New Flooring Textures... (";
        /// <summary>
        /// Separate GUIDs keep the served folder and the app's data path apart, and Dispose deletes
        /// both.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "BelveRoTests", Guid.NewGuid().ToString("N"));
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "BelveRoTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is kept so Dispose can restore the process-wide proxy that the constructor
        /// replaces.
        /// </summary>
        private readonly IWebProxy _proxy = WebRequest.DefaultWebProxy;
        private readonly WebApplication _service;
        private AppScene _scene;

        public SplashSyncTests()
        {
            Directory.CreateDirectory(_folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
            {
                File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
            }
            // Port 0 lets the OS pick a free port, and the real address is read back from Urls
            // once the service has started.
            _service = FlooringService.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--folder", _folder });
            // The service must be started before Urls is read on the next line.
            _service.StartAsync().Wait();
            WebRequest.DefaultWebProxy = new WebProxy(_service.Urls.First());
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = _proxy;
            _service.DisposeAsync().AsTask().Wait();
            // Only the tests that boot a scene set this; tests that use Sync leave it null.
            if (_scene != null)
            {
                _scene.Dispose();
            }
            Host.Reset();
            Directory.Delete(_folder, true);
            if (Directory.Exists(_dataPath))
            {
                Directory.Delete(_dataPath, true);
            }
        }

        [Fact]
        public void FirstStart_DownloadsEveryTextureAddsItsRowsThenOpensWelcome()
        {
            _scene = AppScene.Boot();
            var label = _scene.Get<UI.UILabel>("DownloadMessage");
            var messages = new List<string>();

            // The predicate runs on each step and records the label text, so messages that appear
            // only briefly during the download are still captured.
            Assert.True(Host.RunUntil(() => { messages.Add(label.Text); return _scene.Current == "ViewWelcome"; }, 400));

            Assert.Contains(messages, m => m.StartsWith(DOWNLOADING) && m.EndsWith("/3)"));
            // Both lists are sorted ordinally, so the file system's listing order does not matter.
            Assert.Equal(Names(_folder), Names(DirectorBase.ImageDirectory));
            Assert.Equal(File.ReadAllBytes(Path.Combine(_folder, "Oak Plank-Hardwood-1.png")), File.ReadAllBytes(Path.Combine(DirectorBase.ImageDirectory, "Oak Plank-Hardwood-1.png")));
            // Rows come from file names in the form name-type-ordinal, so "Oak
            // Plank-Hardwood-1.png" gives "Oak Plank Hardwood 1".
            Assert.Equal(new[] { "Berber Carpet 1", "Oak Plank Hardwood 1", "Slate Tile 2" }, Rows());
        }

        [Fact]
        public void ServiceDown_SplashStillOpensWelcome()
        {
            // The service is stopped before boot, so the sync's request fails, yet the splash must
            // still reach the welcome view and add no rows.
            _service.StopAsync().Wait();
            _scene = AppScene.Boot();

            Assert.True(Host.RunUntil(() => _scene.Current == "ViewWelcome", 400));

            Assert.Empty(Rows());
        }

        [Fact]
        public void NextStart_DropsTheRowOfAFileTheServiceNoLongerLists()
        {
            Sync();
            File.Delete(Path.Combine(_folder, "Slate-Tile-2.png"));

            Sync();

            Assert.Equal(new[] { "Berber Carpet 1", "Oak Plank Hardwood 1" }, Rows());
            Assert.Empty(new ProductsDA().GetTexturesForType((int)FlooringType.Tile));
        }

        [Fact]
        public void NextStart_UpdatesANewerFileOnce()
        {
            Sync();
            string file = Path.Combine(_folder, "Berber-Carpet-1.png");
            // One day past the current write time makes the served date strictly newer than the
            // stored one.
            DateTime newer = File.GetLastWriteTime(file).AddDays(1);
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            File.SetLastWriteTime(file, newer);

            Sync();

            Product berber = new ProductsDA().GetAllProducts().Single(p => p.ProductName == "Berber");
            Assert.Equal(newer.Date, berber.ModifiedDate.Date);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(DirectorBase.ImageDirectory, "Berber-Carpet-1.png")));
            // A single Carpet key shows the newer file updated the existing row rather than adding
            // a second one.
            Assert.Equal(new[] { "Berber" }, new ProductsDA().GetTexturesForType((int)FlooringType.Carpet).Keys);
        }

        [Fact]
        public void NextStart_EndsAndKeepsListedRowsDespiteAnUnknownTypeAFailedDownloadOrABadList()
        {
            Sync();
            // The renamed file's type part becomes "Shag", and all three original rows are still
            // expected, Berber Carpet 1 included.
            File.Move(Path.Combine(_folder, "Berber-Carpet-1.png"), Path.Combine(_folder, "Berber-Shag-1.png"));
            Sync();
            Assert.Equal(new[] { "Berber Carpet 1", "Oak Plank Hardwood 1", "Slate Tile 2" }, Rows());

            // A service that lists a texture it does not have, then answers with no JSON.
            string list = "[{\"Filename\":\"Sisal-Carpet-1.png\",\"ModifiedDate\":\"2026-01-01\"}]";
            // The lambda captures list, so the reassignment below changes what the next request
            // returns.
            WebApplication other = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
            other.MapPost("/api/assets/post", () => list);
            other.StartAsync().Wait();
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy(other.Urls.First());
                Sync();
                // The only listed file can't be downloaded and none of the earlier files are
                // listed, so no rows remain.
                Assert.Empty(Rows());
                list = "<html>Service Unavailable</html>";
                // Sync itself asserts that HasUpdatedTextures becomes true, so a body that is not
                // JSON must still end the sync.
                Sync();
            }
            finally
            {
                // The service is disposed even when an assertion fails, and Dispose later restores
                // the proxy.
                other.DisposeAsync().AsTask().Wait();
            }
        }

        //=========================================================================//
        /// <summary>
        /// A start of the app on the same data path, with the splash's sync run from a frame (so
        /// the web client's events come back in frames) until it has ended.
        /// </summary>
        //=========================================================================//
        private void Sync()
        {
            // Each call starts a new director on the same data path, so the database from the
            // previous call carries over.
            BelveRoDirector director = DataTests.StartDirector(_dataPath);
            var model = new SplashScreenViewModel();
            director.StartCoroutine(CheckInFrame(model));
            Assert.True(Host.RunUntil(() => model.HasUpdatedTextures, 150));
        }

        private static IEnumerator CheckInFrame(SplashScreenViewModel model)
        {
            // Yielding once delays the check to the next frame, so it runs from inside a frame.
            yield return null;
            model.CheckForTextureUpdates();
        }

        private static IEnumerable<string> Names(string folder)
        {
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal);
        }

        private static IEnumerable<string> Rows()
        {
            // ProductTypeID is cast to FlooringType so the row shows the type's name, not its
            // number.
            return new ProductsDA().GetAllProducts()
                .Select(p => p.ProductName + " " + (FlooringType)p.ProductTypeID + " " + p.Ordinal)
                .OrderBy(r => r, StringComparer.Ordinal);
        }
    }
}
