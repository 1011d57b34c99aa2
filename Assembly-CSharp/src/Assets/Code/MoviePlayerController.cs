/*
 * Plays the movie named by the view model's Url when the view loads, then returns to the previous
 * view. On iPhone the file must sit under persistentDataPath: if it is missing, the CopyVideoFile
 * coroutine copies it from streamingAssetsPath and starts playback itself once copying ends. Other
 * platforms hand the Url straight to Handheld.PlayFullScreenMovie.
 * BelveRoDirector.ShouldExitApplication is false from view load until the view is blurred.
 */
using System;
using System.Collections;
using System.IO;
using BelveRo.Enums;
using BelveRo.ViewModels;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.NativeAPI;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using ControlMode = UnityEngine.FullScreenMovieControlMode;

namespace Assets.Code
{
    public class MoviePlayerController : UIViewBase
    {
        private const string FILE = "file://";

        /// <summary>
        /// A source path containing this separator is read through WWW and not through the file
        /// system.
        /// </summary>
        private const string MOBILE = @"://";

        private const string VIEW_MOVIE = "ViewMovie";

        private MoviePlayerBaseViewModel _viewModel;

        public MoviePlayerController(){
        }

        public override void OnViewDidLoad()
        {
            base.OnViewDidLoad();

            _viewModel = Model as MoviePlayerBaseViewModel;

            // OnViewBlur sets this back to true.
            BelveRoDirector.ShouldExitApplication = false;

            if(Application.platform == RuntimePlatform.IPhonePlayer) 
            {
                // Url is a name relative to the data folder, so "intro.mp4" resolves to
                // persistentDataPath/intro.mp4.
                string targetPath = Path.Combine(Application.persistentDataPath, _viewModel.Url);

                if(!File.Exists(targetPath)) {
                    // The coroutine calls PlayNativeMovie when it finishes, so returning here
                    // keeps the movie from being started twice.
                    StartCoroutine(CopyVideoFile());
                    return;
                }
                PlayNativeMovie();
            }
            else
            {
                Handheld.PlayFullScreenMovie(_viewModel.Url, Color.black, ControlMode.Minimal);
            }
        }

        // We only need to worry about this when playing the default android movie player
        public void OnApplicationPause(bool paused)
        {
            // Fires on resume; if the movie view is still current after the player returns,
            // navigation steps back one view.
            if(!paused && (BelveRoDirector.Navigation != null) && (BelveRoDirector.Navigation.CurrentView.ViewTransformName == VIEW_MOVIE)) {
                BelveRoDirector.Navigation.PreviousView (null);
            }
        }

        public override void OnViewBlur()
        {
            base.OnViewBlur ();
            BelveRoDirector.ShouldExitApplication = true;
        }

        private void PlayNativeMovie()
        {
            var video = new LandeRa.Unity.UIFramework.Core.NativeAPI.Native();
            video.LoadVideo(FILE +  Path.Combine(Application.persistentDataPath, _viewModel.Url));

            // On iPhone the movie view is left as soon as the native player has been handed the
            // video.
            if(Application.platform == RuntimePlatform.IPhonePlayer)
                BelveRoDirector.Navigation.PreviousView (null);

        }

        IEnumerator CopyVideoFile()
        {
            var sourcePath = Path.Combine(Application.streamingAssetsPath, _viewModel.Url);
            var targetPath = Path.Combine(Application.persistentDataPath, _viewModel.Url);

            if(sourcePath.Contains(MOBILE)) {
                var www = new WWW(sourcePath);
                yield return www;
                File.WriteAllBytes(targetPath, www.bytes);
            }else {
                try {
                    File.Copy(sourcePath, targetPath);
                }
                catch(System.Exception e) {
                    // A failed copy is only logged; PlayNativeMovie below still runs.
                    Debug.Log(e.Message);
                }
            }

            PlayNativeMovie();

        }
    }
}
