/*
 * Lets Nancy's DataAnnotations validation recognise the Dinheiro attribute. The adapter accepts
 * only attributes of that type and turns each one into a rule of type "Dinheiro" for the decorated
 * property, and the attribute's own FormatErrorMessage builds the error text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Nancy.Validation;
using Nancy.Validation.DataAnnotations;

namespace PontoDeVenda.Executor.Models._PrototipoAtributoValidacao
{
	public class DinheiroValidatorAdapter : DataAnnotationsValidatorAdapter
	{
		public DinheiroValidatorAdapter() : base("Dinheiro") {}

		public override Boolean CanHandle(ValidationAttribute attribute)
		{
			return attribute is Dinheiro;
		}

		public override IEnumerable<ModelValidationRule> GetRules(ValidationAttribute attribute, PropertyDescriptor descriptor)
		{
			// Each attribute yields exactly one rule, tied only to the name of this property.
			yield return new DinheiroValidationRule("Dinheiro", attribute.FormatErrorMessage, new[] {descriptor.Name});
		}
	}

	public class DinheiroValidationRule : ModelValidationRule
	{
		public DinheiroValidationRule(String ruleType, Func<String, String> errorMessageFormatter, IEnumerable<String> memberNames) : base(ruleType, errorMessageFormatter, memberNames) {}
	}
}
