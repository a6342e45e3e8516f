/*
 * Result type that adds no members to ResultModel.
 */
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class TurnOverShiftResultModel : ResultModel
    {
    }
}
