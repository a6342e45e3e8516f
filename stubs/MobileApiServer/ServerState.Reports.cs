// Stand-in for the app's server (not on these machines): the compliments and violation reports
// made since the start.
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    public partial class ServerState
    {
        public List<ComplimentModel> Compliments { get; } = new List<ComplimentModel>();

        public List<OffenceModel> Offences { get; } = new List<OffenceModel>();
    }
}
