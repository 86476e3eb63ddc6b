/*
 * Realm-stored quiz for a hotspot in one locale, with a question and three answers mapped from
 * snake_case JSON keys.
 */
using Realms;
using Newtonsoft.Json;

namespace Guide.Models
{
    public class HotspotQuiz : RealmObject
    {
        [Preserve]
        [JsonProperty("locale")]
        public string Locale { get; set; }

        [Preserve]
        [JsonProperty("question")]
        public string Question { get; set; }

        [Preserve]
        [JsonProperty("answer_1")]
        public string Answer1 { get; set; }

        [Preserve]
        [JsonProperty("answer_2")]
        public string Answer2 { get; set; }

        [Preserve]
        [JsonProperty("answer_3")]
        public string Answer3 { get; set; }

        /// <summary>
        /// Parameterless constructor that Realm and JSON deserialization use to create instances.
        /// </summary>
        [Preserve]
        public HotspotQuiz() { }
    }

}
