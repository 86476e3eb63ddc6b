/*
 * Backs the walkthrough screens that ask for location and camera permission, holding one flag per
 * permission for the switches to bind to. The Check methods only read the current status. The
 * Request methods check the status, show a rationale alert when the platform asks for one, request
 * the permission, and alert again when the result is a known status other than granted. Alerts are
 * sent through MessagingService under the "message" key. Every method is async void, so callers
 * cannot await it and see the outcome only through property change notifications.
 */
using FormsToolkit;
using Guide.Resx;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;

namespace Guide.ViewModels
{
    public class WalkthroughViewModel : MyViewModel
    {
        private bool locationPermissionGranted;
        public bool LocationPermissionGranted
        {
            get { return locationPermissionGranted; }
            set { SetProperty(ref locationPermissionGranted, value); }
        }
        private bool cameraPermissionGranted;
        public bool CameraPermissionGranted
        {
            get { return cameraPermissionGranted; }
            set { SetProperty(ref cameraPermissionGranted, value); }
        }

        // Kludgy method to update the display with the actual state of permission
        public async void CheckLocationPermission()
        {
            // Pull the current status from the crosspermissions call
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync<LocationPermission>();
            // Then update our info
            if (status == PermissionStatus.Granted)
            {
                // Only ever sets the flag to true. If the permission is revoked later, the flag
                // stays true.
                LocationPermissionGranted = true;
            }
        }

        // Show a dialog asking the user to enable location permissions
        // Toggles a switch indicating location permission if permission is granted
        public async void RequestLocationPermission()
        {
            // Any exception from the permission plugin is caught and ignored, which leaves the
            // flag as it was.
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<LocationPermission>();
                // When the permission is already granted, the request is skipped, so no system
                // dialog appears.
                if (status != PermissionStatus.Granted)
                {
                    // The rationale alert is sent before the request, and the request below runs
                    // whether or not this alert was shown.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location))
                    {
                        MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                        {
                            Title = Resources.LocationPermissionAlertTitle,
                            Message = Resources.LocationPermissionAlertDescription,
                            Cancel = Resources.OkLabel
                        });
                    }
                    status = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
                }
                if (status == PermissionStatus.Granted)
                {
					LocationPermissionGranted = true;
					return;
				}
                // An Unknown status ends silently. Any other status that is not granted, such as
                // denied, shows the alert after the request.
                if (status != PermissionStatus.Unknown)
                {
                    MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                    {
                        Title = Resources.LocationPermissionAlertTitle,
                        Message = Resources.LocationPermissionAlertDescription,
                        Cancel = Resources.OkLabel
                    });
                }
            }
            catch (Exception)
            {
            }
            return;
        }


        // Kludgy method to update the display with the actual state of permission
        public async void CheckCameraPermission()
        {
            // Pull the current status from the crosspermissions call
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
            // Then update our info
            if (status == PermissionStatus.Granted)
            {
                // The same one-way update as the location check.
                CameraPermissionGranted = true;
            }
        }

        // Show a dialog asking the user to enable camera permissions
        // Toggles a switch indicating camera permission if permission is granted
        public async void RequestCameraPermission()
        {
            // Mirrors RequestLocationPermission step for step, using the camera permission and the
            // camera alert texts.
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                    {
                        MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                        {
                            Title = Resources.CameraPermissionAlertTitle,
                            Message = Resources.CameraPermissionAlertDescription,
                            Cancel = Resources.OkLabel
                        });
                    }
                    status = await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
                }
                if (status == PermissionStatus.Granted)
                {
                    // Returning here skips the alert that reports a status other than granted.
                    CameraPermissionGranted = true;
                    return;
                }
                // As with location, Unknown shows nothing and every other status that is not
                // granted shows the camera alert.
                if (status != PermissionStatus.Unknown)
                {
                    MessagingService.Current.SendMessage("message", new MessagingServiceAlert
                    {
                        Title = Resources.CameraPermissionAlertTitle,
                        Message = Resources.CameraPermissionAlertDescription,
                        Cancel = Resources.OkLabel
                    });
                }
            }
            catch (Exception)
            {
            }
            return;
        }
    }
}
