/*
 * Contract for showing, hiding, starting and querying Unity and configuring its augmented reality
 * scenes.
 */
using Guide.Models;

namespace Guide.Interfaces
{
    public interface IUnityUtils
    {
        void ShowUnity();
        void HideUnity();
        void InitUnity();
        bool IsRunning();
        /// <summary>
        /// The two optional strings default to null when callers leave them out.
        /// </summary>
        void SetupScene(ARSceneData sceneData, string seen = null, string showPrompts = null);
        void SetupSimpleTracking(ARSceneData sceneData);
    }
}
