// Stand-in for the app's server (not on these machines): scanner positions, the last one of each
// device at each location, as the activity map reads them.
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class Scanners
    {
        public static void Map(WebApplication app, ServerState state)
        {
            app.MapPost("/scanners/position", async context =>
            {
                var update = await Read<CheckInScannerPositionUpdate>(context);
                if (string.IsNullOrWhiteSpace(update?.LocationName) || update.Position == null)
                {
                    context.Response.StatusCode = StatusCodes.Status400BadRequest;
                    return;
                }

                state.UpdateScannerPosition(update, context.User());
                await Write(context, new ResultModel());
            });
        }
    }
}
