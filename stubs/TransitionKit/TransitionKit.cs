// Stand-in for the Prime31 TransitionKit scene-transition plug-in: the scene is loaded at once
// and nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prime31.TransitionKit
{
    public class TransitionKit
    {
        /// <summary>
        /// Created on first use.
        /// </summary>
        public static TransitionKit instance { get; } = new TransitionKit();

        public static event Action onScreenObscured, onTransitionComplete;

        /// <summary>
        /// Raises onScreenObscured, loads the transition's nextScene (a build index), then raises
        /// onTransitionComplete.
        /// </summary>
        public void transitionWithDelegate(TransitionKitDelegate transitionKitDelegate)
        {
            onScreenObscured?.Invoke();
            SceneManager.LoadScene(transitionKitDelegate.nextScene);
            onTransitionComplete?.Invoke();
        }
    }

    /// <summary>
    /// What every transition carries: the build index of the scene to load.
    /// </summary>
    public abstract class TransitionKitDelegate
    {
        public int nextScene;
    }

    public class FadeTransition : TransitionKitDelegate
    {
        public float fadedDelay;
        public Color fadeToColor;
    }

    public class ImageMaskTransition : TransitionKitDelegate
    {
        public Texture2D maskTexture;
        public Color backgroundColor;
    }

    public class TriangleSlicesTransition : TransitionKitDelegate
    {
        public int divisions;
        public float duration;
    }
}
