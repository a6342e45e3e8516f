// Stand-in for the app's server (not on these machines): day-badge orders: the person search, the
// companion and VVF by badge number and name check, the order's rules, the payment options, the
// checkout by iDEAL through a billing stand-in that leaves the order unpaid, and the checkout with
// the organisation's day-badge credits, which makes the day badge.
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Text.RegularExpressions;
using VALMETRO.Domain;
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Web.MobileApi.Models.Orders;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class DayBadges
    {
        public static void Map(WebApplication app, ServerState state)
        {
            app.MapPost("/daybadges/candidates", async context =>
            {
                var model = await Read<DayBadgeCandidateSearchModel>(context);
                var text = model?.SearchText?.Trim() ?? string.Empty;
                if (!MayOrder(context) || text.Length < 3)
                {
                    await Refuse(context, MayOrder(context) ? "Zoek op minstens drie tekens." : null);
                    return;
                }

                var page = model.Page ?? new PagingModel { PageNumber = 1, PageSize = 50 };
                await Write(context, state.DayBadgeCandidates()
                    .Where(c => c.FullName.Contains(text, StringComparison.OrdinalIgnoreCase) || (c.OrganizationName?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false))
                    .Skip((Math.Max(page.PageNumber, 1) - 1) * page.PageSize).Take(page.PageSize).ToList());
            });

            // The persons on record with the same last name and first name or initials as a new one.
            app.MapPost("/daybadges/candidates/byname", async context =>
            {
                var model = await Read<DayBadgeCandidateByFullNameSearchModel>(context);
                if (!MayOrder(context))
                {
                    await Refuse(context, null);
                    return;
                }

                var matches = state.Employees.Where(e => SameName(model, e.Initials, e.FirstName, e.LastName)).Select(e => (int?)e.UserId).ToList();
                var holders = state.DayBadgeHolders.Where(h => SameName(model, h.Initials, h.FirstName, h.LastName)).Select(h => (int?)h.DayBadgeHolderId).ToList();
                await Write(context, state.DayBadgeCandidates().Where(c => c.UserId != null ? matches.Contains(c.UserId) : holders.Contains(c.DayBadgeHolderId)).ToList());
            });

            app.MapGet("/daybadges/holders/{id:int}", (HttpContext context, int id) =>
            {
                var holder = state.DayBadgeHolders.FirstOrDefault(h => h.DayBadgeHolderId == id);
                return MayOrder(context) && holder != null ? Write(context, holder) : Refuse(context, MayOrder(context) ? "De dagpashouder is niet gevonden." : null, HttpStatusCode.NotFound);
            });

            app.MapGet("/employees/{id:int}", (HttpContext context, int id) =>
            {
                var employee = state.Employees.FirstOrDefault(e => e.UserId == id);
                return MayOrder(context) && employee != null ? Write(context, employee) : Refuse(context, MayOrder(context) ? "De medewerker is niet gevonden." : null, HttpStatusCode.NotFound);
            });

            app.MapPost("/daybadges/companion", async context =>
            {
                var model = await Read<DayBadgeCompanionCandidateRequestModel>(context);
                await (MayOrder(context) ? Write(context, FindBadge<DayBadgeCompanionCandidateModel>(state, model?.BadgeNumber, model?.BadgeNameCheck, false)) : Refuse(context, null));
            });

            app.MapPost("/daybadges/vvf", async context =>
            {
                var model = await Read<DayBadgeVvfCandidateRequestModel>(context);
                await (MayOrder(context) ? Write(context, FindBadge<DayBadgeVvfCandidateModel>(state, model?.BadgeNumber, model?.BadgeNameCheck, true)) : Refuse(context, null));
            });

            app.MapPost("/daybadges/orders/validate", async context =>
            {
                var model = await Read<DayBadgeOrderValidateModel>(context);
                await (MayOrder(context) ? Write(context, Validate(state, model?.Order)) : Refuse(context, null));
            });

            app.MapGet("/daybadges/paymentoptions", context =>
            {
                if (!MayOrder(context))
                {
                    return Refuse(context, null);
                }

                var credits = state.DayBadgeCredits.FirstOrDefault(c => c.OrganizationId == state.OrganizationOf(context.User()));
                return Write(context, new PaymentOptionsModel
                {
                    SupportsIdealPayments = true,
                    SupportsDpcPayments = credits != null,
                    DpcBalance = credits?.Balance,
                    UnitPriceTaxExcluded = state.DayBadgePrice.UnitPriceTaxExcluded,
                    UnitPriceTaxIncluded = state.DayBadgePrice.UnitPriceTaxIncluded,
                    TaxPercentage = state.DayBadgePrice.TaxPercentage,
                });
            });

            // The billing stand-in opens a transaction for the price and hands out its payment page.
            app.MapPost("/daybadges/orders/ideal", async context =>
            {
                var model = await Read<DayBadgeIdealCheckoutModel>(context);
                if (!MayOrder(context))
                {
                    await Refuse(context, null);
                    return;
                }

                var result = new DayBadgeIdealCheckoutResultModel();
                result.AddErrors(Validate(state, model?.Order));
                if (result.Success)
                {
                    var order = state.AddOrder(NewOrder(context, state, model.Order, PaymentType.IDeal, PaymentStatusType.Pending, model.PaymentReference));
                    result.OrderId = order.OrderId;
                    result.PaymentRedirectUrl = $"{context.Request.Scheme}://{context.Request.Host}/billing/{order.BuckarooTransactionId}";
                }

                await Write(context, result);
            });

            app.MapGet("/billing/{transactionId}", (HttpContext context, string transactionId) =>
            {
                var order = state.DayBadgeOrders.FirstOrDefault(o => o.BuckarooTransactionId == transactionId);
                if (order == null)
                {
                    return Refuse(context, "Onbekende betaling.", HttpStatusCode.NotFound);
                }

                context.Response.ContentType = "text/html; charset=utf-8";
                var status = order.PaymentStatus == PaymentStatusType.Success ? "Betaald." : "Niet betaald.";
                return context.Response.WriteAsync($"<html><body><h1>iDEAL</h1><p>Bestelling {order.OrderId}: &#8364; {order.Amount:0.00}</p><p>{status}</p></body></html>");
            });

            app.MapPost("/daybadges/orders/dpc", async context =>
            {
                var model = await Read<DayBadgeDpcCheckoutModel>(context);
                if (!MayOrder(context))
                {
                    await Refuse(context, null);
                    return;
                }

                var result = new DayBadgeDpcCheckoutResultModel();
                result.AddErrors(Validate(state, model?.Order));
                if (result.Success && !state.TakeCredit(state.OrganizationOf(context.User())))
                {
                    result.AddError("Er is geen dagpastegoed meer.");
                }

                if (result.Success)
                {
                    var order = state.AddOrder(NewOrder(context, state, model.Order, PaymentType.DayBadgeCredits, PaymentStatusType.New, null));
                    state.Pay(order);
                    result.OrderId = order.OrderId;
                }

                await Write(context, result);
            });
        }

        private static bool MayOrder(HttpContext context) => context.User().Permissions.Contains(PermissionType.AppAddDayBadge);

        /// <summary>
        /// Refuses the request: forbidden without a message, else the message with the status.
        /// </summary>
        private static Task Refuse(HttpContext context, string message, HttpStatusCode status = HttpStatusCode.BadRequest)
        {
            context.Response.StatusCode = message == null ? StatusCodes.Status403Forbidden : (int)status;
            return message == null ? Task.CompletedTask : context.Response.WriteAsync(message);
        }

        private static bool SameName(DayBadgeCandidateByFullNameSearchModel model, string initials, string firstName, string lastName)
        {
            static string Letters(string text) => new string((text ?? string.Empty).Where(char.IsLetter).ToArray());
            return string.Equals(model?.LastName?.Trim(), lastName, StringComparison.OrdinalIgnoreCase)
                && (string.Equals(model.FirstName?.Trim(), firstName, StringComparison.OrdinalIgnoreCase) || string.Equals(Letters(model.Initials), Letters(initials), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The active VALMETRO badge with this number, when the name check fits its holder's name;
        /// a VVF must also be safety responsible.
        /// </summary>
        private static ResultModel<T> FindBadge<T>(ServerState state, int? number, string nameCheck, bool asVvf)
            where T : DayBadgeValmetroBadgeCandidateModel, new()
        {
            var badge = state.BadgeNumbers.TryGetValue(number ?? 0, out var id) ? state.FindBadge(id.ToString()) : null;
            var name = badge?.BadgeHolder?.GetFullName();
            var result = new ResultModel<T>();
            if (badge == null || !badge.IsValmetroBadge)
            {
                result.AddError($"Pas {number:D8} is niet gevonden.");
            }
            else if (!ValmetroBadgeNameCheck.CheckName(name, nameCheck))
            {
                result.AddError("De naam komt niet overeen met de pas.");
            }
            else if (!badge.IsActive())
            {
                result.AddError($"De pas van {name} is niet actief.");
            }
            else if (asVvf && !badge.IsSafetyResponsible)
            {
                result.AddError($"{name} is geen VVF.");
            }
            else
            {
                result.Result = new T { BadgeId = badge.BadgeId, BadgeNumber = number.Value, BadgeName = name, BadgeNameCheck = ValmetroBadgeNameCheck.GetValue(name) };
            }

            return result;
        }

        /// <summary>
        /// The order's rules, each broken one an error in Dutch.
        /// </summary>
        private static ResultModel Validate(ServerState state, DayBadgeOrderModel order)
        {
            var result = new ResultModel();
            if (order == null)
            {
                return result.WithError("De aanvraag ontbreekt.");
            }

            var now = DateTime.Now;
            var activation = order.DateOfActivation;
            var companion = state.FindBadge(order.CompanionBadgeId?.ToString());
            var vvf = state.FindBadge(order.VvfBadgeId?.ToString());
            var employee = state.Employees.FirstOrDefault(e => e.UserId == order.UserId);
            var check = new (bool Broken, string Error)[]
            {
                (string.IsNullOrWhiteSpace(order.Location), "Kies een locatie."),
                (string.IsNullOrWhiteSpace(order.Initials) || !Regex.IsMatch(order.Initials, "^[a-zA-Z .]+$"), "Vul geldige voorletters in."),
                (string.IsNullOrWhiteSpace(order.LastName), "Vul de achternaam in."),
                (!string.IsNullOrEmpty(order.Email) && !new EmailAddressAttribute().IsValid(order.Email), "Het e-mailadres is ongeldig."),
                (!string.IsNullOrEmpty(order.Phone) && !Regex.IsMatch(order.Phone, ValidationRegularExpressions.PhoneNumber), "Het telefoonnummer is ongeldig."),
                (order.DateOfBirth == null || order.DateOfBirth < new DateTime(1900, 1, 1) || order.DateOfBirth > now.Date, "De geboortedatum is ongeldig."),
                (activation == null || activation.Value.AddMinutes(1) <= now, "De ingangsdatum ligt in het verleden."),
                (activation > DayBadgePeriod.GetExpirationDate(), "De ingangsdatum ligt meer dan 14 dagen vooruit."),
                (order.IsWeekend && !(activation.HasValue && DayBadgePeriod.IsWeekendDay(activation.Value)), "Een weekendpas begint op vrijdag, zaterdag of zondag."),
                (companion == null || !companion.IsValmetroBadge || !companion.IsActive(), "Kies een begeleider met een geldige pas."),
                (order.VvfBadgeId != null && (vvf == null || !vvf.IsValmetroBadge || !vvf.IsActive() || !vvf.IsSafetyResponsible), "De VVF heeft geen geldige pas."),
                (order.UserId != null && employee == null, "De medewerker is niet gevonden."),
                (employee != null && state.HasValmetroBadge(employee.UserId), $"{PersonNameFormatter.FormatName(employee?.FirstName, employee?.LastNamePrefix, employee?.LastName)} heeft een geldige VALMETRO-pas en krijgt geen dagpas."),
                (order.DayBadgeHolderId != null && state.DayBadgeHolders.All(h => h.DayBadgeHolderId != order.DayBadgeHolderId), "De dagpashouder is niet gevonden."),
            };
            result.AddErrors(check.Where(c => c.Broken).Select(c => c.Error));
            return result;
        }

        private static DayBadgeOrderRecord NewOrder(HttpContext context, ServerState state, DayBadgeOrderModel order, PaymentType paymentType, PaymentStatusType status, string reference) =>
            new DayBadgeOrderRecord
            {
                PaymentType = paymentType,
                PaymentStatus = status,
                BuckarooTransactionId = Guid.NewGuid().ToString("N"),
                RequestUserId = context.User().UserId,
                RequestOrganizationId = state.OrganizationOf(context.User()) ?? 0,
                RequestEmail = context.User().Email,
                CustomerReference = reference,
                Amount = state.DayBadgePrice.UnitPriceTaxIncluded,
                Order = order,
            };
    }
}
