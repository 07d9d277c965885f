// Stand-in: Plugin.Permissions. The phone holds each permission's status: granted unless the user refused it
// on the phone (Handset.Refused). A request answers with the status of every permission asked.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Phone;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation : IPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Status(permission));

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
            Task.FromResult(permissions.Distinct().ToDictionary(p => p, Status));

        /// <summary>Android hands the answers of its own permission dialogs here; the phone's statuses need none.</summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

        static PermissionStatus Status(Permission permission) =>
            Handset.Refused.Contains(permission.ToString()) ? PermissionStatus.Denied : PermissionStatus.Granted;
    }
}

namespace Plugin.Permissions.Abstractions
{
    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }

    public enum Permission { Camera, Photos, Storage, Location }

    public enum PermissionStatus { Denied, Granted, Unknown }
}
