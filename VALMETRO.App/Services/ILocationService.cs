using System.Threading;
using System.Threading.Tasks;

namespace VALMETRO.App.Services
{
    public interface ILocationService
    {
        /// <summary>
        /// The device's position, or a response that tells why there is none.
        /// </summary>
        Task<LocationResponse> GetPositionAsync(CancellationToken cancellationToken = default);
    }
}
