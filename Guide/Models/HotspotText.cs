/*
 * Holds one hotspot text for a locale and category, read from JSON and stored by Realm in
 * Hotspot.Texts.
 */
using PropertyChanged;
using Realms;
using Newtonsoft.Json;

namespace Guide.Models
{
    [Preserve(AllMembers = true)]
    public class HotspotText : RealmObject
    {
        [JsonProperty("locale")]
        [DoNotNotify]
        public string Locale { get; set; }


        [JsonProperty("category")]
        [DoNotNotify]
        public string Category { get; set; }

        [JsonProperty("text")]
        [DoNotNotify]
        public string Text { get; set; }
    }
}
