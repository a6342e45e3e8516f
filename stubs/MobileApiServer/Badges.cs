// Stand-in for the app's server (not on these machines): badges by scan, the rest period, check-in
// and check-out, worked out from the seeded badges and the check-ins made since the start.
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class Badges
    {
        /// <summary>
        /// The rest a badge holder needs between two shifts.
        /// </summary>
        public static readonly TimeSpan RestPeriod = TimeSpan.FromHours(12);

        public static void Map(WebApplication app, ServerState state)
        {
            // A badge's QR code holds its id.
            app.MapGet("/badges/scan", context =>
            {
                if (!MayScan(context))
                {
                    context.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                }

                var badge = state.FindBadge(context.Request.Query["code"]);
                if (badge == null)
                {
                    context.Response.StatusCode = StatusCodes.Status404NotFound;
                    return Task.CompletedTask;
                }

                lock (state.CheckIns)
                {
                    return Write(context, badge);
                }
            });

            app.MapGet("/badges/{id:guid}/restperiod", (HttpContext context, Guid id) =>
            {
                if (!MayScan(context) || state.FindBadge(id.ToString()) == null)
                {
                    context.Response.StatusCode = MayScan(context) ? StatusCodes.Status404NotFound : StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                }

                return Write(context, new RestPeriodResultModel { HadEnoughRest = state.HadEnoughRest(id, RestPeriod) });
            });

            app.MapPost("/checkins", async context =>
            {
                var model = await Read<CheckInModel>(context);
                var badge = Authorize(context, state, model?.BadgeId);
                if (badge == null)
                {
                    return;
                }

                await Write(context, CheckIn(state, badge, model.Location, model.CheckInDate ?? DateTime.Now, context.User(), model.GeoLocation));
            });

            app.MapPost("/checkouts", async context =>
            {
                var model = await Read<CheckOutModel>(context);
                var badge = Authorize(context, state, model?.BadgeId);
                if (badge == null)
                {
                    return;
                }

                await Write(context, CheckOut(state, badge, model.CheckOutDate ?? DateTime.Now));
            });
        }

        /// <summary>
        /// Checks the badge in by this user, when its holder may work there.
        /// </summary>
        internal static CheckInResultModel CheckIn(ServerState state, BadgeModel badge, string location, DateTime date, SeedUser user, GeoLocationModel position)
        {
            var result = new CheckInResultModel();
            if (string.IsNullOrWhiteSpace(location))
            {
                result.AddError("Kies een locatie om in te checken.");
            }
            else if (!badge.IsActive())
            {
                result.AddError($"De pas van {badge.BadgeHolder?.GetFullName()} is niet actief.");
            }
            else if (badge.IsDayBadge && state.Badges.Any(b => b.IsValmetroBadge && b.IsActive() && b.BadgeHolder?.UserId == badge.BadgeHolder?.UserId))
            {
                // Whoever holds a valid pass of their own checks in with it, not with a day badge.
                result.ShouldHaveValmetroBadge = true;
            }
            else
            {
                result.WasCheckedInAtLocation = state.CheckIn(badge, location.Trim(), date, user, position);
                result.DayBadgeValidTo = badge.DayBadge?.ValidUntil;
            }

            return result;
        }

        internal static CheckOutResultModel CheckOut(ServerState state, BadgeModel badge, DateTime date)
        {
            var result = new CheckOutResultModel { WasCheckedInAtLocation = state.CheckOut(badge, date) };
            if (result.WasCheckedInAtLocation == null)
            {
                result.AddError($"{badge.BadgeHolder?.GetFullName()} is niet ingecheckt.");
            }

            return result;
        }

        private static bool MayScan(HttpContext context) =>
            context.User().Permissions.Contains(context.Request.Query["asInspector"] == "True" ? PermissionType.AppPerformSafetyInspection : PermissionType.AppCheckInCheckOut);

        /// <summary>
        /// The badge a check-in or check-out is for; null once the refusal is written.
        /// </summary>
        private static BadgeModel Authorize(HttpContext context, ServerState state, Guid? badgeId)
        {
            var badge = state.FindBadge(badgeId?.ToString());
            context.Response.StatusCode = !context.User().Permissions.Contains(PermissionType.AppCheckInCheckOut) ? StatusCodes.Status403Forbidden
                : badge == null ? StatusCodes.Status404NotFound : StatusCodes.Status200OK;
            return context.Response.StatusCode == StatusCodes.Status200OK ? badge : null;
        }
    }
}
