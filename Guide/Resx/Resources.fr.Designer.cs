namespace Guide.Resx {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources_fr {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Guide.Resx.Resources.fr", typeof(Resources_fr).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ARLabel {
            get {
                return ResourceManager.GetString("ARLabel", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityHintAlertDescription {
            get {
                return ResourceManager.GetString("AugmentedRealityHintAlertDescription", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityHintAlertTitle {
            get {
                return ResourceManager.GetString("AugmentedRealityHintAlertTitle", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityNotSupportedAlertDescription {
            get {
                return ResourceManager.GetString("AugmentedRealityNotSupportedAlertDescription", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityNotSupportedAlertTitle {
            get {
                return ResourceManager.GetString("AugmentedRealityNotSupportedAlertTitle", resourceCulture);
            }
        }
        
        internal static string BeforeAfterLabel {
            get {
                return ResourceManager.GetString("BeforeAfterLabel", resourceCulture);
            }
        }
        
        internal static string CameraPermissionAlertDescription {
            get {
                return ResourceManager.GetString("CameraPermissionAlertDescription", resourceCulture);
            }
        }
        
        internal static string CameraPermissionAlertTitle {
            get {
                return ResourceManager.GetString("CameraPermissionAlertTitle", resourceCulture);
            }
        }
        
        internal static string CardDemoLabel {
            get {
                return ResourceManager.GetString("CardDemoLabel", resourceCulture);
            }
        }
        
        internal static string ComingSoonLabel {
            get {
                return ResourceManager.GetString("ComingSoonLabel", resourceCulture);
            }
        }
        
        internal static string CommerceTourDescription {
            get {
                return ResourceManager.GetString("CommerceTourDescription", resourceCulture);
            }
        }
        
        internal static string CommerceTourNotes {
            get {
                return ResourceManager.GetString("CommerceTourNotes", resourceCulture);
            }
        }
        
        internal static string CommerceTourSubtitle {
            get {
                return ResourceManager.GetString("CommerceTourSubtitle", resourceCulture);
            }
        }
        
        internal static string CommerceTourTitle {
            get {
                return ResourceManager.GetString("CommerceTourTitle", resourceCulture);
            }
        }
        
        internal static string EmailFeedbackMessage {
            get {
                return ResourceManager.GetString("EmailFeedbackMessage", resourceCulture);
            }
        }
        
        internal static string EmailFeedbackSubject {
            get {
                return ResourceManager.GetString("EmailFeedbackSubject", resourceCulture);
            }
        }
        
        internal static string FeatureAugmentedRealityDescription {
            get {
                return ResourceManager.GetString("FeatureAugmentedRealityDescription", resourceCulture);
            }
        }
        
        internal static string FeatureAugmentedRealityTitle {
            get {
                return ResourceManager.GetString("FeatureAugmentedRealityTitle", resourceCulture);
            }
        }
        
        internal static string FeatureBeforeAfterDescription {
            get {
                return ResourceManager.GetString("FeatureBeforeAfterDescription", resourceCulture);
            }
        }
        
        internal static string FeatureBeforeAfterTitle {
            get {
                return ResourceManager.GetString("FeatureBeforeAfterTitle", resourceCulture);
            }
        }
        
        internal static string FeatureFototequeDescription {
            get {
                return ResourceManager.GetString("FeatureFototequeDescription", resourceCulture);
            }
        }
        
        internal static string FeatureFototequeTitle {
            get {
                return ResourceManager.GetString("FeatureFototequeTitle", resourceCulture);
            }
        }
        
        internal static string FeaturePictureDescription {
            get {
                return ResourceManager.GetString("FeaturePictureDescription", resourceCulture);
            }
        }
        
        internal static string FeaturePictureTitle {
            get {
                return ResourceManager.GetString("FeaturePictureTitle", resourceCulture);
            }
        }
        
        internal static string FeatureTextDescription {
            get {
                return ResourceManager.GetString("FeatureTextDescription", resourceCulture);
            }
        }
        
        internal static string FeatureTextTitle {
            get {
                return ResourceManager.GetString("FeatureTextTitle", resourceCulture);
            }
        }
        
        internal static string FototequeLabel {
            get {
                return ResourceManager.GetString("FototequeLabel", resourceCulture);
            }
        }
        
        internal static string GrantPermissionLabel {
            get {
                return ResourceManager.GetString("GrantPermissionLabel", resourceCulture);
            }
        }
        
        internal static string HotspotDiscoverLabel {
            get {
                return ResourceManager.GetString("HotspotDiscoverLabel", resourceCulture);
            }
        }
        
        internal static string HotspotPicturesLabel {
            get {
                return ResourceManager.GetString("HotspotPicturesLabel", resourceCulture);
            }
        }
        
        internal static string HotspotPlacesDescriptionLabel {
            get {
                return ResourceManager.GetString("HotspotPlacesDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string HotspotPlacesLabel {
            get {
                return ResourceManager.GetString("HotspotPlacesLabel", resourceCulture);
            }
        }
        
        internal static string HotspotTextCopyrightLabel {
            get {
                return ResourceManager.GetString("HotspotTextCopyrightLabel", resourceCulture);
            }
        }
        
        internal static string HotspotTextLabel {
            get {
                return ResourceManager.GetString("HotspotTextLabel", resourceCulture);
            }
        }
        
        internal static string HotspotTracksLabel {
            get {
                return ResourceManager.GetString("HotspotTracksLabel", resourceCulture);
            }
        }
        
        internal static string ImprintUrl {
            get {
                return ResourceManager.GetString("ImprintUrl", resourceCulture);
            }
        }
        
        internal static string LearnMoreLabel {
            get {
                return ResourceManager.GetString("LearnMoreLabel", resourceCulture);
            }
        }
        
        internal static string LetsGoLabel {
            get {
                return ResourceManager.GetString("LetsGoLabel", resourceCulture);
            }
        }
        
        internal static string LocationPermissionAlertDescription {
            get {
                return ResourceManager.GetString("LocationPermissionAlertDescription", resourceCulture);
            }
        }
        
        internal static string LocationPermissionAlertTitle {
            get {
                return ResourceManager.GetString("LocationPermissionAlertTitle", resourceCulture);
            }
        }
        
        internal static string MoreToursLabel {
            get {
                return ResourceManager.GetString("MoreToursLabel", resourceCulture);
            }
        }
        
        internal static string MoreFeaturesLabel {
            get {
                return ResourceManager.GetString("MoreFeaturesLabel", resourceCulture);
            }
        }
        
        internal static string PortalLabel {
            get {
                return ResourceManager.GetString("PortalLabel", resourceCulture);
            }
        }
        
        internal static string NextLabel {
            get {
                return ResourceManager.GetString("NextLabel", resourceCulture);
            }
        }
        
        internal static string OkLabel {
            get {
                return ResourceManager.GetString("OkLabel", resourceCulture);
            }
        }
        
        internal static string PermissionMaybeLaterLabel {
            get {
                return ResourceManager.GetString("PermissionMaybeLaterLabel", resourceCulture);
            }
        }
        
        internal static string PermissionSettingsLabel {
            get {
                return ResourceManager.GetString("PermissionSettingsLabel", resourceCulture);
            }
        }
        
        internal static string PrivacyUrl {
            get {
                return ResourceManager.GetString("PrivacyUrl", resourceCulture);
            }
        }
        
        internal static string RequestFotothequeMailMessage {
            get {
                return ResourceManager.GetString("RequestFotothequeMailMessage", resourceCulture);
            }
        }
        
        internal static string RequestFotothequeMailSubject {
            get {
                return ResourceManager.GetString("RequestFotothequeMailSubject", resourceCulture);
            }
        }
        
        internal static string SettingsLanguage {
            get {
                return ResourceManager.GetString("SettingsLanguage", resourceCulture);
            }
        }
        
        internal static string SettingsImprint {
            get {
                return ResourceManager.GetString("SettingsImprint", resourceCulture);
            }
        }
        
        internal static string SettingsPrivacy {
            get {
                return ResourceManager.GetString("SettingsPrivacy", resourceCulture);
            }
        }
        
        internal static string SettingsSendFeedback {
            get {
                return ResourceManager.GetString("SettingsSendFeedback", resourceCulture);
            }
        }
        
        internal static string SettingsShowOnboarding {
            get {
                return ResourceManager.GetString("SettingsShowOnboarding", resourceCulture);
            }
        }
        
        internal static string SkipLabel {
            get {
                return ResourceManager.GetString("SkipLabel", resourceCulture);
            }
        }
        
        internal static string TabFavoritesTitle {
            get {
                return ResourceManager.GetString("TabFavoritesTitle", resourceCulture);
            }
        }
        
        internal static string TabHotspotsTitle {
            get {
                return ResourceManager.GetString("TabHotspotsTitle", resourceCulture);
            }
        }
        
        internal static string TabMapTitle {
            get {
                return ResourceManager.GetString("TabMapTitle", resourceCulture);
            }
        }
        
        internal static string TabSettingsTitle {
            get {
                return ResourceManager.GetString("TabSettingsTitle", resourceCulture);
            }
        }
        
        internal static string TabTourTitle {
            get {
                return ResourceManager.GetString("TabTourTitle", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementFinancedByLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementFinancedByLabel", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementLabel", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementManagedByLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementManagedByLabel", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementProducedByLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementProducedByLabel", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementSupportedByLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementSupportedByLabel", resourceCulture);
            }
        }
        
        internal static string TourAcknowledgementWrittenByLabel {
            get {
                return ResourceManager.GetString("TourAcknowledgementWrittenByLabel", resourceCulture);
            }
        }
        
        internal static string TourFeaturesLabel {
            get {
                return ResourceManager.GetString("TourFeaturesLabel", resourceCulture);
            }
        }
        
        internal static string TourHotspotsLabel {
            get {
                return ResourceManager.GetString("TourHotspotsLabel", resourceCulture);
            }
        }
        
        internal static string TourInfoLabel {
            get {
                return ResourceManager.GetString("TourInfoLabel", resourceCulture);
            }
        }
        
        internal static string TourIntroductionLabel {
            get {
                return ResourceManager.GetString("TourIntroductionLabel", resourceCulture);
            }
        }
        
        internal static string WalkthroughAugmentedDescription {
            get {
                return ResourceManager.GetString("WalkthroughAugmentedDescription", resourceCulture);
            }
        }
        
        internal static string WalkthroughAugmentedSubtitle {
            get {
                return ResourceManager.GetString("WalkthroughAugmentedSubtitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughAugmentedTitle {
            get {
                return ResourceManager.GetString("WalkthroughAugmentedTitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughCameraDescription {
            get {
                return ResourceManager.GetString("WalkthroughCameraDescription", resourceCulture);
            }
        }
        
        internal static string WalkthroughCameraSubtitle {
            get {
                return ResourceManager.GetString("WalkthroughCameraSubtitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughCameraTitle {
            get {
                return ResourceManager.GetString("WalkthroughCameraTitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughFeaturesDescription {
            get {
                return ResourceManager.GetString("WalkthroughFeaturesDescription", resourceCulture);
            }
        }
        
        internal static string WalkthroughFeaturesSubtitle {
            get {
                return ResourceManager.GetString("WalkthroughFeaturesSubtitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughFeaturesTitle {
            get {
                return ResourceManager.GetString("WalkthroughFeaturesTitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughExperimentalDescription {
            get {
                return ResourceManager.GetString("WalkthroughExperimentalDescription", resourceCulture);
            }
        }
        
        internal static string WalkthroughExperimentalSubtitle {
            get {
                return ResourceManager.GetString("WalkthroughExperimentalSubtitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughExperimentalTitle {
            get {
                return ResourceManager.GetString("WalkthroughExperimentalTitle", resourceCulture);
            }
        }

        internal static string DataProtectionTitle {
            get {
                return ResourceManager.GetString("DataProtectionTitle", resourceCulture);
            }
        }

        internal static string DataProtectionText {
            get {
                return ResourceManager.GetString("DataProtectionText", resourceCulture);
            }
        }

        internal static string WalkthroughLocationDescription {
            get {
                return ResourceManager.GetString("WalkthroughLocationDescription", resourceCulture);
            }
        }
        
        internal static string WalkthroughLocationSubtitle {
            get {
                return ResourceManager.GetString("WalkthroughLocationSubtitle", resourceCulture);
            }
        }
        
        internal static string WalkthroughLocationTitle {
            get {
                return ResourceManager.GetString("WalkthroughLocationTitle", resourceCulture);
            }
        }
        
        internal static string QuizAvailableTitle {
            get {
                return ResourceManager.GetString("QuizAvailableTitle", resourceCulture);
            }
        }
        
        internal static string QuizAvailableDescription {
            get {
                return ResourceManager.GetString("QuizAvailableDescription", resourceCulture);
            }
        }
        
        internal static string QuizSelectOptionsBelowLabel {
            get {
                return ResourceManager.GetString("QuizSelectOptionsBelowLabel", resourceCulture);
            }
        }
        
        internal static string QuizProgessLabel {
            get {
                return ResourceManager.GetString("QuizProgessLabel", resourceCulture);
            }
        }
        
        internal static string QuizAnswerWrongTitle {
            get {
                return ResourceManager.GetString("QuizAnswerWrongTitle", resourceCulture);
            }
        }
        
        internal static string QuizAnswerWrongDescription {
            get {
                return ResourceManager.GetString("QuizAnswerWrongDescription", resourceCulture);
            }
        }
        
        internal static string QuizAnswerRightTitle {
            get {
                return ResourceManager.GetString("QuizAnswerRightTitle", resourceCulture);
            }
        }
        
        internal static string QuizAnswerRightDescription {
            get {
                return ResourceManager.GetString("QuizAnswerRightDescription", resourceCulture);
            }
        }
        
        internal static string QuizShareTitle {
            get {
                return ResourceManager.GetString("QuizShareTitle", resourceCulture);
            }
        }
        
        internal static string ShareLabel {
            get {
                return ResourceManager.GetString("ShareLabel", resourceCulture);
            }
        }
        
        internal static string CancelLabel {
            get {
                return ResourceManager.GetString("CancelLabel", resourceCulture);
            }
        }
        
        internal static string QuizShareTextTitle {
            get {
                return ResourceManager.GetString("QuizShareTextTitle", resourceCulture);
            }
        }
        
        internal static string QuizShareTextDescription {
            get {
                return ResourceManager.GetString("QuizShareTextDescription", resourceCulture);
            }
        }
        
        internal static string TrackScrollDownLabel {
            get {
                return ResourceManager.GetString("TrackScrollDownLabel", resourceCulture);
            }
        }
        
        internal static string TrackNotVisitedTitle {
            get {
                return ResourceManager.GetString("TrackNotVisitedTitle", resourceCulture);
            }
        }
        
        internal static string TrackNotVisitedDescription {
            get {
                return ResourceManager.GetString("TrackNotVisitedDescription", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityModeTitle {
            get {
                return ResourceManager.GetString("AugmentedRealityModeTitle", resourceCulture);
            }
        }
        
        internal static string AugmentedRealityModeDescription {
            get {
                return ResourceManager.GetString("AugmentedRealityModeDescription", resourceCulture);
            }
        }
        
        internal static string DownloadDescription {
            get {
                return ResourceManager.GetString("DownloadDescription", resourceCulture);
            }
        }
        
        internal static string DownloadSubtitle {
            get {
                return ResourceManager.GetString("DownloadSubtitle", resourceCulture);
            }
        }
        
        internal static string DownloadTitle {
            get {
                return ResourceManager.GetString("DownloadTitle", resourceCulture);
            }
        }
        
        internal static string DownloadLabel {
            get {
                return ResourceManager.GetString("DownloadLabel", resourceCulture);
            }
        }
        
        internal static string RestartTitle {
            get {
                return ResourceManager.GetString("RestartTitle", resourceCulture);
            }
        }
        
        internal static string RestartDescription {
            get {
                return ResourceManager.GetString("RestartDescription", resourceCulture);
            }
        }
        
        internal static string QuizLabel {
            get {
                return ResourceManager.GetString("QuizLabel", resourceCulture);
            }
        }
        
        internal static string FotothequeHintAlertTitle {
            get {
                return ResourceManager.GetString("FotothequeHintAlertTitle", resourceCulture);
            }
        }
        
        internal static string FotothequeHintAlertDescription {
            get {
                return ResourceManager.GetString("FotothequeHintAlertDescription", resourceCulture);
            }
        }
        
        internal static string MoreInfoUnescoDescription {
            get {
                return ResourceManager.GetString("MoreInfoUnescoDescription", resourceCulture);
            }
        }
        
        internal static string WhatIsTrackingLabel {
            get {
                return ResourceManager.GetString("WhatIsTrackingLabel", resourceCulture);
            }
        }
        
        internal static string TrackingTitle {
            get {
                return ResourceManager.GetString("TrackingTitle", resourceCulture);
            }
        }
        
        internal static string TrackingExplanation {
            get {
                return ResourceManager.GetString("TrackingExplanation", resourceCulture);
            }
        }
        
        internal static string HotspotGeofenceTitle {
            get {
                return ResourceManager.GetString("HotspotGeofenceTitle", resourceCulture);
            }
        }
        
        internal static string HotspotGeofenceWarning {
            get {
                return ResourceManager.GetString("HotspotGeofenceWarning", resourceCulture);
            }
        }
        
        internal static string CaptureEmailSubject {
            get {
                return ResourceManager.GetString("CaptureEmailSubject", resourceCulture);
            }
        }
        
        internal static string CaptureEmailBody {
            get {
                return ResourceManager.GetString("CaptureEmailBody", resourceCulture);
            }
        }
    }
}
