/*
 * Models one point of interest as a Realm object filled from JSON, with Realm lists of texts,
 * quizzes, images and AR overlays. Visited, QuizDone and TrackedSuccessfully have no JSON key, so
 * only the app sets them. Unstored getters turn the data into UI values: resource paths built
 * through ImageExtension.ToPlatform, icon names chosen from the flags, and booleans telling which
 * kinds of content are present.
 */
using PropertyChanged;
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;
using Guide.Extensions;

namespace Guide.Models
{
    [Preserve(AllMembers = true)]
    public class Hotspot : RealmObject
    {
        [DoNotNotify]
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("pin")]
        [DoNotNotify]
        public int Pin { get; set; }

        [JsonProperty("name")]
        [DoNotNotify]
        public string Name { get; set; }

        [JsonProperty("parent_id")]
        [DoNotNotify]
        public int ParentId { get; set; }

        [JsonProperty("tracker_pos")]
        [DoNotNotify]
        public GPSPos TrackerPos { get; set; }

        [JsonProperty("preview_image")]
        [DoNotNotify]
        public string PreviewImage { get; set; }

        [JsonIgnore]
        [Ignored]
        public string PreviewImageOriginal
        {
            get {
return ImageExtension.ToPlatform($"Images/{PreviewImage}", "Images", "img");
            }
        }
            
        /// <summary>
        /// Getter-only, so Realm owns the collection and callers add or remove items instead of
        /// assigning a new list.
        /// </summary>
        [JsonProperty("texts")]
        public IList<HotspotText> Texts { get; }

        [JsonProperty("quizes")]
        public IList<HotspotQuiz> Quizes { get; }

        /// <summary>
        /// JsonIgnore keeps this out of JSON, but it is still a stored Realm field.
        /// QuizAccomplished reads it together with QuizDone.
        /// </summary>
        [JsonIgnore]
        [DoNotNotify]
        public bool Visited { get; set; }

        [JsonIgnore]
        [DoNotNotify]
        public bool QuizDone { get; set; }

        [JsonIgnore]
        [Ignored]
        public string QuizAccomplished
        {
            // Visited is tested first, so an unvisited hotspot shows the locked icon even when
            // QuizDone is true. A visited hotspot without a finished quiz yields an empty string.
            get
            {
                if (!Visited)
                    return "ic_locked";
                else
                    return (QuizDone)? "ic_quiz2_complete":"";
            }
        }

        [JsonProperty("images")]
        public IList<string> Images { get;}

        [JsonIgnore]
        [Ignored]
        public List<string> ImagesOriginal
        {
            get
            { 
                // Builds a fresh list on every read, one path per entry of Images and in the same
                // order. For example, x.jpg becomes Images/x.jpg before ToPlatform receives it.
                var originallist = new List<string>();
                foreach (var name in Images)
                {
                    originallist.Add(ImageExtension.ToPlatform($"Images/{name}", "Images", "img"));
                }
                return originallist;
            }
        }
           
        [JsonProperty("before_after_images")]
        public IList<string> BeforeAfterImages { get;}

        [JsonIgnore]
        [Ignored]
        public string BeforeAfterImagesOldOriginal
        {
            // Index 1 is the old picture and index 0 the new one, so this getter needs at least
            // two entries, as IsBeforeAfter checks.
            get
            { 
return ImageExtension.ToPlatform($"BeforeAfterImages/{BeforeAfterImages[1]}", "BeforeAfterImages", "beforeafterimg");
            }
        }

        [JsonIgnore]
        [Ignored]
        public string BeforeAfterImagesNewOriginal
        {
            get
            { 
// The new picture sits at index 0, the first entry of before_after_images.
return ImageExtension.ToPlatform($"BeforeAfterImages/{BeforeAfterImages[0]}", "BeforeAfterImages", "beforeafterimg");
            }
        }

        [JsonProperty("use_tracking")]
        [DoNotNotify]
        public bool IsAugmented { get; set; }

        [JsonIgnore]
        [DoNotNotify]
        public bool TrackedSuccessfully { get; set; }

        [JsonIgnore]
        [Ignored]
        public string AugmentedStatusImage
        {
            get
            {
                // Depends only on IsAugmented, the use_tracking flag, and not on
                // TrackedSuccessfully.
                return (IsAugmented)? "ic_arsmall_filled":"ic_arsmall";
            }
        }

        [JsonProperty("ar_images")]
        public IList<AROverlay> AugmentedImages { get; } 

        [JsonIgnore]
        [Ignored]
        public bool IsBeforeAfter
        {
            get
            {
                // Needs two or more entries, matching the indices 0 and 1 that the old and new
                // getters read. A null list yields false.
                return (BeforeAfterImages != null && (BeforeAfterImages?.Count > 1));
            }
        }

        [JsonIgnore]
        [Ignored]
        public string BeforAfterStatusImage
        {
            get
            {
                return (IsBeforeAfter)? "ic_basmall_filled":"ic_basmall";
            }
        }

        [JsonIgnore]
        [Ignored]
        public bool IsPicture
        {
            get
            {
                // One image is enough here, unlike IsBeforeAfter. IsText and IsPhototheque apply
                // the same test to their own lists.
                return (Images != null && (Images?.Count > 0));
            }
        }

        [JsonIgnore]
        [Ignored]
        public bool IsText
        {
            get
            {
                return (Texts != null && (Texts?.Count > 0));
            }
        }

        [JsonProperty("phototheque_names")]
        public IList<string> PhotothequeNames { get; }

        [JsonIgnore]
        [Ignored]
        public bool IsPhototheque
        {
            get
            {
                return (PhotothequeNames != null && (PhotothequeNames?.Count > 0));
            }
        }

        [JsonIgnore]
        [Ignored]
        public bool HasFeature
        {
            get
            {
                // Pictures or text alone leave this false. Only tracking, phototheque names or a
                // before/after pair count.
                return (IsAugmented || IsPhototheque || IsBeforeAfter);
            }
        }
    }
}
