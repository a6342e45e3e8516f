/*
 * ResultModel extended with one flag saying whether enough rest was had.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class RestPeriodResultModel : ResultModel
    {
        public bool HadEnoughRest { get; set; }
    }
}
