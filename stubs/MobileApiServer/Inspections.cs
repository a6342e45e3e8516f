// Stand-in for the app's server (not on these machines): safety inspections with their locations,
// contractors, inspectors, scanned employees with their rule checks, companion and coaching talk,
// safety officer, observations and media, timeline and finish. The addresses in the models are
// absolute and point back at this server.
using Newtonsoft.Json;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using static MobileApiServer.Program;

namespace MobileApiServer
{
    public static class Inspections
    {
        public static void Map(WebApplication app, ServerState state)
        {
            // Known project locations, and where people were checked in or scanners placed lately.
            app.MapPost("/locations/nearby", async context =>
            {
                var request = await Read<NearByLocationRequest>(context);
                var since = DateTime.Now.AddDays(-request.GetNormalizedNumberOfDaysToLookBack());
                List<ProjectLocationModel> seen;
                lock (state.CheckIns)
                {
                    seen = state.CheckIns.Where(c => c.GeoLocation != null && c.CheckInDate >= since).Select(c => new ProjectLocationModel { LocationName = c.Location, GeoLocation = c.GeoLocation })
                        .Concat(state.ScannerPositions.Values.Where(p => p.When >= since).Select(p => new ProjectLocationModel { LocationName = p.LocationName, GeoLocation = p.Position }))
                        .ToList();
                }

                var near = state.ProjectLocations.Concat(seen)
                    .Select(l => new ProjectLocationModel { LocationName = l.LocationName, GeoLocation = l.GeoLocation, Distance = Meters(request.Latitude, request.Longitude, l.GeoLocation) })
                    .Where(l => l.Distance <= request.GetNormalizedMaxDistanceInMeters())
                    .GroupBy(l => l.LocationName, StringComparer.OrdinalIgnoreCase).Select(g => g.OrderBy(l => l.Distance).First())
                    .OrderBy(l => l.Distance).Take(request.GetNormalizedPageSize()).ToList();
                await Write(context, new ProjectLocationsModel { Locations = near });
            });

            app.MapGet("/safetyinspections/contractors", context =>
                Locked(state, () => Write(context, new SafetyInspectionContractorListModel { Contractors = state.Contractors.OrderBy(c => c.Name).ToList() })));

            app.MapGet("/safetyinspections/current", context => Locked(state, () =>
            {
                var record = state.OpenInspection(context.User());
                context.Response.StatusCode = record == null ? StatusCodes.Status204NoContent : StatusCodes.Status200OK;
                return record == null ? Task.CompletedTask : Write(context, Model(context, record));
            }));

            // One open inspection per inspector; a new contractor is added to the list by name.
            app.MapPost("/safetyinspections", async context =>
            {
                var model = await Read<StartSafetyInspectionModel>(context);
                await Locked(state, () =>
                {
                    var user = context.User();
                    context.Response.StatusCode = !user.Permissions.Contains(PermissionType.AppPerformSafetyInspection) ? StatusCodes.Status403Forbidden
                        : state.OpenInspection(user) != null ? StatusCodes.Status409Conflict
                        : string.IsNullOrWhiteSpace(model?.Location?.LocationName) ? StatusCodes.Status400BadRequest
                        : StatusCodes.Status200OK;
                    var contractor = string.IsNullOrWhiteSpace(model?.NewContractor)
                        ? state.Contractors.FirstOrDefault(c => c.ContractorId == model?.ContractorId)
                        : state.Contractors.FirstOrDefault(c => string.Equals(c.Name, model.NewContractor.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (context.Response.StatusCode != StatusCodes.Status200OK || (contractor == null && string.IsNullOrWhiteSpace(model.NewContractor)))
                    {
                        context.Response.StatusCode = context.Response.StatusCode == StatusCodes.Status200OK ? StatusCodes.Status400BadRequest : context.Response.StatusCode;
                        return Task.CompletedTask;
                    }

                    if (contractor == null)
                    {
                        state.Contractors.Add(contractor = new SafetyInspectionContractorListModel.Contractor { ContractorId = state.Contractors.Select(c => c.ContractorId).DefaultIfEmpty().Max() + 1, Name = model.NewContractor.Trim() });
                    }

                    var record = new InspectionRecord { Id = state.SafetyInspections.Count + 1, PrimaryUserId = user.UserId, Location = model.Location.LocationName.Trim(), StartedUtc = DateTime.UtcNow };
                    record.InspectorUserIds.Add(user.UserId);
                    state.SafetyInspections.Add(record);
                    AddEvent(record, SafetyInspectionEventType.InspectionStarted, e => e.InspectorName = user.Name);
                    AddEvent(record, SafetyInspectionEventType.ContractorAdded, e => e.ContractorName = contractor.Name);
                    return Write(context, Model(context, record));
                });
            });

            app.MapGet("/safetyinspections/{id:int}/inspectors", (HttpContext context, int id) => Locked(state, () =>
            {
                var record = Find(context, state, id);
                return record == null ? Task.CompletedTask : Write(context, new SafetyInspectionInspectorListModel
                {
                    Employees = state.Inspectors.Select(i => new SafetyInspectionInspectorListModel.Employee
                    {
                        EmploymentId = i.EmploymentId,
                        FullName = i.FullName,
                        OrganizationName = i.OrganizationName,
                        IsPrimary = i.UserId == record.PrimaryUserId,
                        IsAddedToInspection = record.InspectorUserIds.Contains(i.UserId),
                    }).ToList(),
                });
            }));

            app.MapPost("/safetyinspections/{id:int}/inspectors", async (HttpContext context, int id) =>
            {
                var model = await Read<PostSafetyInspectorModel>(context);
                await Locked(state, () =>
                {
                    var record = Find(context, state, id, open: true);
                    var inspector = state.Inspectors.FirstOrDefault(i => i.EmploymentId == model?.EmploymentId);
                    if (record == null || inspector == null)
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status404NotFound;
                        return Task.CompletedTask;
                    }

                    if (!record.InspectorUserIds.Contains(inspector.UserId))
                    {
                        record.InspectorUserIds.Add(inspector.UserId);
                        AddEvent(record, SafetyInspectionEventType.InspectorAdded, e => e.InspectorName = inspector.FullName);
                    }

                    return Write(context, new ResultModel());
                });
            });

            // A badge's code holds its id; a badge scanned again keeps its first scan and checks.
            // With a day badge named, the scanned VALMETRO badge becomes the companion of that
            // day badge, scanned before, and the day badge's entry answers.
            app.MapPost("/safetyinspections/{id:int}/scans", async (HttpContext context, int id) =>
            {
                var model = await Read<SafetyInspectionScanModel>(context);
                await Locked(state, () =>
                {
                    var record = Find(context, state, id, open: true);
                    var badge = state.FindBadge(model?.ScannedText);
                    var dayBadge = state.FindBadge(model?.DayBadgeId);
                    var dayScan = record?.Scans.FirstOrDefault(s => s.Badge == dayBadge);
                    if (record == null || badge == null || (model.DayBadgeId != null && dayScan == null))
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status404NotFound;
                        return Task.CompletedTask;
                    }

                    if (dayScan != null)
                    {
                        if (!dayScan.Badge.IsDayBadge || !badge.IsValmetroBadge)
                        {
                            context.Response.StatusCode = StatusCodes.Status400BadRequest;
                            return Task.CompletedTask;
                        }

                        dayScan.Companion = badge;
                        return Write(context, Employee(context, state, record, dayScan));
                    }

                    var scan = record.Scans.FirstOrDefault(s => s.Badge.BadgeId == badge.BadgeId);
                    if (scan == null)
                    {
                        record.Scans.Add(scan = new InspectionScan { Id = state.SafetyInspections.Sum(i => i.Scans.Count) + 1, Badge = badge, ScanDate = DateTime.Now });
                        scan.Checks.AddRange(state.NewChecks());
                        for (var n = 1; n <= scan.Checks.Count; n++)
                        {
                            scan.Checks[n - 1].Self = Url(context, record, $"/employees/{badge.BadgeId}/checks/{n}");
                            scan.Checks[n - 1].UploadMediaUrl = scan.Checks[n - 1].GetMediaUrl = Url(context, record, "/media");
                            scan.Checks[n - 1].BlobContainerName = record.BlobContainerName;
                        }
                    }

                    AddEvent(record, SafetyInspectionEventType.BadgeScanned, e =>
                    {
                        e.ScannedBadgeName = badge.BadgeHolder?.GetFullName();
                        e.ScannedBadgeId = badge.BadgeId;
                        e.EmployeeUrl = Url(context, record, "/employees/" + badge.BadgeId);
                    });
                    return Write(context, Employee(context, state, record, scan));
                });
            });

            // The coaching talk of a badge's scan; its text goes when there was none.
            app.MapPut("/safetyinspections/{id:int}/scans", async (HttpContext context, int id) =>
            {
                var model = await Read<CoachingTalkModel>(context);
                await Locked(state, () =>
                {
                    var scan = FindScan(context, state, id, model?.BadgeId, out var record, open: true);
                    if (scan == null)
                    {
                        return Task.CompletedTask;
                    }

                    scan.HadCoachingTalk = model.HadCoachingTalk;
                    scan.CoachingTalkText = model.HadCoachingTalk ? model.CoachingTalkText?.Trim() : null;
                    return Write(context, new CoachingTalkModel(scan.HadCoachingTalk, scan.CoachingTalkText, scan.Badge.BadgeId));
                });
            });

            app.MapGet("/safetyinspections/{id:int}/employees/{badgeId:guid}", (HttpContext context, int id, Guid badgeId) => Locked(state, () =>
            {
                var scan = FindScan(context, state, id, badgeId, out var record);
                return scan == null ? Task.CompletedTask : Write(context, Employee(context, state, record, scan));
            }));

            // A check is approved or rejected as sent; a rule's rejection needs its gravity, and
            // media must have been uploaded here. Only the inspectors of the open inspection judge:
            // for anyone else the check is not there.
            app.MapPost("/safetyinspections/{id:int}/employees/{badgeId:guid}/checks/{number:int}", async (HttpContext context, int id, Guid badgeId, int number) =>
            {
                var model = await Read<ProcessSafetyInspectionCheckModel>(context);
                await Locked(state, () =>
                {
                    var record = Find(context, state, id, open: true);
                    var scan = record?.Scans.FirstOrDefault(s => s.Badge.BadgeId == badgeId);
                    var check = scan?.Checks.ElementAtOrDefault(number - 1);
                    var rejected = model?.Status == SafetyInspectionScanCheckStatus.Rejected;
                    context.Response.StatusCode = check == null ? StatusCodes.Status404NotFound
                        : model == null || model.Status == SafetyInspectionScanCheckStatus.Pending || (rejected && check.LifeSavingRuleThemeId == null && string.IsNullOrWhiteSpace(model.Explanation))
                            || model.Media.Any(m => !record.Media.ContainsKey(m.Filename ?? string.Empty)) ? StatusCodes.Status400BadRequest
                        : StatusCodes.Status200OK;
                    if (context.Response.StatusCode != StatusCodes.Status200OK)
                    {
                        return Task.CompletedTask;
                    }

                    check.Status = model.Status;
                    check.Explanation = model.Explanation?.Trim();
                    check.AdditionalRejectText = model.AdditionalRejectText?.Trim();
                    check.OrganizationRejectText = model.OrganizationRejectText?.Trim();
                    check.IsEmployerResponsible = model.IsEmployerResponsible;
                    check.EmployerExplanation = model.EmployerExplanation;
                    check.MediaItems = model.Media.Select(m => new MediaModel { Filename = m.Filename }).ToList();
                    if (check.LifeSavingRuleThemeId != null || rejected)
                    {
                        AddEvent(record, check.LifeSavingRuleThemeId != null ? SafetyInspectionEventType.ThemeQuestion : SafetyInspectionEventType.LifeSavingRuleRejected, e =>
                        {
                            e.LifeSavingRuleNumber = check.LifeSavingRuleNumber;
                            e.LifeSavingRuleText = check.LifeSavingRuleTitle;
                            e.ScannedBadgeName = scan.Badge.BadgeHolder?.GetFullName();
                            e.ScannedBadgeId = badgeId;
                            e.Companion = scan.Companion?.BadgeHolder?.GetFullName() ?? scan.Badge.CompanionName;
                            e.EmployeeUrl = Url(context, record, "/employees/" + badgeId);
                        });
                    }

                    return Write(context, check);
                });
            });

            app.MapGet("/safetyinspections/{id:int}/employees", (HttpContext context, int id) => Locked(state, () =>
            {
                var record = Find(context, state, id);
                return record == null ? Task.CompletedTask : Write(context, new SafetyInspectionEmployeeListModel
                {
                    Employees = record.Scans.Select(s => new SafetyInspectionEmployeeListModel.Employee
                    {
                        BadgeId = s.Badge.BadgeId,
                        FullName = s.Badge.BadgeHolder?.GetFullName(),
                        OrganizationName = s.Badge.BadgeHolder?.OrganizationName,
                        IsVvf = s.IsVvf,
                        ProfileUrl = Url(context, record, "/employees/" + s.Badge.BadgeId),
                        Companion = s.Badge.CompanionName ?? string.Empty,
                    }).ToList(),
                });
            }));

            // The safety officer is one of the badges scanned in this inspection.
            app.MapPost("/safetyinspections/{id:int}/safetyofficer", async (HttpContext context, int id) =>
            {
                var model = await Read<UpdateSafetyOfficerModel>(context);
                await Locked(state, () =>
                {
                    var scan = FindScan(context, state, id, model?.BadgeId, out var record, open: true);
                    if (scan == null)
                    {
                        return Task.CompletedTask;
                    }

                    record.Scans.ForEach(s => s.IsVvf = s == scan);
                    AddEvent(record, SafetyInspectionEventType.SafetyOfficerAdded, e => e.ScannedBadgeName = scan.Badge.BadgeHolder?.GetFullName());
                    return Write(context, new ResultModel());
                });
            });

            app.MapGet("/safetyinspections/{id:int}/observations", (HttpContext context, int id) => Locked(state, () =>
            {
                var record = Find(context, state, id);
                return record == null ? Task.CompletedTask : Write(context, record.Observations.Select((o, i) => Observation(context, record, i + 1)).ToList());
            }));

            app.MapPost("/safetyinspections/{id:int}/observations", async (HttpContext context, int id) =>
            {
                var model = await Read<SafetyInspectionObservationModel>(context);
                await Locked(state, () =>
                {
                    var record = Find(context, state, id, open: true);
                    if (record == null || !Enum.IsDefined(typeof(SafetyInspectionObservationType), model?.Type ?? (SafetyInspectionObservationType)(-1)))
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status400BadRequest;
                        return Task.CompletedTask;
                    }

                    record.Observations.Add(new SafetyInspectionObservationModel { Type = model.Type, Explanation = model.Explanation });
                    var observation = Observation(context, record, record.Observations.Count);
                    AddEvent(record, SafetyInspectionEventType.ObservationReported, e =>
                    {
                        e.EventMessage = e.ObservationText = model.Explanation;
                        e.GetObservationUrl = observation.UpdateObservationUri;
                    });
                    return Write(context, observation);
                });
            });

