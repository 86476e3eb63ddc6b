// Stand-in for the Unity engine embedded in the phone and for the device's AR support, not
// rebuilt: it keeps whether the Unity view is shown and prints the scene that Unity would load.
using System;
using Guide.Interfaces;
using Guide.Models;

namespace Unity
{
    public class UnityUtils : IUnityUtils
    {
        bool running;
        string capturePath;

        public void InitUnity() => running = false;

        public void ShowUnity()
        {
            running = true;
            Console.WriteLine("[unity] shown");
        }

        public void HideUnity()
        {
            running = false;
            Console.WriteLine("[unity] hidden");
        }

        public bool IsRunning() => running;

        public void SetupScene(ARSceneData sceneData, string seen = null, string showPrompts = null)
        {
            Print("sight", sceneData);
            Console.WriteLine($"  hint seen: '{seen}', tracking failure notice: '{showPrompts}'");
        }

        public void SetupSimpleTracking(ARSceneData sceneData) => Print("card", sceneData);

        /// <summary>
        /// The camera's capture button: saves a (blank) photo into the scene's capture folder.
        /// </summary>
        public void Capture()
        {
            System.IO.Directory.CreateDirectory(capturePath);
            var file = System.IO.Path.Combine(capturePath, $"capture_{DateTime.Now:yyyyMMdd_HHmmss_fff}.jpg");
            System.IO.File.WriteAllBytes(file, Convert.FromBase64String("/9j/4AAQSkZJRgABAQEASABIAAD/2wBDAP//////////////////////////////////////////////////////////////////////////////////////wgALCAABAAEBAREA/8QAFBABAAAAAAAAAAAAAAAAAAAAAP/aAAgBAQABPxA="));
            Console.WriteLine($"[unity] captured {file}");
        }

        void Print(string scene, ARSceneData data)
        {
            capturePath = data.FilePath;
            Console.WriteLine($"[unity] {scene} scene: location '{data.LocationData}'\n  reference: {data.ReferenceImages}\n  preview: {data.PreviewImage}\n  overlay: {data.OverlayImage}\n  before/after: {data.BeforeAfter}\n  captures: {data.FilePath}\n  locale: {data.Locale}");
        }
    }

    /// <summary>
    /// The device supports AR unless GUIDE_AR is "unsupported".
    /// </summary>
    public class AugmentedReality : IAugmentedReality
    {
        public bool CheckSupport() => Environment.GetEnvironmentVariable("GUIDE_AR") != "unsupported";
    }
}
