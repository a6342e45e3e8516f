// Stand-in for the app's server (not on these machines): compliments and violation reports on a
// badge, kept against the badge they are about.
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class Reports
    {
        public static void Map(WebApplication app, ServerState state)
        {
            MapReport(app, state, "/compliments", state.Compliments, c => c.BadgeId,
                c => state.LifeSavingRules.ContainsKey(c.LifeSavingRuleId) ? null : "Kies een levensreddende regel.");
            MapReport(app, state, "/offences", state.Offences, o => o.BadgeId,
                o => state.OffenceTypes.Any(t => t.OffenceTypeId == o.OffenceTypeId) ? null : "Kies een soort overtreding.");
        }

        /// <summary>
        /// A report needs the permission to register offences and a known badge; the refusal
        /// names what is wrong with it.
        /// </summary>
        private static void MapReport<T>(WebApplication app, ServerState state, string path, List<T> store, Func<T, Guid> badgeOf, Func<T, string> refusal)
        {
            app.MapPost(path, async context =>
            {
                var model = await Read<T>(context);
                context.Response.StatusCode = !context.User().Permissions.Contains(PermissionType.AppRegisterOffence) ? StatusCodes.Status403Forbidden
                    : model == null || state.FindBadge(badgeOf(model).ToString()) == null ? StatusCodes.Status404NotFound : StatusCodes.Status200OK;
                if (context.Response.StatusCode != StatusCodes.Status200OK)
                {
                    return;
                }

                var result = new ResultModel();
                var error = refusal(model);
                if (error != null)
                {
                    result.AddError(error);
                }
                else
                {
                    lock (store)
                    {
                        store.Add(model);
                    }
                }

                await Write(context, result);
            });
        }
    }
}
