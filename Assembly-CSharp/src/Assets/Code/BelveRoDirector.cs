using UnityEngine;
using LandeRa.Unity.Application.UI;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using LandeRa.Unity.UIFramework.UI;
using BelveRo.DataAccess;

namespace Assets.Code
{
    public class BelveRoDirector : Director
    {
        public static readonly string APPLICATION_VERSION = "1.2";

        /// <summary>
        /// Returns control of the BelveRoNavigation instance
        /// </summary>
        public static BelveRoNavigation Navigation
        {
            get
            {
                return DirectorBase._navigationController as BelveRoNavigation;
            }
        }

        public static bool ShouldExitApplication { get; set; }

        public override void Awake()
        {
            base.Awake();

            // Published to the base director before the database version is read, so it is set
            // even when that read fails.
            DirectorBase.ApplicationVersion = BelveRoDirector.APPLICATION_VERSION;

            try
            {
                var settings = new SettingsDA();
                DirectorBase.DatabaseVersion = settings.GetDBVersion();
            }
            catch
            {
                // A failed settings read leaves the database version empty instead of stopping
                // start-up.
                DirectorBase.DatabaseVersion = string.Empty;
            }

            BelveRoDirector.ShouldExitApplication = true;
        }

        /// <summary>
        /// Leaving the app ends it, unless a view that hands over to the phone has said not to.
        /// </summary>
        public void OnApplicationPause(bool paused)
        {
            if (paused && BelveRoDirector.ShouldExitApplication) Application.Quit();
        }
    }
}
