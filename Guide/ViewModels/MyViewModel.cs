/*
 * Base view model for the app, adding an augmented-reality support check and a data seeding step
 * to BaseViewModel. Init clears the Realm database and refills it from the embedded data.json
 * whenever ARUtils reports that the content needs updating.
 */
using System.Collections.Generic;
using MvvmHelpers;
using Realms;
using Newtonsoft.Json;

using Guide.Models;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Xamarin.Forms;
using Guide.Interfaces;
using Guide.Helpers;

namespace Guide.ViewModels
{
    public class MyViewModel : BaseViewModel
    {
        static bool initialized;

		public bool AugmentedRealitySupported
		{
			// Asks the platform service on every read, because the value is not cached.
			get { return DependencyService.Get<IAugmentedReality>().CheckSupport(); }
		}

        public static void Init()
        {
            if (initialized)
                return;

            // Everything in the default Realm is removed before reseeding, so objects that are not
            // in data.json do not survive.
            if(ARUtils.ContentNeedsUpdating())
            {
				Realm realm = Realm.GetInstance();
				realm.Write(() => { realm.RemoveAll(); });
                LoadData();
            }
        }

        /// <summary>
        /// The resource name is built as Guide.&lt;mock&gt;, so the default reads Guide.data.json
        /// from the assembly that contains App.
        /// </summary>
        private static async void LoadData(string mock = "data.json")
        {
            Realm realm = Realm.GetInstance();
                    var assembly = typeof(App).GetTypeInfo().Assembly;
                    var stream = assembly.GetManifestResourceStream($"Guide.{mock}");
                    using (var reader = new StreamReader(stream))
                    {
                        string jsonString = reader.ReadToEnd();
                        IList<Hotspot> items = JsonConvert.DeserializeObject<IList<Hotspot>>(jsonString);
                        foreach (var hotspot in items)
                        { 
                             // Each hotspot is written in its own transaction, so an exception
                             // partway through leaves the earlier ones stored.
                             realm.Write(() => { realm.Add(hotspot); }); 
                        }
                    }
        }
    }
}