            app.MapGet("/safetyinspections/{id:int}/observations/{number:int}", (HttpContext context, int id, int number) => Locked(state, () =>
            {
                var record = FindObservation(context, state, id, number);
                return record == null ? Task.CompletedTask : Write(context, Observation(context, record, number));
            }));

            // The media list replaces the stored one; each file must have been uploaded here.
            app.MapPut("/safetyinspections/{id:int}/observations/{number:int}", async (HttpContext context, int id, int number) =>
            {
                var model = await Read<SafetyInspectionObservationModel>(context);
                await Locked(state, () =>
                {
                    var record = FindObservation(context, state, id, number, open: true);
                    if (record == null || string.IsNullOrWhiteSpace(model?.Explanation) || model.Media.Any(m => !record.Media.ContainsKey(m.Filename ?? string.Empty)))
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status400BadRequest;
                        return Task.CompletedTask;
                    }

                    var stored = record.Observations[number - 1];
                    stored.Type = model.Type;
                    stored.Explanation = model.Explanation.Trim();
                    stored.Media = model.Media.Select(m => new MediaModel { Filename = m.Filename }).ToList();
                    var observation = Observation(context, record, number);
                    foreach (var e in record.Events.Where(e => e.GetObservationUrl == observation.UpdateObservationUri))
                    {
                        e.EventMessage = e.ObservationText = stored.Explanation;
                    }

                    return Write(context, observation);
                });
            });

