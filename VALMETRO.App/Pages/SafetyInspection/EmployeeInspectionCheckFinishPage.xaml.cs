using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.App.Views;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alerts = VALMETRO.App.Resources.Alerts;
using Buttons = VALMETRO.App.Resources.Buttons;

namespace VALMETRO.App.Pages.SafetyInspection
{
    /// <summary>
    ///     Define the <see cref="EmployeeInspectionCheckFinishPage" />.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInspectionCheckFinishPage : BaseContentPage
    {
        /// <summary>
        /// Specifies the max amount of videos
        /// </summary>
        private const int MaxVideos = 1;

        /// <summary>
        /// Specifies the max amount of photos
        /// </summary>
        private const int MaxPhotos = 4;

        /// <summary>
        /// Defines the dialogService
        /// </summary>
        private readonly IDialogService dialogService = DependencyService.Get<IDialogService>();

        /// <summary>
        ///     Defines the safetyInspectionCheck.
        /// </summary>
        private readonly InspectionCheckViewModel safetyInspectionCheck;

        /// <summary>
        ///     Defines the isNextButtonClicked.
        /// </summary>
        private bool isNextButtonClicked;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EmployeeInspectionCheckFinishPage" /> class.
        /// </summary>
        [DesignOnly(true)]
        public EmployeeInspectionCheckFinishPage()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EmployeeInspectionCheckFinishPage" /> class.
        /// </summary>
        /// <param name="safetyInspectionCheck">The safetyInspectionCheck<see cref="InspectionCheckViewModel" />.</param>
        public EmployeeInspectionCheckFinishPage(InspectionCheckViewModel safetyInspectionCheck)
        {
            // A check is required. The parameterless constructor exists only for the designer and
            // leaves this field null.
            this.safetyInspectionCheck = safetyInspectionCheck ?? throw new ArgumentNullException(nameof(safetyInspectionCheck));
            InitializeComponent();
            BindingContext = this;
            // Media is fixed here as the items source. Replacing the collection through its setter
            // would not update the list on screen.
            BindableLayout.SetItemsSource(MediaCollectionView, Media);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsNextButtonClicked
        /// </summary>
        public bool IsNextButtonClicked
        {
            get => isNextButtonClicked;
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (isNextButtonClicked == value)
                {
                    return;
                }

                isNextButtonClicked = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Media
        /// </summary>
        public ObservableCollection<MediaViewModel> Media { get; set; } = new ObservableCollection<MediaViewModel>();

        /// <summary>
        /// Gets the LifeSavingRuleNumber
        /// </summary>
        public string LifeSavingRuleNumber => safetyInspectionCheck.LifeSavingRuleNumber;

        /// <summary>
        /// Gets the LifeSavingRuleTitle
        /// </summary>
        public string LifeSavingRuleTitle => safetyInspectionCheck.LifeSavingRuleTitle;

        /// <summary>
        /// The OnAppearing
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing also runs when the page shows again after a popup or a picker closes.
            // Loading only while Media is empty stops the stored media from being added twice, and
            // keeps the user's changes.
            if (Media.Any())
            {
                return;
            }

            // All stored media items are fetched at once. WhenAll returns the results in the order
            // of MediaItems, so the order on screen matches. If any fetch fails, nothing is
            // added and the error is shown; the next appearance fetches them again.
            var results = await Task.WhenAll(safetyInspectionCheck.MediaItems.Select(media => App.ApiService.GetMediaAsync(safetyInspectionCheck.GetMediaUrl, media.Filename, safetyInspectionCheck.BlobContainerName)).ToList());
            if (results.Any(r => r.HasError))
            {
                await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
                return;
            }

            foreach (var result in results)
            {
                Media.Add(new MediaViewModel
                {
                    FilePath = result.Content,
                });
            }
        }

        /// <summary>
        /// The AddMediaButtonClicked
        /// </summary>
        /// <param name="sender">The sender<see cref="object" /></param>
        /// <param name="e">The e<see cref="EventArgs" /></param>
        private async void AddMediaButtonClicked(object sender, EventArgs e)
        {
            var button = (Button)sender;

            var action = await SetActionSheetAsync();

            // Cancel, or dismissing the sheet, matches none of these branches, so only the
            // visibility check below runs.
            if (action == Buttons.PickPhoto)
            {
                await GetPhotoAsync(false, button);
            }
            else if (action == Buttons.TakePhoto)
            {
                await GetPhotoAsync(true, button);
            }
            else if (action == Buttons.RecordVideoClip)
            {
                await GetVideoAsync(true, button);
            }
            else if (action == Buttons.PickVideoClip)
            {
                await GetVideoAsync(false, button);
            }

            // The add button hides only when the total equals one video plus four photos, which is
            // five items.
            AddMediaButton.IsVisible = !(Media.Count == MaxVideos + MaxPhotos);
        }

        /// <summary>
        /// The SetActionSheetAsync
        /// </summary>
        /// <returns>The <see cref="Task{string}" /></returns>
        private async Task<string> SetActionSheetAsync()
        {
            // When the video limit is reached, only photo options are offered. When the photo
            // limit is reached, only video options are offered. Because the video check runs
            // first, a full set of both still shows the photo options, but the add button is
            // hidden at that count.
            if (Media.Count(i => i.IsVideoThumbnail) == MaxVideos)
            {
                return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null, Buttons.TakePhoto, Buttons.PickPhoto);
            }

            if (Media.Count(i => !i.IsVideoThumbnail) == MaxPhotos)
            {
                return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null, Buttons.RecordVideoClip, Buttons.PickVideoClip);
            }

            return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null, Buttons.TakePhoto, Buttons.PickPhoto, Buttons.RecordVideoClip, Buttons.PickVideoClip);
        }

        /// <summary>
        /// The GetPhotoAsync
        /// </summary>
        /// <param name="fromCamera">The fromCamera<see cref="bool" />.</param>
        /// <param name="button">The button<see cref="Button" />.</param>
        /// <returns>The <see cref="Task" />.</returns>
        private async Task GetPhotoAsync(bool fromCamera, Button button)
        {
            await InvokeWhenIdleAsync(
                async () =>
                {
                    var mediaModel = await App.CameraService.GetPhotoAsync(fromCamera);

                    // A null result means the user cancelled the picker or camera, so nothing is
                    // added.
                    if (mediaModel != null)
                    {
                        Media.Add(mediaModel);
                    }
                },
                button
            );
        }

        /// <summary>
        /// The GetVideoAsync
        /// </summary>
        /// <param name="fromCamera">The fromCamera<see cref="bool" />.</param>
        /// <param name="button">The button<see cref="Button" />.</param>
        /// <returns>The <see cref="Task" />.</returns>
        private async Task GetVideoAsync(bool fromCamera, Button button)
        {
            await InvokeWhenIdleAsync(
                async () =>
                {
                    var mediaModel = await App.CameraService.GetVideoAsync(fromCamera);

                    if (mediaModel != null)
                    {
                        Media.Add(mediaModel);
                    }
                },
                button
            );
        }

        /// <summary>
        /// The OnImageTapped
        /// </summary>
        /// <param name="sender">The sender<see cref="object" />.</param>
        /// <param name="args">The args<see cref="EventArgs" />.</param>
        private async void OnImageTapped(object sender, EventArgs args)
        {
            var imageButton = (ImageButton)sender;

            await PopupNavigation.Instance.PushAsync(new PopupImageView((MediaViewModel)imageButton?.CommandParameter));
        }

        /// <summary>
        /// The OnDeleteButtonClicked
        /// </summary>
        /// <param name="sender">The sender<see cref="object" />.</param>
        /// <param name="args">The args<see cref="EventArgs" />.</param>
        private async void OnDeleteButtonClicked(object sender, EventArgs args)
        {
            var tappedArgs = args as TappedEventArgs;
            if (!await dialogService.DisplayAlert(Alerts.DeleteImageTitle, Alerts.DeleteImageBody, Buttons.Yes, Buttons.Cancel))
            {
                return;
            }

            // The delete frame passes its item through CommandParameter, which
            // TappedEventArgs.Parameter carries. The button is shown again because the count has
            // dropped below the limit.
            Media.Remove((MediaViewModel)tappedArgs?.Parameter);
            AddMediaButton.IsVisible = !(Media.Count == MaxVideos + MaxPhotos);
        }

        /// <summary>
        /// The SaveButton_OnClicked
        /// </summary>
        /// <param name="sender">The sender<see cref="object" />.</param>
        /// <param name="e">The e<see cref="EventArgs" />.</param>
        private async void SaveButton_OnClicked(object sender, EventArgs e)
        {
            // The null argument means no button is passed to the idle guard, unlike the media
            // pickers.
            await InvokeWhenIdleAsync(async () =>
            {
                try
                {
                    // The check can only be saved with an explanation. Empty or whitespace-only
                    // text stops here before any upload starts.
                    if (string.IsNullOrWhiteSpace(safetyInspectionCheck.Explanation))
                    {
                        await DisplayAlert(Alerts.InfoTitle, Alerts.LsrDescription, Alerts.Ok);
                        return;
                    }

                    var media = new List<MediaModel>();

                    // New media (taken pictures and videos) and upload to blobstorage
                    var uploadTaskCollection = new Collection<Task<ApiServiceResponse<string>>>();

                    foreach (var mediaViewModel in Media.Where(i => i.IsAlreadyUploaded == false))
                    {
                        uploadTaskCollection.Add(App.ApiService.UploadMediaAsync(mediaViewModel, safetyInspectionCheck.UploadMediaUrl, safetyInspectionCheck.BlobContainerName));
                    }

                    // All new items upload at once, and nothing is sent to the server until every
                    // upload has finished. With no new media, WhenAll gets an empty set and
                    // returns an empty array.
                    var uploadResults = await Task.WhenAll(uploadTaskCollection);

                    // Upload failed
                    var uploadFailed = uploadResults.Any(t => t.Content == null);
                    // If any single upload fails, the whole save stops before the status changes.
                    // Media that did upload is not marked as uploaded, so the next save uploads it
                    // again.
                    if (uploadFailed)
                    {
                        await DisplayAlert(Alerts.AddMediaTitle, Alerts.AddMediaDescription, Buttons.AlertOk);
                        return;
                    }

                    // The filenames returned by the uploads come first, then the media that was
                    // already uploaded. Reaching this line means every upload returned non-null
                    // content.
                    media.AddRange(uploadResults.Select(taskResult => new MediaModel { Filename = taskResult.Content }).ToList());

                    // Already uploaded media (restored / failed upload media)
                    media.AddRange(Media.Where(m => m.IsAlreadyUploaded).Select(m => new MediaModel { Filename = m.FileName }));

                    // The status is set to Rejected before the server call, and the error branch
                    // below sets it back to Pending. An exception thrown by the call goes to the
                    // catch block, which does not reset it.
                    safetyInspectionCheck.Status = SafetyInspectionScanCheckStatus.Rejected;

                    var response = await App.ApiService.RejectSafetyInspectionCheckAsync(safetyInspectionCheck.Self, safetyInspectionCheck.Explanation, safetyInspectionCheck.AdditionalRejectText, safetyInspectionCheck.OrganizationRejectText, safetyInspectionCheck.IsEmployerResponsible, safetyInspectionCheck.EmployerExplanation, media);

                    if (response.HasError)
                    {
                        safetyInspectionCheck.Status = SafetyInspectionScanCheckStatus.Pending;
                        await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
                        return;
                    }

                    await NavigateBackAsync();
                }
                catch (Exception ex)
                {
                    // Any exception during the uploads or the reject call is logged and shown as a
                    // general error. The page stays open, so the user can try again.
                    GetLoggingService().LogHandledException("inspection", "save-inspection-check", ex, null);
                    await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
                }
            }, null);
        }

        /// <summary>
        /// The NavigateBackAsync
        /// </summary>
        /// <returns>The <see cref="Task" />.</returns>
        private async Task NavigateBackAsync()
        {
            // Removes every page above index LsrPageIndex + 1 from the top down, so the PopAsync
            // below lands on the page at LsrPageIndex. Example: LsrPageIndex 2 with five pages
            // (indices 0 to 4) removes index 4, leaves index 3 on top, and the pop then shows
            // index 2.
            for (var i = Navigation.NavigationStack.Count - 1; i > safetyInspectionCheck.LsrPageIndex + 1; i--)
            {
                Navigation.RemovePage(Navigation.NavigationStack[i]);
            }

            await Navigation.PopAsync();
        }
    }
}
