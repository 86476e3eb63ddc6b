/*
 * Stores one latitude/longitude pair from the JSON keys lat and lon, linked from AROverlay and
 * Hotspot.
 */
using PropertyChanged;
using Realms;
using Newtonsoft.Json;

namespace Guide.Models
{
    [Preserve(AllMembers = true)]
    public class GPSPos : RealmObject
    {
        [JsonProperty("lat")]
        [DoNotNotify]
        public double Lat { get; set; }

        [JsonProperty("lon")]
        [DoNotNotify]
        public double Lon { get; set; }
    }
}