            // A stored file gets a new name; the upload answers with it.
            app.MapPost("/safetyinspections/{id:int}/media", async (HttpContext context, int id) =>
            {
                var model = await Read<UploadMediaModel>(context);
                await Locked(state, () =>
                {
                    var record = Find(context, state, id, open: true);
                    if (record == null || model?.Data == null || model.Data.Length == 0 || model.MimeType == null || model.BlobContainerName != record.BlobContainerName)
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status400BadRequest;
                        return Task.CompletedTask;
                    }

                    var name = Guid.NewGuid().ToString("N") + model.Extension.ToLowerInvariant();
                    record.Media[name] = model.Data;
                    return Write(context, name);
                });
            });

            app.MapGet("/safetyinspections/{id:int}/media", (HttpContext context, int id) => Locked(state, () =>
            {
                var record = Find(context, state, id);
                string name = context.Request.Query["filename"];
                if (record == null || context.Request.Query["container"] != record.BlobContainerName || !record.Media.TryGetValue(name ?? string.Empty, out var data))
                {
                    context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status404NotFound;
                    return Task.CompletedTask;
                }

                return Write(context, new MediaModel { Filename = name, Content = Convert.ToBase64String(data) });
            }));

            app.MapGet("/safetyinspections/{id:int}/timeline", (HttpContext context, int id) => Locked(state, () =>
            {
                var record = Find(context, state, id);
                return record == null ? Task.CompletedTask : Write(context, new SafetyInspectionReportModel
                {
                    Events = record.Events.OrderBy(e => e.OccuredOn).ToList(),
                    ScannedBadgesCount = record.Scans.Count,
                    RejectedRulesCount = record.Events.Count(e => e.EventType == SafetyInspectionEventType.LifeSavingRuleRejected),
                    SafetyInspectionDate = record.StartedUtc.ToLocalTime(),
                    SafetyInspectors = state.Inspectors.Where(i => record.InspectorUserIds.Contains(i.UserId)).Select(i => new SafetyInspectorNameModel { InspectorName = i.FullName }).ToList(),
                });
            }));

            // Only the inspector who started it finishes an inspection.
            app.MapPost("/safetyinspections/{id:int}/finish", async (HttpContext context, int id) =>
            {
                var model = await Read<FinishSafetyInspectionModel>(context);
                await Locked(state, () =>
                {
                    var user = context.User();
                    var record = Find(context, state, id, open: true);
                    if (record == null || record.PrimaryUserId != user.UserId)
                    {
                        context.Response.StatusCode = record == null ? context.Response.StatusCode : StatusCodes.Status403Forbidden;
                        return Task.CompletedTask;
                    }

                    record.FinishedUtc = DateTime.UtcNow;
                    record.FinishedBy = user.Name;
                    record.ClosingStatement = model?.ClosingStatement;
                    AddEvent(record, SafetyInspectionEventType.InspectionCompleted, e => e.InspectorName = user.Name);
                    return Write(context, new SafetyInspectionStateModel { IsFinished = true, FinishedDate = record.FinishedUtc, FinishedBy = user.Name });
                });
            });
        }

        private static Task Locked(ServerState state, Func<Task> body)
        {
            lock (state.SafetyInspections)
            {
                return body();
            }
        }

        /// <summary>
        /// The inspection, when this user may inspect and takes part in it (open, when asked);
        /// null once the refusal is set.
        /// </summary>
        private static InspectionRecord Find(HttpContext context, ServerState state, int id, bool open = false)
        {
            var user = context.User();
            var record = state.SafetyInspections.FirstOrDefault(i => i.Id == id && i.InspectorUserIds.Contains(user.UserId));
            context.Response.StatusCode = !user.Permissions.Contains(PermissionType.AppPerformSafetyInspection) ? StatusCodes.Status403Forbidden
                : record == null ? StatusCodes.Status404NotFound
                : open && record.FinishedUtc != null ? StatusCodes.Status409Conflict
                : StatusCodes.Status200OK;
            return context.Response.StatusCode == StatusCodes.Status200OK ? record : null;
        }

        /// <summary>
        /// A badge's scan in the inspection; null once the refusal is set (404 for a badge not
        /// scanned there).
        /// </summary>
        private static InspectionScan FindScan(HttpContext context, ServerState state, int id, Guid? badgeId, out InspectionRecord record, bool open = false)
        {
            record = Find(context, state, id, open);
            var scan = record?.Scans.FirstOrDefault(s => s.Badge.BadgeId == badgeId);
            if (record != null && scan == null)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
            }

            return scan;
        }

        private static InspectionRecord FindObservation(HttpContext context, ServerState state, int id, int number, bool open = false)
        {
            var record = Find(context, state, id, open);
            if (record != null && (number < 1 || number > record.Observations.Count))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return null;
            }

            return record;
        }

        private static void AddEvent(InspectionRecord record, SafetyInspectionEventType type, Action<SafetyInspectionEventModel> fill)
        {
            var e = new SafetyInspectionEventModel { EventType = type, OccuredOn = DateTime.Now };
            fill(e);
            record.Events.Add(e);
        }

        private static Uri Url(HttpContext context, InspectionRecord record, string path) =>
            new Uri($"{context.Request.Scheme}://{context.Request.Host}/safetyinspections/{record.Id}{path}");

        private static SafetyInspectionModel Model(HttpContext context, InspectionRecord record) => new SafetyInspectionModel
        {
            Self = Url(context, record, string.Empty),
            AddObservationUrl = Url(context, record, "/observations"),
            GetObservationUrl = Url(context, record, "/observations"),
            EmployeesUrl = Url(context, record, "/employees"),
            InspectorsUrl = Url(context, record, "/inspectors"),
            SafetyOfficerUrl = Url(context, record, "/safetyofficer"),
            FinishSafetyInspectionUrl = Url(context, record, "/finish"),
            ScanUrl = Url(context, record, "/scans"),
            TimelineUrl = Url(context, record, "/timeline"),
            UploadMediaUrl = Url(context, record, "/media"),
            BlobContainerName = record.BlobContainerName,
            Location = record.Location,
            StartedDateTimeUtc = record.StartedUtc,
            FinishedDateTimeUtc = record.FinishedUtc,
            PrimaryInspectorId = record.PrimaryUserId,
            CanFinishInspection = record.FinishedUtc == null && record.PrimaryUserId == context.User().UserId,
        };

        private static SafetyInspectionObservationModel Observation(HttpContext context, InspectionRecord record, int number)
        {
            var stored = record.Observations[number - 1];
            return new SafetyInspectionObservationModel
            {
                Type = stored.Type,
                Explanation = stored.Explanation,
                Media = stored.Media.ToList(),
                UpdateObservationUri = Url(context, record, "/observations/" + number),
                UploadMediaUrl = Url(context, record, "/media"),
                GetMediaUrl = Url(context, record, "/media"),
                BlobContainerName = record.BlobContainerName,
            };
        }

        /// <summary>
        /// The scanned badge as the inspection shows it: with its companion, checks, coaching talk
        /// and history.
        /// </summary>
        private static SafetyInspectionEmployeeModel Employee(HttpContext context, ServerState state, InspectionRecord record, InspectionScan scan)
        {
            var badge = JsonConvert.DeserializeObject<SafetyInspectionBadgeModel>(JsonConvert.SerializeObject(scan.Badge));
            if (scan.Companion != null)
            {
                badge.HasCompanion = true;
                badge.CompanionName = scan.Companion.BadgeHolder?.GetFullName();
                badge.CompanionBadge = new SafetyInspectionCompanionBadgeModel
                {
                    BadgeId = scan.Companion.BadgeId,
                    FirstName = scan.Companion.BadgeHolder?.FirstName,
                    FullName = badge.CompanionName,
                    OrganizationName = scan.Companion.BadgeHolder?.OrganizationName,
                };
            }

            return new SafetyInspectionEmployeeModel
            {
                Badge = badge,
                Checks = scan.Checks,
                Self = Url(context, record, "/employees/" + scan.Badge.BadgeId),
                ScanDateTime = scan.ScanDate,
                HadCoachingTalk = scan.HadCoachingTalk,
                CoachingTalkText = scan.CoachingTalkText,
                RecidiveHistory = state.RecidiveHistory(scan.Badge.BadgeId),
            };
        }

        /// <summary>
        /// The distance over the earth's surface, in whole meters.
        /// </summary>
        private static int Meters(double latitude, double longitude, GeoLocationModel to)
        {
            double rad(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(rad(to.Latitude - latitude) / 2), 2) + Math.Cos(rad(latitude)) * Math.Cos(rad(to.Latitude)) * Math.Pow(Math.Sin(rad(to.Longitude - longitude) / 2), 2);
            return (int)Math.Round(2 * 6371000 * Math.Asin(Math.Sqrt(a)));
        }
    }
}
