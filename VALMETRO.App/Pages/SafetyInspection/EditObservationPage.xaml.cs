/*
 * Lets the user edit an existing safety inspection observation: its category label, its
 * explanation text and its photos and videos, then saves the result through App.ApiService. The
 * Media collection is the shared state. It is filled by downloading the stored media on first
 * appearance, grown by camera or gallery picks, shrunk by deletes, and read on save. On save, only
 * items not yet uploaded are sent; then the observation's type and media list are rebuilt and the
 * update is posted. Adding is capped at one video and four photos, and the add button hides once
 * five items are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Extensions;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels;
using VALMETRO.App.Views;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using TappedEventArgs = Xamarin.Forms.TappedEventArgs;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class EditObservationPage : BaseContentPage
    {
        private const int MaxVideos = 1;
        private const int MaxPhotos = 4;
        /// <summary>
        /// Maps each observation type to its display label. On save, the chosen label is looked up
        /// by value to get the type back, so the first matching label wins.
        /// </summary>
        private readonly IDictionary<SafetyInspectionObservationType, string> categories;
        private readonly SafetyInspectionObservationModel inspectionObservation;
        private readonly IDialogService dialogService = DependencyService.Get<IDialogService>();
        /// <summary>
        /// Holds the displayed label, not the enum type; it is converted back only in the save
        /// handler.
        /// </summary>
        private string category;
        private string explanationText;
        /// <summary>
        /// Builds a new list on each read, so changes to it never reach the dictionary.
        /// </summary>
        public ICollection<string> Categories => categories.Values.ToList();
        public string Category
        {
            get => category;
            set
            {
                if (value != category)
                {
                    category = value;
                    OnPropertyChanged(nameof(Category));
                }
            }
        }

        public string ExplanationText
        {
            get => explanationText;
            set
            {
                if (value != explanationText)
                {
                    explanationText = value;
                    // Writes straight through to the model, so the model's Explanation changes as
                    // the user types, before any save.
                    inspectionObservation.Explanation = value;
                    OnPropertyChanged(nameof(ExplanationText));
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<MediaViewModel> Media { get; set; } = new System.Collections.ObjectModel.ObservableCollection<MediaViewModel>();
        /// <summary>
        /// For the designer only; categories and inspectionObservation stay null here, so reading
        /// Categories would throw.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        public EditObservationPage()
        {
            InitializeComponent();
        }

        public EditObservationPage(SafetyInspectionObservationModel inspectionObservation)
        {
            this.inspectionObservation = inspectionObservation ?? throw new ArgumentNullException(nameof(inspectionObservation));
            
            categories = new Dictionary<SafetyInspectionObservationType, string>
            {
                { SafetyInspectionObservationType.Generic, Labels.General },{ SafetyInspectionObservationType.DangerousSituation, Labels.DangerousSituation },{ SafetyInspectionObservationType.Deviation, Labels.Deviation }
                , { SafetyInspectionObservationType.Compliment, Labels.Compliment }
            };
            // Assigns the field rather than the property, so no change is raised; the label is
            // read when BindingContext is set at the end.
            category = GetCategory();
            InitializeComponent();
            // The layout is bound to the Media instance itself, so adds and removes update the
            // view directly.
            BindableLayout.SetItemsSource(MediaCollectionView, Media);
            ExplanationText = inspectionObservation.Explanation;
            BindingContext = this;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // Skips the download when items already exist, for example after returning from the
            // image popup or the camera, so local edits survive. If the user removed every item,
            // the next appearance downloads the stored media again.
            if(Media.Any())
                return;

            // All downloads run at once. Task.WhenAll keeps the input order, so items show up in
            // the same order as inspectionObservation.Media. If one fails, none is added and the
            // error is shown; the next appearance downloads them again.
            var results = await Task.WhenAll(inspectionObservation.Media.Select(media => App.ApiService.GetMediaAsync(inspectionObservation.GetMediaUrl, media.Filename, inspectionObservation.BlobContainerName)).ToList());
            if (results.Any(r => r.HasError))
            {
                await DisplayAlert(Alerts.ErrorTitle, Alerts.ErrorDescription, Alerts.Ok);
                return;
            }
            foreach (var result in results)
            {
                Media.Add(new MediaViewModel{FilePath = result.Content});
            }
        }

        /// <summary>
        /// If the type has no entry, FirstOrDefault yields a default pair and the label is null.
        /// </summary>
        private string GetCategory() => categories.FirstOrDefault(c => c.Key == inspectionObservation.Type).Value;

        private async void UpdateObservationButton_OnClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                // Checks the field, which the ExplanationText setter keeps in step with the entry.
                if (string.IsNullOrWhiteSpace(explanationText))
                {
                    await DisplayAlert(Alerts.EditRemarkTitle, Alerts.AddRemarkDescription, Buttons.AlertOk);
                    return;
                }

                var uploadTasks = new System.Collections.ObjectModel.Collection<Task<ApiServiceResponse<string>>>();

                // Only items added on this page are uploaded, and the uploads run concurrently.
                foreach (var file in Media.Where(i => !i.IsAlreadyUploaded))
                {
                    uploadTasks.Add(App.ApiService.UploadMediaAsync(file, inspectionObservation.UploadMediaUrl, inspectionObservation.BlobContainerName));
                }

                var results = await Task.WhenAll(uploadTasks);

                // Any failed upload stops the save before the model's type or media is changed.
                if (results.Any(t => t.Content == null))
                {
                    await DisplayAlert(Alerts.AddMediaTitle, Alerts.AddMediaDescription, Buttons.AlertOk);
                    return;
                }
                // The saved list is the media still shown: those uploaded before, then this run's
                // uploads.
                var media = Media.Where(m => m.IsAlreadyUploaded).Select(m => new MediaModel { Filename = m.FileName })
                    .Concat(results.Select(taskResult => new MediaModel {Filename = taskResult.Content})).ToList();
                // If the label is not found, the default pair gives the enum's default value.
                inspectionObservation.Type = categories.FirstOrDefault(c => c.Value == category).Key;
                inspectionObservation.Media = media;
                // The model has already been changed at this point, so after a failed update it
                // keeps the new type and media while the page stays open for another try.
                var editResult = await App.ApiService.UpdateSafetyInspectionObservationAsync(inspectionObservation);
                if (!editResult.HasError)
                {
                    await DisplayAlert(Alerts.EditRemarkTitle, Alerts.EditRemarkSuccessful, Buttons.AlertOk);
                    await Navigation.PopAsync();
                }
                else
                    await DisplayAlert(Alerts.EditRemarkTitle, Alerts.AddRemarkError, Buttons.AlertOk);
            }, UpdateObservationButton);
        }

        private async void AddMediaButtonClicked(object sender, EventArgs e)
        {
            var button = (Xamarin.Forms.Button)sender;
            
            // Cancelling returns a value that matches none of the four options, so nothing is
            // added and only the visibility check runs.
            var action = await SetActionSheetAsync();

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

            // Example: one video plus four photos gives a count of five, which hides the button;
            // any other count shows it.
            AddMediaButton.IsVisible = (Media.Count != MaxVideos + MaxPhotos);
        }

        private async Task<string> SetActionSheetAsync()
        {
            // The video limit is checked first. With one video present, only the photo options are
            // offered; with four photos present, only the video options are offered.
            if (Media.Count(i => i.IsVideoThumbnail) == MaxVideos)
            {
                return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null,
                    Buttons.TakePhoto, Buttons.PickPhoto);
            }
            else if (Media.Count(i => !i.IsVideoThumbnail) == MaxPhotos)
            {
                return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null,
                    Buttons.RecordVideoClip, Buttons.PickVideoClip);
            }

            // Neither limit has been reached, so all four options are offered.
            return await DisplayActionSheet(Alerts.AddObservationActionSheetTitle, Buttons.Cancel, null,
                Buttons.TakePhoto, Buttons.PickPhoto, Buttons.RecordVideoClip, Buttons.PickVideoClip);
        }

        private async Task GetPhotoAsync(bool fromCamera, Xamarin.Forms.Button button)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                var media = await App.CameraService.GetPhotoAsync(fromCamera);
                // A null result, as when the picker returns nothing, leaves Media unchanged.
                if (media != null)
                    Media.Add(media);
            }, button);
        }

        private async Task GetVideoAsync(bool fromCamera, Xamarin.Forms.Button button)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                var media = await App.CameraService.GetVideoAsync(fromCamera);

                if (media != null)
                    Media.Add(media);
            }, button);
        }

        private async void OnImageTapped(object sender, EventArgs args)
        {
            var imageButton = (ImageButton)sender;
            // The tapped item comes from the button's CommandParameter set in the layout.
            await PopupNavigation.Instance.PushAsync(new PopupImageView((MediaViewModel)imageButton?.CommandParameter), true);
        }

        private async void OnDeleteButtonClicked(object sender, EventArgs args)
        {
            var tappedArgs = args as TappedEventArgs;
            var answer = await dialogService.DisplayAlert(Alerts.DeleteImageTitle,
                Alerts.DeleteImageBody, Buttons.Yes, Buttons.Cancel);
            if (answer == false)
                return;
            // A missing parameter passes null, and removing null leaves the collection unchanged.
            Media.Remove((MediaViewModel)tappedArgs?.Parameter);
            // Brings the add button back once a deletion drops the count below five.
            AddMediaButton.IsVisible = (Media.Count != MaxVideos + MaxPhotos);
        }
    }
}
