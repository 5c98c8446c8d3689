/*
 * Checks a column's X and Y dimensions by handing each value, the project context and the rule
 * context to ColumnValidator.BeInRange. CreateInstance builds a fresh validator bound to the same
 * project.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    using Mats.Core.API;
    using Entities.API;
    using FluentValidation;
    using Model.Validation.Core;
    using API = Validation.API;

    internal sealed class ColumnGeometryValidator : FluentValidator<IColumnGeometry>
    {
        private readonly IProjectContext project;

        public ColumnGeometryValidator(IProjectContext project)
        {
            this.project = project;
            this.RuleFor(column => column.XDimension).Custom((value, context) => { ColumnValidator.BeInRange(project, value, context); });
            this.RuleFor(column => column.YDimension).Custom((value, context) => { ColumnValidator.BeInRange(project, value, context); });
        }

        /// <summary>
        /// The copy shares this instance's project context, so it applies the same range rules.
        /// </summary>
        public override API.IValidator CreateInstance()
        {
            return new ColumnGeometryValidator(this.project);
        }
    }
}
