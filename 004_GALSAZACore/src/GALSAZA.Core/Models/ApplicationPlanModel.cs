/*
 * Pairs an ApplicationBundleType plan with a Population.
 */
namespace GALSAZA.Core.Models
{
    public class ApplicationPlanLiteModel
    {
        public ApplicationBundleType Plan { get; set; }

        public Population Population { get; set; }
    }
}
