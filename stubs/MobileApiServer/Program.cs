// Stand-in for the app's server (not on these machines): the endpoints the app calls, over an
// in-memory state seeded from seed.json. Start: dotnet run --project stubs/MobileApiServer -- --urls http://127.0.0.1:5080
using Newtonsoft.Json;
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    public static class Program
    {
        public static void Main(string[] args) => Create(args).Run();

        /// <summary>
        /// Builds the server; the seed comes from seed.json beside the program.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            var state = JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            // A badge holder always carries a certificate list, empty when the seed gives none.
            state.Badges.ForEach(b => b.BadgeHolder.RailAlertCertificates ??= new List<CertificateGroupModel>());
            builder.Services.AddSingleton(state);
            var app = builder.Build();

            // Every endpoint but the sign-in and the billing stand-in's payment page needs the token of an activated device.
            app.Use(async (context, next) =>
            {
                if (!context.Request.Path.StartsWithSegments("/login") && !context.Request.Path.StartsWithSegments("/billing") && state.UserOfDevice(context.Request.Headers["DeviceToken"]) == null)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                await next();
            });

            app.MapPost("/login/stepone", async context =>
            {
                var request = await Read<LoginStepOneRequest>(context);
                var user = request?.IsValid == true ? state.FindUser(request.Email, request.Password) : null;
                if (user == null)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                state.SendCode(request.DeviceIdentifier, user);
                await Write(context, new LoginStepOneResponse { AuthenticationCodeSent = true });
            });

            app.MapPost("/login/steptwo", async context =>
            {
                var request = await Read<LoginStepTwoRequest>(context);
                var user = request?.IsValid == true ? state.FindUser(request.Email, request.Password) : null;
                var token = user == null ? null : state.ActivateDevice(request.DeviceIdentifier, user, request.AuthenticationCode);
                if (token == null)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }

                await Write(context, new LoginStepTwoResponse
                {
                    DeviceToken = token.Value,
                    UserId = user.UserId,
                    Permissions = user.Permissions,
                    LifeSavingRules = state.LifeSavingRules,
                    OffenceTypesList = state.OffenceTypes,
                });
            });

            app.MapGet("/checkins/locations", context =>
            {
                string text = context.Request.Query["location"];
                return Write(context, state.Locations.Where(l => l.Contains(text?.Trim() ?? string.Empty, StringComparison.OrdinalIgnoreCase)).ToList());
            });

            Badges.Map(app, state);
            Reports.Map(app, state);
            SelfService.Map(app, state);
            Scanners.Map(app, state);
            DayBadges.Map(app, state);
            Inspections.Map(app, state);
            WorkActivities.Map(app, state);
            return app;
        }

        /// <summary>
        /// The user whose device token the request carries.
        /// </summary>
        internal static SeedUser User(this HttpContext context) =>
            context.RequestServices.GetRequiredService<ServerState>().UserOfDevice(context.Request.Headers["DeviceToken"]);

        public static ServerState State(this WebApplication app) => app.Services.GetRequiredService<ServerState>();

        internal static async Task<T> Read<T>(HttpContext context)
        {
            using var reader = new StreamReader(context.Request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        internal static Task Write(HttpContext context, object value)
        {
            context.Response.ContentType = "application/json";
            return context.Response.WriteAsync(JsonConvert.SerializeObject(value));
        }
    }
}
