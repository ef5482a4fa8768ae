// Stand-in for Nancy 1.x (package not served): Nancy.Validation (ModelValidationResult, ModelValidationError,
// ModelValidationRule, IModelValidator, the validator locator) and Nancy.Validation.DataAnnotations (the validator
// and the DataAnnotationsValidatorAdapter that a program may subclass for its own ValidationAttribute).
// Validation checks each property's ValidationAttributes (through the first adapter that CanHandle it, found in the
// loaded assemblies, else the default one), then the class's attributes, then IValidatableObject.Validate - each
// step only when the ones before it found no error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Nancy.Validation.DataAnnotations;

namespace Nancy.Validation
{
    public class ModelValidationError
    {
        public ModelValidationError(IEnumerable<string> memberNames, string errorMessage)
        {
            MemberNames = memberNames ?? Enumerable.Empty<string>();
            ErrorMessage = errorMessage;
        }

        public IEnumerable<string> MemberNames { get; }
        public string ErrorMessage { get; }
    }

    public class ModelValidationResult
    {
        /// <summary>Each error is listed once, under its first member name ("" when it names none).</summary>
        public ModelValidationResult(IEnumerable<ModelValidationError> errors)
        {
            Errors = new Dictionary<string, IList<ModelValidationError>>();
            foreach (var erro in errors ?? Enumerable.Empty<ModelValidationError>())
            {
                var membro = erro.MemberNames.FirstOrDefault() ?? "";
                if (!Errors.ContainsKey(membro))
                    Errors[membro] = new List<ModelValidationError>();
                Errors[membro].Add(erro);
            }
        }

        public IDictionary<string, IList<ModelValidationError>> Errors { get; }

        public bool IsValid => Errors.Count == 0;
    }

    public class ModelValidationRule
    {
        private readonly Func<string, string> errorMessageFormatter;

        public ModelValidationRule(string ruleType, Func<string, string> errorMessageFormatter, IEnumerable<string> memberNames)
        {
            RuleType = ruleType;
            this.errorMessageFormatter = errorMessageFormatter;
            MemberNames = memberNames;
        }

        public string RuleType { get; }
        public IEnumerable<string> MemberNames { get; }

        public string GetErrorMessage(string name) => errorMessageFormatter(name);
    }

    public interface IModelValidator
    {
        Type ModelType { get; }
        ModelValidationResult Validate(object instance, NancyContext context);
    }

    public interface IModelValidatorLocator
    {
        IModelValidator GetValidatorForType(Type type);
    }

    public class DefaultValidatorLocator : IModelValidatorLocator
    {
        public IModelValidator GetValidatorForType(Type type) => new DataAnnotationsValidator(type);
    }
}

namespace Nancy.Validation.DataAnnotations
{
    public abstract class DataAnnotationsValidatorAdapter
    {
        protected readonly string ruleType;

        protected DataAnnotationsValidatorAdapter(string ruleType)
        {
            this.ruleType = ruleType;
        }

        public abstract bool CanHandle(ValidationAttribute attribute);

        public virtual IEnumerable<ModelValidationRule> GetRules(ValidationAttribute attribute, PropertyDescriptor descriptor)
        {
            yield return new ModelValidationRule(ruleType, attribute.FormatErrorMessage, new[] { descriptor.Name });
        }

        public virtual IEnumerable<ModelValidationError> Validate(object instance, ValidationAttribute attribute, PropertyDescriptor descriptor, NancyContext context)
        {
            var contexto = new ValidationContext(instance) { MemberName = descriptor.Name, DisplayName = descriptor.DisplayName };
            var resultado = attribute.GetValidationResult(descriptor.GetValue(instance), contexto);
            if (resultado != ValidationResult.Success)
                yield return new ModelValidationError(resultado.MemberNames.Any() ? resultado.MemberNames : new[] { descriptor.Name }, resultado.ErrorMessage);
        }
    }

    public class DataAnnotationsValidator : IModelValidator
    {
        private class AdaptadorPadrao : DataAnnotationsValidatorAdapter
        {
            /// <summary>
            /// Every attribute that no adapter of the program takes is handled here under the
            /// single rule type "DataAnnotations". Nancy ships separate adapters for Required,
            /// Range, RegularExpression and StringLength.
            /// </summary>
            public AdaptadorPadrao() : base("DataAnnotations") { }

            public override bool CanHandle(ValidationAttribute attribute) => true;
        }

        private static readonly Lazy<DataAnnotationsValidatorAdapter[]> Adaptadores = new Lazy<DataAnnotationsValidatorAdapter[]>(() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => typeof(DataAnnotationsValidatorAdapter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (DataAnnotationsValidatorAdapter)Activator.CreateInstance(t))
                .Concat(new[] { new AdaptadorPadrao() })
                .ToArray());

        public DataAnnotationsValidator(Type modelType)
        {
            ModelType = modelType;
        }

        public Type ModelType { get; }

        public ModelValidationResult Validate(object instance, NancyContext context)
        {
            var erros = new List<ModelValidationError>();
            foreach (PropertyDescriptor propriedade in TypeDescriptor.GetProperties(instance))
                foreach (var atributo in propriedade.Attributes.OfType<ValidationAttribute>())
                    erros.AddRange(Adaptadores.Value.First(a => a.CanHandle(atributo)).Validate(instance, atributo, propriedade, context));

            var contexto = new ValidationContext(instance);
            if (erros.Count == 0)
                erros.AddRange(TypeDescriptor.GetAttributes(instance).OfType<ValidationAttribute>()
                    .Select(a => a.GetValidationResult(instance, contexto))
                    .Where(r => r != ValidationResult.Success)
                    .Select(r => new ModelValidationError(r.MemberNames, r.ErrorMessage)));

            var validavel = instance as IValidatableObject;
            if (erros.Count == 0 && validavel != null)
                erros.AddRange((validavel.Validate(contexto) ?? Enumerable.Empty<ValidationResult>())
                    .Where(r => r != ValidationResult.Success)
                    .Select(r => new ModelValidationError(r.MemberNames, r.ErrorMessage)));

            return new ModelValidationResult(erros);
        }
    }
}
