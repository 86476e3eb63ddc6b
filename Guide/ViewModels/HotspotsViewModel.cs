/*
 * Loads hotspots from the Realm database one level of the hierarchy at a time: the children of a
 * parent id, ordered by Pin, replace the contents of Hotspots. When a Hotspot is selected, its Id
 * becomes the parent for every load, and a selected hotspot with no children is shown on its own.
 * LoadVisitedHotspots runs the same load and then copies the visited items into VisitedHotspots.
 * GetHotspot looks up an item only among those currently loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Guide.Helpers;
using Guide.Models;
using MvvmHelpers;
using Realms;
using Xamarin.Forms;

namespace Guide.ViewModels
{
    public class HotspotsViewModel : MyViewModel
    {
        public ObservableRangeCollection<Hotspot> Hotspots { get; } = new ObservableRangeCollection<Hotspot>();
		public ObservableRangeCollection<Hotspot> VisitedHotspots { get; } = new ObservableRangeCollection<Hotspot>();
        Hotspot hotspot;
        public Hotspot Hotspot
        {
            get { return hotspot; }
            set { SetProperty(ref hotspot, value); }
        }

        ICommand loadCommand;
        public ICommand LoadCommand
        {
            get { return loadCommand ?? (loadCommand = new Command(async (f) => await LoadHotspots())); }
        }

		/// <summary>
		/// Calls LoadHotspots first, so VisitedHotspots is refreshed only when that load succeeds.
		/// On false it keeps its previous contents.
		/// </summary>
		public async Task<bool> LoadVisitedHotspots(int parentId = 0)
		{
			var result = await LoadHotspots(parentId);
			if (result)
			{
				VisitedHotspots.ReplaceRange(Hotspots.Where(h => h.Visited));
			}
			return result;
		}

        public async Task<bool> LoadHotspots(int parentId = 0)
        {
            // A selected hotspot overrides the argument, so parentId only matters when Hotspot is
            // null. With both unset, the default 0 loads the items whose ParentId is 0.
            if (Hotspot != null)
            {
                parentId = Hotspot.Id;
            }
            // Although this check comes after the override, a concurrent load still returns false
            // before anything is read.
            if (IsBusy)
                return false;
            try
            {
                IsBusy = true;

                var realm = Realm.GetInstance();

                // The filtering by ParentId and the sorting by Pin both happen in the Realm query.
                var results = realm.All<Hotspot>()
                    .Where(arg => arg.ParentId == parentId)
                    .OrderBy(arg => arg.Pin);

                // With no children the list shows the selected hotspot alone; with nothing
                // selected it stays empty.
                if(results.Count() == 0 && Hotspot != null)
                {
                    // Hotspot has no children, just display itself
                    Hotspots.ReplaceRange(new List<Hotspot>{Hotspot});
                } else {
                    Hotspots.ReplaceRange(results);
                }
            }
            catch (Exception)
            {
                // Exceptions from Realm or from the collection update are swallowed and reported
                // as false.
                return false;
            }
            finally
            {
                IsBusy = false;
            }
            // True unless another load was running or the query threw.
            return true;
        }

		public Hotspot GetHotspot(int id)
		{   
            try
            {
                // Searches only the in-memory Hotspots, not the database. An id outside the last
                // loaded level finds no match, indexing the empty array throws, and the catch
                // turns that into null. With duplicate ids, the first one in Pin order is
                // returned.
                return Hotspots.Where(h => h.Id == id).ToArray()[0];
            }
            catch (IndexOutOfRangeException)
            {
                Console.WriteLine("Failed to fetch" + id.ToString());
                return null;
            }
		}
    }
}
