/*
 * Describes augmented-reality overlay data. AROverlay is a Realm object whose overlay, preview and
 * reference-directory names come from JSON. Each name has an unstored getter that prefixes it with
 * AugmentedImages/ and passes it to ImageExtension.ToPlatform. ARSceneData is a plain holder of
 * seven strings.
 */
using PropertyChanged;
using Realms;
using Newtonsoft.Json;
using Guide.Extensions;

namespace Guide.Models
{
    /// <summary>
    /// Not a RealmObject and has no JSON or notification attributes, unlike the models below.
    /// </summary>
    public class ARSceneData
    {
        public string LocationData
        {
            get;
            set;
        }

        public string ReferenceImages
        {
            get;
            set;
        }

        public string OverlayImage
        {
            get;
            set;
        }

        public string PreviewImage
        {
            get;
            set;
        }

		public string BeforeAfter
		{
			get;
			set;
		}

		public string FilePath
		{
			get;
			set;
		}

		public string Locale
		{
			get;
			set;
		}
    }

    /// <summary>
    /// Preserve keeps all members through linker trimming, since Realm and Json.NET reach these
    /// properties by reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AROverlay : RealmObject
    {
        [DoNotNotify]
        [JsonProperty("overlay")]
        public string OverlayImage { get; set; }

        /// <summary>
        /// Ignored and JsonIgnore keep this out of Realm and JSON, and it is rebuilt on each read.
        /// For example, an OverlayImage of a.png becomes AugmentedImages/a.png before ToPlatform
        /// receives it.
        /// </summary>
        [JsonIgnore]
        [Ignored]
        public string AugmentedImageOverlayOriginal
        {
            get
            {
return ImageExtension.ToPlatform($"AugmentedImages/{OverlayImage}", "AugmentedImages", "augmentedimg");
            }
        }

        [DoNotNotify]
        [JsonProperty("preview")]
        public string PreviewImage { get; set; }

        [JsonIgnore]
        [Ignored]
        public string AugmentedImagePreviewOriginal
        {
            get
            {
return ImageExtension.ToPlatform($"AugmentedImages/{PreviewImage}", "AugmentedImages", "augmentedimg");
            }
        }

        [DoNotNotify]
        [JsonProperty("references")]
        public string ReferenceDirectory { get; set; }

        [JsonIgnore]
        [Ignored]
        public string AugmentedImageReferenceDirOriginal
        {
            get
            {
return ImageExtension.ToPlatform($"AugmentedImages/{ReferenceDirectory}", "AugmentedImages", "augmentedimg");
            }
        }

        /// <summary>
        /// A link to a separately stored GPSPos object, read from the JSON key viewer_pos.
        /// </summary>
        [DoNotNotify]
        [JsonProperty("viewer_pos")] 
        public GPSPos ViewerPos { get; set; }
    }

}
