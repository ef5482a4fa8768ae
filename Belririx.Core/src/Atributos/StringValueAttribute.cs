using System;

namespace Belririx.Core.Atributos
{
    /// <summary>
    /// Associates a string value with the decorated enum member.
    /// </summary>
    public class StringValueAttribute : Attribute
    {
        public string Value { get; protected set; }

        public StringValueAttribute(string value)
        {
            Value = value;
        }
    }
}
