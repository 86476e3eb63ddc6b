// Stand-in for the Plugin.Permissions package and the phone's permission prompts, which no
// registry here serves: one status a permission, kept under MyDocuments as the phone keeps it;
// a request is answered Granted, or Denied when GUIDE_PERMISSIONS is "denied".
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Location, Camera }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
        protected BasePermission(Permission permission)
        {
            Permission = permission;
        }

        public Permission Permission { get; }
    }

    public class LocationPermission : BasePermission
    {
        public LocationPermission() : base(Permission.Location) { }
    }

    public class CameraPermission : BasePermission
    {
        public CameraPermission() : base(Permission.Camera) { }
    }

    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        static string FilePath(Permission permission) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ".permission_" + permission);

        static PermissionStatus Status(Permission permission)
        {
            var path = FilePath(permission);
            return File.Exists(path) ? (PermissionStatus)Enum.Parse(typeof(PermissionStatus), File.ReadAllText(path)) : PermissionStatus.Unknown;
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
        {
            return Task.FromResult(Status(new T().Permission));
        }

        public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
        {
            var permission = new T().Permission;
            var answer = Environment.GetEnvironmentVariable("GUIDE_PERMISSIONS") == "denied" ? PermissionStatus.Denied : PermissionStatus.Granted;
            File.WriteAllText(FilePath(permission), answer.ToString());
            Console.WriteLine($"[permission] {permission}: {answer}");
            return Task.FromResult(answer);
        }

        /// <summary>
        /// Android shows the rationale once the user has refused the permission.
        /// </summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(Status(permission) == PermissionStatus.Denied);
        }
    }
}
