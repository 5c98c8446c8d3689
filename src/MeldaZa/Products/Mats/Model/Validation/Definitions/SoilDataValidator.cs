/*
 * Checks a soil's subgrade modulus and allowable pressure by passing each value to
 * SoilValidator.BeInRange with the project context. CreateInstance returns a new validator bound
 * to the same project.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    using Mats.Core.API;
    using Entities.API;
    using FluentValidation;
    using Model.Validation.Core;
    using API = Validation.API;

    internal sealed class SoilDataValidator : FluentValidator<ISoilData>
    {
        private readonly IProjectContext project;

        public SoilDataValidator(IProjectContext project)
        {
            this.project = project;
            this.RuleFor(soil => soil.SubgradeModulus).Custom((value, context) => { SoilValidator.BeInRange(project, value, context); });
            this.RuleFor(soil => soil.AllowablePressure).Custom((value, context) => { SoilValidator.BeInRange(project, value, context); });
        }

        public override API.IValidator CreateInstance()
        {
            return new SoilDataValidator(project);
        }
    }
}
