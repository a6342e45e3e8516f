/*
 * Device request reporting a scanner's location name, timestamp and geographic position.
 */
using VALMETRO.Domain;
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CheckInScannerPositionUpdate : BaseModel
    {
        public string LocationName { get; set; }
        public DateTime When { get; set; }
        public GeoLocationModel Position { get; set; }
    }
}
