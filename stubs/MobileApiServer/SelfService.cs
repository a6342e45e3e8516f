// Stand-in for the app's server (not on these machines): the user's own badge and its check-ins,
// self check-in and check-out, the user's pending check-outs and turning them over to a colleague.
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class SelfService
    {
        public static void Map(WebApplication app, ServerState state)
        {
            app.MapGet("/badges/own", context =>
            {
                var badge = state.OwnBadge(context.User().UserId);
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

            // The holder sees their own check-ins; who checks people in sees anyone's.
            app.MapGet("/badges/{id:guid}/checkins", (HttpContext context, Guid id) =>
            {
                var badge = state.FindBadge(id.ToString());
                context.Response.StatusCode = badge == null ? StatusCodes.Status404NotFound
                    : badge.BadgeHolder?.UserId != context.User().UserId && !Allowed(context, PermissionType.AppCheckInCheckOut) ? StatusCodes.Status403Forbidden
                    : StatusCodes.Status200OK;
                return context.Response.StatusCode != StatusCodes.Status200OK ? Task.CompletedTask
                    : Write(context, new BadgeCheckInHistoryModel { BadgeId = id, Items = state.History(id) });
            });

            app.MapPost("/checkins/self", async context =>
            {
                var model = await Read<SelfCheckInModel>(context);
                var badge = OwnBadge(context, state);
                if (badge != null)
                {
                    await Write(context, Badges.CheckIn(state, badge, model?.Location, DateTime.Now, context.User(), model?.GeoLocation));
                }
            });

            app.MapPost("/checkouts/self", async context =>
            {
                var badge = OwnBadge(context, state);
                if (badge != null)
                {
                    await Write(context, Badges.CheckOut(state, badge, DateTime.Now));
                }
            });

            app.MapGet("/checkouts/pending", context =>
            {
                if (!Allowed(context, PermissionType.AppCheckInCheckOut))
                {
                    context.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                }

                return Write(context, state.PendingCheckOuts(context.User()));
            });

            // The colleague is the holder of the badge, and checks people out too.
            app.MapPost("/checkouts/turnover", async context =>
            {
                var model = await Read<TurnOverShiftModel>(context);
                if (!Allowed(context, PermissionType.AppCheckInCheckOut))
                {
                    context.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return;
                }

                var holder = state.FindBadge(model?.BadgeId.ToString())?.BadgeHolder;
                var colleague = state.Users.FirstOrDefault(u => u.UserId == holder?.UserId && u.Permissions.Contains(PermissionType.AppCheckInCheckOut));
                var result = new TurnOverShiftResultModel();
                if (colleague == null)
                {
                    result.AddError("Deze pas is niet van een collega die mag uitchecken.");
                }
                else
                {
                    state.TurnOverShift(context.User(), colleague);
                }

                await Write(context, result);
            });
        }

        private static bool Allowed(HttpContext context, string permission) => context.User().Permissions.Contains(permission);

        /// <summary>
        /// The badge of a user who may check in themselves; null once the refusal is written.
        /// </summary>
        private static BadgeModel OwnBadge(HttpContext context, ServerState state)
        {
            var badge = state.OwnBadge(context.User().UserId);
            context.Response.StatusCode = !Allowed(context, PermissionType.AppSelfRegister) ? StatusCodes.Status403Forbidden
                : badge == null ? StatusCodes.Status404NotFound : StatusCodes.Status200OK;
            return context.Response.StatusCode == StatusCodes.Status200OK ? badge : null;
        }
    }
}
