// Stand-in for the app's server (not on these machines): the activity map's locations and their
// workers, for the inspectors, over the time window the app asks for (1 to 8 hours back).
using VALMETRO.Domain;
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models.WorkActivities;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class WorkActivities
    {
        public static void Map(WebApplication app, ServerState state)
        {
            app.MapPost("/workactivities/locations", async context =>
            {
                var filter = await Read<LocationActivityFilter>(context);
                var period = Period(context, filter?.HoursAgo);
                if (period == null)
                {
                    return;
                }

                await Write(context, new ResultModel<LocationActivityCollection>(new LocationActivityCollection
                {
                    When = period.Date,
                    HoursAgo = period.HoursAgo,
                    Locations = state.LocationActivities(period.GetStartDate()),
                }));
            });

            app.MapPost("/workactivities/workers", async context =>
            {
                var filter = await Read<LocationWorkersFilter>(context);
                var period = Period(context, filter?.HoursAgo);
                var scanner = state.Users.FirstOrDefault(u => u.UserId == filter?.ScannerUserId);
                if (period == null)
                {
                    return;
                }

                if (scanner == null || string.IsNullOrWhiteSpace(filter.LocationName))
                {
                    context.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }

                await Write(context, new ResultModel<LocationWorkers>(new LocationWorkers
                {
                    When = period.Date,
                    HoursAgo = period.HoursAgo,
                    LocationName = filter.LocationName,
                    ScannerUserId = scanner.UserId,
                    ScannerName = scanner.Name,
                    ScannerPhoneNumber = state.PhoneOf(scanner.UserId),
                    Workers = state.LocationWorkers(filter.LocationName, scanner.UserId, period.GetStartDate()),
                }));
            });
        }

        /// <summary>
        /// The window up to now, or null (and refused) for a user who does not inspect.
        /// </summary>
        private static WorkActivityPeriod Period(HttpContext context, int? hoursAgo)
        {
            if (!context.User().Permissions.Contains(PermissionType.AppPerformSafetyInspection))
            {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
                return null;
            }

            return hoursAgo.HasValue ? WorkActivityPeriod.Create(DateTime.Now, hoursAgo.Value) : WorkActivityPeriod.Create(DateTime.Now);
        }
    }
}
