/*
 * Builds one view by hand under the app root, with a z scale of 2, a label and three panes. The
 * panes share a local position and scale but differ in layout option or fixed rotation and scale.
 * Adding UIViewBase makes the view register, and two frames are run. The assertions then check the
 * layout that registration applied: pane positions and scales against the view's new scale, and
 * the label's scale against the change in depth.
 */
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI;
using UnityEngine;
using Xunit;
using UI = LandeRa.Unity.Application.UI;

namespace BelveRo.Tests
{
    /// <summary>
    /// The layout DirectorBase.RegisterView gives a view's elements when it registers.
    /// </summary>
    public class LayoutTests
    {
        [Fact]
        public void RegisterViewStretchesByLayoutOptionScalesLabelsByDepthAndUncrossesFixedElements()
        {
            using (AppScene app = AppScene.Build())
            {
                var view = new GameObject("ViewLayout");
                view.transform.parent = app.Root;
                // This old depth of 2 is what the label ratio below divides by.
                view.transform.localScale = new Vector3(1, 1, 2);
                new GameObject("Background").transform.parent = view.transform;
                Transform stretched = Pane(view, "Stretched", LayoutOptions.STRETCH_HORIZONTALLY, false);
                Transform centered = Pane(view, "Centered", LayoutOptions.CENTER_STRECH_MERGED, false);
                Transform crossed = Pane(view, "Crossed", LayoutOptions.NONE, true);
                var label = new GameObject("Label");
                label.transform.parent = view.transform;
                label.transform.localScale = Vector3.one;
                label.AddComponent<TextMesh>();
                label.AddComponent<UI.UILabel>();
                // The view component is added after every child exists, so the view registers with
                // its panes and label already in place.
                view.AddComponent<UIViewBase>().Ordinal = 99;

                app.Frames(2);

                // Children keep their world scale through the re-layout, so each local scale is
                // its old world scale over the view's new one: (0.2, 1, 0.3 * 2) / new scale.
                Vector3 scale = view.transform.localScale;
                // The centered pane keeps its y of 0.1 but loses its x and z offsets.
                Assert.Equal(new Vector3(0, 0.1f, 0), centered.localPosition);
                Assert.Equal(new Vector3(1, 1 / scale.y, 1), centered.localScale);
                Assert.Equal(new Vector3(1, 1 / scale.y, 0.6f / scale.z), stretched.localScale);
                // With rotation and scale fixed, the axes cross: local x comes from the old world
                // z, 0.3 times 2, and local z comes from the old world x, 0.2.
                Assert.Equal(new Vector3(0.6f / scale.z, 1 / scale.y, 0.2f / scale.x), crossed.localScale);
                // A label is scaled on every axis by the view's new depth over its old one.
                float ratio = scale.z / 2;
                Vector3 labelScale = label.transform.localScale;
                Assert.Equal(ratio / scale.x, labelScale.x, 4);
                Assert.Equal(ratio / scale.y, labelScale.y, 4);
                Assert.Equal(1f, labelScale.z, 4);
            }
        }

        /// <summary>
        /// Every pane gets the same local position and scale, so any difference after layout comes
        /// only from its options.
        /// </summary>
        private static Transform Pane(GameObject view, string name, LayoutOptions options, bool fixRotationAndScale)
        {
            var child = new GameObject(name);
            child.transform.parent = view.transform;
            child.transform.localPosition = new Vector3(0.2f, 0.1f, 0.3f);
            child.transform.localScale = new Vector3(0.2f, 1, 0.3f);
            UI.UIPane pane = child.AddComponent<UI.UIPane>();
            pane.LayoutOptions = options;
            pane.FixRotationAndScale = fixRotationAndScale;
            return child.transform;
        }
    }
}
