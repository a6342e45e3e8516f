/*
 * Tests domain and model rules directly, without the app or server. They cover the day-badge
 * period and its weekend extension, the two-letter badge name check, MIME types taken from file
 * names, reading invariant dates under the Dutch culture, and the Dutch common resources.
 */
using System;
using System.Globalization;
using VALMETRO.Domain;
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// The domain and model rules the day-badge and inspection jobs rest on.
    /// </summary>
    public class DomainRulesTests
    {
        [Fact]
        public void DayBadgePeriodLastsOneDayFromTheStartMinute()
        {
            // Seconds are dropped: 14:05:42 starts at 14:05:00 and ends one day later at 14:05:00.
            var period = DayBadgePeriod.Create(new DateTime(2026, 12, 15, 14, 5, 42));

            Assert.Equal(new DateTime(2026, 12, 15, 14, 5, 0), period.StartTime);
            Assert.Equal(new DateTime(2026, 12, 16, 14, 5, 0), period.EndTime);
            // The start moment is inside the period and the end moment is not. A null start gives
            // no period.
            Assert.True(period.IsActive(period.StartTime));
            Assert.False(period.IsActive(period.EndTime));
            Assert.Null(DayBadgePeriod.Create(null));
        }

        [Fact]
        public void WeekendExtensionRunsFromFridayNoonToMondayTen()
        {
            // With the extension flag, a Friday 09:30 start moves to noon. It ends Monday 10:00,
            // as does a Sunday 16:00 start.
            var friday = DayBadgePeriod.Create(new DateTime(2026, 12, 18, 9, 30, 0), true);
            var sunday = DayBadgePeriod.Create(new DateTime(2026, 12, 20, 16, 0, 0), true);
            var tuesday = DayBadgePeriod.Create(new DateTime(2026, 12, 15, 9, 30, 0), true);

            Assert.Equal(new DateTime(2026, 12, 18, 12, 0, 0), friday.StartTime);
            Assert.Equal(new DateTime(2026, 12, 21, 10, 0, 0), friday.EndTime);
            Assert.Equal(new DateTime(2026, 12, 21, 10, 0, 0), sunday.EndTime);
            // On a Tuesday the flag is ignored and the period lasts one day.
            Assert.False(tuesday.UseWeekendExtention);
            Assert.Equal(new DateTime(2026, 12, 16, 9, 30, 0), tuesday.EndTime);
        }

        [Theory]
        [InlineData("Jansen", "ja", true)]
        [InlineData("Jansen", "JA", true)]
        [InlineData("Jansen", "je", false)]
        [InlineData("Jansen", "jan", false)]
        [InlineData("Jansen", "", false)]
        [InlineData(null, "ja", false)]
        public void BadgeNameCheckComparesTheFirstTwoLetters(string badgeName, string nameCheck, bool expected)
        {
            // Case is ignored. A third letter, an empty check or a null badge name all fail.
            Assert.Equal(expected, ValmetroBadgeNameCheck.CheckName(badgeName, nameCheck));
        }

        [Fact]
        public void MimeTypeComesFromTheFileName()
        {
            // The extension is matched regardless of case. A blank file name gives an empty string
            // and an unknown extension gives null.
            Assert.Equal("image/jpeg", new MediaModel { Filename = "photo.JPG" }.MimeType);
            Assert.Equal("video/mp4", new UploadMediaModel { BlobName = "clip.mp4" }.MimeType);
            Assert.Equal(string.Empty, new MediaModel { Filename = " " }.MimeType);
            Assert.Null(new UploadMediaModel { BlobName = "notes.xyz" }.MimeType);
        }

        [Fact]
        public void InvariantDatesReadTheSameInTheDutchCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("nl-NL");
            try
            {
                // "01/12/2026" is read month first as the 12th of January, even though nl-NL reads
                // the day first.
                Assert.Equal(new DateTime(2026, 1, 12), InvariantConverter.ToDate("01/12/2026"));
            }
            finally
            {
                // CurrentCulture is restored so the Dutch culture does not carry into later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CommonResourcesAreDutch()
        {
            // Common.Culture is set and not reset, so later reads of Common use Dutch.
            Common.Culture = CultureInfo.GetCultureInfo("nl-NL");

            Assert.Equal("Laag", Common.Low);
            Assert.Equal("NVT", Common.NVT);
        }
    }
}
