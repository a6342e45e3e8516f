/*
 * Drives the app through safety inspections against the test server and checks both the pages
 * shown and the server's stored state. StartInspection walks the two-step start wizard, location
 * then contractor, and returns the timeline page that most tests build on. Navigation and server
 * calls finish asynchronously, so the tests poll with AppRun.Until, WaitFor and UntilEvent rather
 * than asserting straight after a tap. Timeline re-reads the event views from the page on each
 * call, so it can sit inside polling lambdas and see events as they arrive. Each test creates its
 * own AppRun in a using block and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileApiServer;
using Telerik.XamarinForms.DataControls;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Domain;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ZXing.Mobile;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Start a safety inspection and work in its timeline: co-inspector, VVF, observations, finish.
    /// </summary>
    public class InspectionTests
    {
        /// <summary>
        /// From the home tile: the near-by Utrecht Centraal, contractor Railwerk NV, start.
        /// </summary>
        internal static TimelinePage StartInspection(AppRun run)
        {
            // Gives the location step a fixed device position to build its near-by list from, so
            // the name picked below can be found in that list.
            Geolocation.SetPosition(52.09, 5.11);
            run.Tap(Buttons.SafetyInspection);
            var step = WaitFor<NewInspectionLocationStepPage>(run);
            // Until the view model is initialized the near-by list may not be filled yet, and
            // First would throw InvalidOperationException for lack of a match.
            AppRun.Until(() => step.ViewModel.IsInitialized);
            step.FindByName<RadListView>("NearByLocationsListView").TapItem(step.ViewModel.NearByLocations.First(l => l.LocationName == "Utrecht Centraal"));
            Press(NextButton(step));
            var contractorStep = WaitFor<NewInspectionContractorStepPage>(run);
            // The contractor list loads asynchronously and stays null until then; FindIndex on
            // null would throw.
            AppRun.Until(() => contractorStep.Contractors != null);
            // FindIndex gives -1 when no contractor has that name, and that index leaves the
            // picker with no selection.
            contractorStep.FindByName<Picker>("ContractorPicker").SelectedIndex = contractorStep.Contractors.FindIndex(c => c.Name == "Railwerk NV");
            Press(contractorStep.FindByName<Button>("StartButton"));
            return WaitFor<TimelinePage>(run);
        }

        /// <summary>
        /// Polls until the current page has type T, is not the page passed as other, and has
        /// appeared. Passing other lets a caller wait for a new instance of a page type that is
        /// already showing, as the observation test does when it reopens the edit page.
        /// </summary>
        internal static T WaitFor<T>(AppRun run, Page other = null)
            where T : Page
        {
            AppRun.Until(() => run.CurrentPage is T && run.CurrentPage != other && run.HasAppeared);
            return (T)run.CurrentPage;
        }

        /// <summary>
        /// Keeps only the event views among the stack's children, in layout order, and builds a new
        /// list on each call.
        /// </summary>
        internal static List<SafetyInspectionEventView> Timeline(TimelinePage page) =>
            page.FindByName<StackLayout>("Timeline").Children.OfType<SafetyInspectionEventView>().ToList();

        /// <summary>
        /// Raises the button's click through IButtonController, as a tap would, without going
        /// through a renderer.
        /// </summary>
        internal static void Press(Button button) => ((IButtonController)button).SendClicked();

        /// <summary>
        /// Taps the cross on a photo or video of the page's media list and confirms the delete.
        /// </summary>
        internal static void DeleteMedia(AppRun run, Page page, int index)
        {
            // The Yes answer is registered before the tap because the confirm dialog is raised
            // while the tap is handled.
            run.Answer(Buttons.Yes);
            // Each media item is a Grid whose second child is the Frame carrying the delete cross;
            // index counts items in list order, so 1 is the second item.
            var cross = (Frame)((Grid)page.FindByName<StackLayout>("MediaCollectionView").Children[index]).Children[1];
            ((TapGestureRecognizer)cross.GestureRecognizers[0]).SendTapped(cross);
        }

        /// <summary>
        /// Single throws if the step's content holds no Button or more than one.
        /// </summary>
        private static Button NextButton(NewInspectionLocationStepPage page) => ((StackLayout)page.Content).Children.OfType<Button>().Single();

        /// <summary>
        /// Requires the timeline to be the current page again, not only to hold the event, so later
        /// steps start from the timeline.
        /// </summary>
        internal static void UntilEvent(AppRun run, TimelinePage timeline, string title) =>
            AppRun.Until(() => run.CurrentPage == timeline && Timeline(timeline).Any(e => e.Title == title));

        [Fact]
        public void StartingShowsTheTimelineWithTheStartAndTheContractor()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();

                var timeline = StartInspection(run);

                // Polls for exactly two events: the start and the contractor, in that order.
                AppRun.Until(() => Timeline(timeline).Count == 2);
                Assert.Equal(new[] { Events.InspectionStartedTitle, Events.ContractorAddedTitle }, Timeline(timeline).Select(e => e.Title));
                Assert.Equal("Aannemer Railwerk NV toegevoegd.", Timeline(timeline)[1].Message);
                Assert.StartsWith("Utrecht Centraal, gestart om", timeline.FindByName<Label>("InspectionStartedOn").Text);
                // Only two pages on the stack means the location and contractor steps are not left
                // beneath the timeline.
                Assert.Equal(2, run.CurrentPage.Navigation.NavigationStack.Count);
                var inspection = run.Server.State().SafetyInspections.Single();
                Assert.Equal("Utrecht Centraal", inspection.Location);
                // User 1 is the account that StartLoggedIn signs in when no email is given.
                Assert.Equal(1, inspection.PrimaryUserId);
            }
        }

        [Fact]
        public void TheTileResumesTheOpenInspectionInsteadOfStartingASecond()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                StartInspection(run);
                // PopAsync is not awaited; WaitFor polls for the home page instead.
                run.CurrentPage.Navigation.PopAsync();
                WaitFor<HomePage>(run);

                run.Tap(Buttons.SafetyInspection);
                var start = WaitFor<NewInspectionStartPage>(run);
                var viewModel = (NewInspectionViewModel)start.BindingContext;
                // Executing the command before the check has finished could act on a view model
                // that has not yet found the open inspection.
                AppRun.Until(() => viewModel.HasExistingInspection && !viewModel.IsBusy);
                viewModel.NavigateToExistingInspectionCommand.Execute(viewModel);

                var timeline = WaitFor<TimelinePage>(run);
                AppRun.Until(() => Timeline(timeline).Count == 2);
                // One stored inspection proves the tile resumed the open inspection rather than
                // starting a second one.
                Assert.Single(run.Server.State().SafetyInspections);
            }
        }

        /// <summary>
        /// A null row presses Next with no location and expects the EnterLocation alert while
        /// staying on the step; the other row picks a location through the search box, and the
        /// contractor step must receive it.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("Amersfoort Centraal")]
        public void TheLocationStepNeedsALocation(string typed)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                run.Tap(Buttons.SafetyInspection);
                var step = WaitFor<NewInspectionLocationStepPage>(run);
                AppRun.Until(() => step.ViewModel.IsInitialized);
                if (typed != null)
                {
                    // Types a partial search text, then picks the full name from the suggestions.
                    BadgeTests.ChooseLocation(step.FindByName<LocationSelectorControl>("LocationAutoComplete"), "amersf", typed);
                }

                Press(NextButton(step));

                if (typed == null)
                {
                    AppRun.Until(() => run.LastDialog == Alerts.EnterLocation);
                    Assert.Same(step, run.CurrentPage);
                }
                else
                {
                    Assert.Equal(typed, WaitFor<NewInspectionContractorStepPage>(run).Location.LocationName);
                }
            }
        }

        [Fact]
        public void ACoInspectorIsAddedAndShowsOnTheTimeline()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);

                // Picking an inspector in the list is enough to add them; the test presses no
                // other confirm button.
                Press(timeline.FindByName<Button>("AddInspectorButton"));
                var page = WaitFor<AddInspectorPage>(run);
                var viewModel = (AddInspectorViewModel)page.BindingContext;
                AppRun.Until(() => viewModel.Inspectors != null);
                page.FindByName<RadListView>("InspectorsListView").TapItem(viewModel.Inspectors.Single(i => i.FullName == "Hanna Hulpinspecteur"));

                UntilEvent(run, timeline, Events.InspectorAddedTitle);
                // Shown records every dialog raised, so this finds the success alert even if later
                // dialogs followed it.
                Assert.Contains(FormsAppCompatActivity.Shown, d => d.Message == Alerts.SafetyInspectorAdded);
                // 4 is the picked inspector's user id in the test server's data, the same id the
                // refusal test seeds as co-inspector.
                Assert.Contains(4, run.Server.State().SafetyInspections.Single().InspectorUserIds);
            }
        }

        [Fact]
        public void AScannedEmployeeBecomesTheVvf()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);
                Press(timeline.FindByName<Button>("AddVvfButton"));
                var page = WaitFor<AssignVvfPage>(run);
                var viewModel = (AssignVvfPageViewModel)page.BindingContext;
                AppRun.Until(() => viewModel.Employees != null);

                // Queues the value that the next barcode scan returns, so the scan button yields
                // this badge without a camera.
                MobileBarcodeScanner.Queue(BadgeTests.ActiveBadge);
                BadgeTests.Click(page, "ScanButton");
                // LastDialog is read straight after Click, with no polling, and must already be
                // the scan success alert.
                Assert.Equal(Alerts.ScanVvfSuccess, run.LastDialog);
                AppRun.Until(() => !page.IsBusy);
                page.FindByName<ListView>("EmployeesListView").SelectedItem = viewModel.Employees.Single(e => e.FullName == "Jan de Vries");
                BadgeTests.Click(page, "AssignButton");

                Assert.Equal(Alerts.AddVffSuccess, run.LastDialog);
                UntilEvent(run, timeline, Events.SafetyOfficerAddedTitle);
                // The server stores the assignment as a scan flagged IsVvf, and it must be the
                // inspection's only scan.
                Assert.True(run.Server.State().SafetyInspections.Single().Scans.Single().IsVvf);
            }
        }

        [Fact]
        public void AnObservationIsAddedThenEditedKeepingItsEarlierMedia()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);
                // Pre-answers the observation type sheet that pressing the add button opens.
                run.Answer(Labels.DangerousSituation);
                Press(timeline.FindByName<Button>("AddObservationButton"));
                var edit = WaitFor<EditObservationPage>(run);
                // Checks that the sheet was the add-remark one and that it received the
                // pre-answered type.
                Assert.Contains(FormsAppCompatActivity.Shown, d => d.Title == Alerts.AddRemarkTitle && d.Answer == Labels.DangerousSituation);
                Assert.Equal(Buttons.AddPhoto, edit.FindByName<Button>("AddMediaButton").Text);
                Assert.Equal(Buttons.UpdateObservation, edit.FindByName<Button>("UpdateObservationButton").Text);
                edit.FindByName<Editor>("ExplanationEditor").Text = "Losse kabels";
                // Answers the media source sheet with the photo option before the add button opens
                // it.
                run.Answer(Buttons.TakePhoto);
                Press(edit.FindByName<Button>("AddMediaButton"));
                AppRun.Until(() => edit.Media.Count == 1);
                BadgeTests.Click(edit, "UpdateObservationButton");
                Assert.Equal(Alerts.EditRemarkSuccessful, run.LastDialog);
                UntilEvent(run, timeline, Events.ObservationReportedTitle);
                var stored = run.Server.State().SafetyInspections.Single().Observations.Single();
                // The first photo's file name is kept so the test can later check that editing did
                // not replace it.
                var photo = Assert.Single(stored.Media).Filename;

                // The observation is the only linked event on this timeline, which holds the
                // start, the contractor and the observation, so Single finds it.
                var observation = Timeline(timeline).Single(e => e.IsLinked);
                observation.TapCommand.Execute(observation.EventInfo);
                // Passing edit makes WaitFor skip the earlier edit page instance and wait for the
                // newly opened one.
                var again = WaitFor<EditObservationPage>(run, edit);
                AppRun.Until(() => again.Media.Count == 1);
                var picker = again.FindByName<Picker>("ObservationTypePicker");
                // The reopened page must restore the type that was chosen when the observation was
                // added.
                Assert.Equal(Labels.DangerousSituation, picker.Items[picker.SelectedIndex]);
                var add = again.FindByName<Button>("AddMediaButton");
                // Adds three photos and a video on top of the stored photo, waiting for the count
                // to grow after each one so that every answer is consumed by its own press.
                foreach (var media in new[] { Buttons.TakePhoto, Buttons.TakePhoto, Buttons.TakePhoto, Buttons.RecordVideoClip })
                {
                    var count = again.Media.Count;
                    run.Answer(media);
                    Press(add);
                    AppRun.Until(() => again.Media.Count > count);
                }

                // With five items the add button is hidden, so five is where the limit is reached.
                Assert.False(add.IsVisible);
                // Deletes the item at index 1, the first new photo, leaving the stored photo first
                // and the video last.
                DeleteMedia(run, again, 1);
                AppRun.Until(() => again.Media.Count == 4);
                // Dropping to four items shows the add button again.
                Assert.True(add.IsVisible);
                again.FindByName<Editor>("ExplanationEditor").Text = "Kabels vastgezet";
                BadgeTests.Click(again, "UpdateObservationButton");

                Assert.Equal(Alerts.EditRemarkSuccessful, run.LastDialog);
                // stored was fetched before the edit, so these checks pass only if the server
                // updates that same record in place.
                Assert.Equal(SafetyInspectionObservationType.DangerousSituation, stored.Type);
                Assert.Equal(photo, stored.Media.First().Filename);
                // After the deletion the video is the last item, so the last file must be the
                // video clip.
                Assert.EndsWith(".mp4", stored.Media.Last().Filename);
                // The timeline message must end with the new explanation text, not the first one.
                AppRun.Until(() => run.CurrentPage == timeline && Timeline(timeline).Any(e => e.Message.EndsWith("Kabels vastgezet")));
            }
        }

        [Fact]
        public void FinishingShowsTheCompletionAndTheTileStartsANewInspection()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);
                Press(timeline.FindByName<Button>("FinishButton"));
                var finish = WaitFor<FinishPage>(run);
                finish.FindByName<Editor>("ClosingStatementEditor").Text = "Alles in orde";

                BadgeTests.Click(finish, "FinishButton");

                // LastDialog is checked straight after Click, with no polling.
                Assert.Equal(Alerts.SafetyInspectionFinished, run.LastDialog);
                UntilEvent(run, timeline, Events.InspectionCompletedTitle);
                Assert.Equal("Alles in orde", run.Server.State().SafetyInspections.Single().ClosingStatement);
                // After the inspection is finished, the same tile opens the location step instead
                // of the page for an existing inspection.
                run.CurrentPage.Navigation.PopAsync();
                WaitFor<HomePage>(run);
                run.Tap(Buttons.SafetyInspection);
                WaitFor<NewInspectionLocationStepPage>(run);
            }
        }

        /// <summary>
        /// A co-inspector may not finish; nor may anyone once the inspection was finished elsewhere.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FinishingIsRefusedWhenTheServerDoesNotAllowIt(bool finishedElsewhere)
        {
            // Both rows end at the timeline of one open inspection, then expect the finish to be
            // refused with the same alert.
            using (var run = new AppRun())
            {
                TimelinePage timeline;
                if (finishedElsewhere)
                {
                    run.StartLoggedIn();
                    timeline = StartInspection(run);
                    // Marks the stored inspection finished in the server's state without going
                    // through the app, whose timeline still shows it as open.
                    run.Server.State().SafetyInspections.Single().FinishedUtc = DateTime.UtcNow;
                }
                else
                {
                    // Seeds an open inspection owned by user 1 with user 4 as co-inspector, then
                    // signs in as that co-inspector and resumes it from the tile.
                    run.Server.State().SafetyInspections.Add(new InspectionRecord { Id = 1, PrimaryUserId = 1, InspectorUserIds = { 1, 4 }, Location = "Utrecht Centraal", StartedUtc = DateTime.UtcNow });
                    run.StartLoggedIn("hulpinspecteur@voorbeeld.nl");
                    run.Tap(Buttons.SafetyInspection);
                    var viewModel = (NewInspectionViewModel)WaitFor<NewInspectionStartPage>(run).BindingContext;
                    AppRun.Until(() => viewModel.HasExistingInspection && !viewModel.IsBusy);
                    viewModel.NavigateToExistingInspectionCommand.Execute(viewModel);
                    timeline = WaitFor<TimelinePage>(run);
                }

                // The dialog count is taken before pressing so that the wait below reacts to a new
                // dialog, not to one shown earlier.
                var shown = FormsAppCompatActivity.Shown.Count;
                Press(timeline.FindByName<Button>("FinishButton"));
                if (finishedElsewhere)
                {
                    // Only in the finished-elsewhere row does the finish page open; the
                    // co-inspector is refused at the timeline's button.
                    BadgeTests.Click(WaitFor<FinishPage>(run), "FinishButton");
                }

                AppRun.Until(() => FormsAppCompatActivity.Shown.Count > shown);
                Assert.Equal(Alerts.SafetyInspectionFinishNotAllowed, run.LastDialog);
            }
        }
    }
}
