/*
 * Runs the director against a fresh folder and checks what its bundled database gives: settings
 * that survive a restart, the product types, and adding, listing and removing products.
 * StartDirector clears the host and DirectorBase's static flags, then points the app's data path
 * at the folder. It builds an inactive UI root holding a camera and the director, then activates
 * it and runs frames until IsDatabaseLoaded turns true. Dispose resets the host and deletes the
 * folder, so no test sees another's database.
 */
#region Namespace References
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Code;
using BelveRo.DataAccess;
using BelveRo.Enums;
using BelveRo.Models;
using BelveRo.ViewModels;
using LandeRa.Unity.UIFramework.Core.Base;
using UnityEngine;
using Xunit;
using UI = LandeRa.Unity.Application.UI;
#endregion

namespace BelveRo.Tests
{
    //=========================================================================//
    /// <summary>
    /// Settings and products on the bundled database, as the director's start puts it in place.
    /// </summary>
    //=========================================================================//
    public class DataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named folder
        /// under the temp directory and starts with nothing in it.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "BelveRoTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Host.Reset();
            Directory.Delete(_dataPath, true);
        }

        //=========================================================================//
        /// <summary>
        /// A new run of the app on the data path: the director alone under a UI root, woken and
        /// started, with frames run until its database is loaded.
        /// </summary>
        //=========================================================================//
        internal static BelveRoDirector StartDirector(string dataPath)
        {
            const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Host.Reset();
            // DirectorBase keeps these flags in statics that outlive the previous director.
            // Reflection with the non-public flags sets both back to false, so a second start
            // within one test runs as a new one and the wait below cannot pass on the earlier
            // run's true.
            typeof(DirectorBase).GetField("_hasInit", STATIC).SetValue(null, false);
            typeof(DirectorBase).GetProperty("IsDatabaseLoaded", STATIC).SetValue(null, false);
            Application.persistentDataPath = dataPath;

            var root = new GameObject("UIRoot");
            // Under an inactive root, the components' Awake runs only at the activation below,
            // after DatabaseFile has been set.
            root.SetActive(false);
            var camera = new GameObject("UICamera");
            camera.transform.parent = root.transform;
            camera.AddComponent<Camera>();
            root.AddComponent<UI.UIRoot>();
            var directorObject = new GameObject("Director");
            directorObject.transform.parent = root.transform;
            BelveRoDirector director = directorObject.AddComponent<BelveRoDirector>();
            director.DatabaseFile = "BelveRo.db";
            root.SetActive(true);

            Assert.True(Host.RunUntil(() => DirectorBase.IsDatabaseLoaded, 10));
            return director;
        }

        [Fact]
        public void NewStart_KeepsTheUsersCopyAndItsSettings()
        {
            StartDirector(_dataPath);
            // On a first start into an empty folder the version reads empty. After the restart it
            // reads 1.2, the hint setting turned off in between stays off, and the welcome setting
            // keeps its true.
            Assert.Equal(string.Empty, DirectorBase.DatabaseVersion);
            new SettingsDA().SetShowHints(false);

            StartDirector(_dataPath);

            Assert.Equal("1.2", DirectorBase.DatabaseVersion);
            Assert.False(new SettingsDA().GetShowHints());
            Assert.True(new SettingsDA().GetShowWelcomeScreen());
        }

        [Fact]
        public void ProductFill_GetsTheFiveTypesInOrdinalOrder()
        {
            StartDirector(_dataPath);

            var types = new ProductFillViewModel().GetProductTypes();

            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, types.Keys);
            Assert.Equal(types.Keys.Select(id => ((FlooringType)id).ToString()), types.Values);
        }

        [Fact]
        public void Products_AddedListedAndRemoved()
        {
            StartDirector(_dataPath);
            var products = new ProductsDA();
            var modified = new DateTime(2024, 3, 5, 14, 30, 0);

            // The ordinal 2 product goes in before the ordinal 1 one, so the listing order checked
            // below comes from the ordinals, not from insertion.
            products.AddProduct("Bob's Berber", (int)FlooringType.Carpet, "Bob's Berber-Carpet-2.png", 2, modified);
            products.AddProduct("Sisal", (int)FlooringType.Carpet, "Sisal-Carpet-1.png", 1, modified);

            var textures = new ProductFillViewModel().GetProductForType((int)FlooringType.Carpet);
            Assert.Equal(new[] { "Sisal", "Bob's Berber" }, textures.Keys);
            Assert.Equal("Bob's Berber-Carpet-2.png", textures["Bob's Berber"]);
            // No tile products were added, so that type gives an empty result.
            Assert.Empty(products.GetTexturesForType((int)FlooringType.Tile));
            Product stored = products.GetAllProducts().Single(p => p.ProductName == "Bob's Berber");
            Assert.Equal((int)FlooringType.Carpet, stored.ProductTypeID);
            Assert.Equal(2, stored.Ordinal);
            Assert.Equal(modified, stored.ModifiedDate);

            products.RemoveProduct(stored.ProductID);

            Assert.Equal(new[] { "Sisal" }, products.GetAllProducts().Select(p => p.ProductName));
        }
    }
}
