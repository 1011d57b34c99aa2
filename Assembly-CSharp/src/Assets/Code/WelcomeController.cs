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

            // Delegate.Combine appends to any handlers already on the button instead of replacing
            // them. The click opens the camera view with a fresh view model.
            button.OnClick = (Action)Delegate.Combine(button.OnClick, new Action(() =>
                {
                    BelveRoDirector.Navigation.GoToView(STEP_ONE, true, new CameraViewModel());
                }));
        }
    }
}
