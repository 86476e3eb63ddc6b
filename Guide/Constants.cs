/*
 * Holds the shared names the rest of the app uses: the database file name, the content folder
 * name, the keys under which preferences are stored, the content version this build expects, and a
 * helper that builds the capture folder path. The preference keys are plain strings, so two
 * constants with the same value would read and write the same preference.
 */
using System;
using System.IO;
namespace Guide
{
	public static class Constants
	{
		public const string DatabaseName = "guide.db";
		/// <summary>
		/// The content folder under MyDocuments that DownloadViewModel extracts into.
		/// </summary>
		public const string FileDirectory = "vdlcontent";

		// Preferences
		public const string DataProtectionAccepted = "DATA_PROTECTION_ACCEPTED";
		public const string ContentDownloaded = "CONTENT_DOWNLOADED";
		public const string ContentVersion = "CONTENT_VERSION";
		/// <summary>
		/// Unlike its neighbours, this is not a preference key. ContentVersion names the key, and
		/// this is the version text itself.
		/// </summary>
		public const string ContentVersionCurrent = "1.3.0";
		/// <summary>
		/// Stored as text rather than a number, so any arithmetic on it needs parsing first.
		/// </summary>
		public const string DownloadSizeInMB = "135";
        public const string SettingWalkthroughSeen = "WALKTHROUGH_SEEN";
        public const string SettingLocationAttempted = "LOCATION_ATTEMPTED";
        public const string SettingCameraAttempted = "CAMERA_ATTEMPTED";
		public const string AugmentedRealityHintSeen = "AUGMENTED_HINT_SEEN";
		public const string ScrollHintSeen = "SCROLL_HINT_SEEN";
		public const string FotothequeHintSeen = "FOTOTHEQUE_HINT_SEEN";
		public const string BeforeAfterTutorialSeen = "BEFOREAFTER_TUTORIAL_SEEN";
		public const string HideARTrackingFailureNotice = "TRACKING_FAILURE_NOTICE";
		public const string UserLocale = "USER_LOCALE";
		public const string MapLocationLat = "MAP_LOCATION_LAT";
		public const string MapLocationLon = "MAP_LOCATION_LON";
		public const string MapZoom = "MAP_ZOOM";
		public const string ARRedirect = "AR_REDIRECT";
		public const string ARLastSeen = "AR_LASTSEEN";

		/// <summary>
		/// Only builds the path MyDocuments/captures. It does not create the folder, so creating it
		/// is left to whoever writes there.
		/// </summary>
		public static string GetCapturePath()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "captures");
		}

	}
}
