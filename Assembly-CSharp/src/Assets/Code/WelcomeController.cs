using System;
using BelveRo.Enums;
using BelveRo.ViewModels;
using UnityEngine;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using LandeRa.Unity.UIFramework.Core.Interfaces;

namespace Assets.Code
{
    public class WelcomeController : UIViewBase
    {
        private const string BUTTON_LETS_GET_STARTED = "btnLetsGetStart";
        private const string STEP_ONE = "ViewCamera";

        public override void Start()
        {
            base.Start();

            ShouldShowNavigation = false;

            var button = Button[BUTTON_LETS_GET_STARTED];

            // The click is added to any handlers already on the button and opens the camera view
            // with a fresh view model.
            button.OnClick += () =>
                {
                    BelveRoDirector.Navigation.GoToView(STEP_ONE, true, new CameraViewModel());
                };
        }
    }
}
