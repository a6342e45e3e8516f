/*
 * Contract for a model that reports through one read-only flag whether it is valid.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public interface IValidatableModel
    {
        bool IsValid { get; }
    }
}
