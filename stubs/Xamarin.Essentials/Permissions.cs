// Stand-in for Xamarin.Essentials (its platform part is not served here): the location permission counts as granted while the device has a position (see Geolocation.SetPosition).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new()
        {
            return new TPermission().CheckStatusAsync();
        }

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
        }

        public class LocationWhenInUse : BasePermission
        {
            public override Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(Geolocation.HasPosition ? PermissionStatus.Granted : PermissionStatus.Denied);
            }
        }
    }
}
