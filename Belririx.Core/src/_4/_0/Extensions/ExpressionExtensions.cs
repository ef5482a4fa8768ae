/*
 * Extracts member information from lambda expressions. A () => x.Prop lambda yields the name or a
 * custom attribute of the member it reads, and an x => x.A.B lambda yields the dotted path of the
 * members it reads.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Generic;

namespace Belririx.Core._4._0.Extensions
{
    public static class ExpressionExtensions
    {
        public static TA ObterAtributoPropriedade<TA, T>(this Expression<Func<T>> expression)
            where TA : Attribute
        {
            var membro = ObterMemberExpression(expression);
            return ObterAtributo<TA>(membro.Member);
        }

        public static string NomePropriedade<T>(this Expression<Func<T>> expression)
        {
            var membro = ObterMemberExpression(expression);
            return membro.Member.Name;
        }

        private static MemberExpression ObterMemberExpression<T>(Expression<Func<T>> expression)
        {
            var membro = expression.Body as MemberExpression;
            // Any body other than a direct member access, such as a method call, throws.
            if (membro == null) throw new InvalidOperationException("Expression must be a member expression");
            return membro;
        }

        private static T ObterAtributo<T>(this ICustomAttributeProvider provider)
            where T : Attribute
        {
            var attributes = provider.GetCustomAttributes(typeof(T), true);
            // Returns the first matching attribute, inherited ones included, or null when none is
            // found.
            return attributes.Length == 0 ? default(T) : attributes[0] as T;
        }

        public static string ToPropertyPath<T, TProperty>(this Expression<Func<T, TProperty>> expr)
        {
            var body = expr.Body;
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert
                                  || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;
            var me = body as MemberExpression;

            if (me == null) throw new InvalidOperationException("No idea how to convert " +
                                                                expr.Body.NodeType + ", " + expr.Body + 
                                                                " to a member expression");
            var list = new List<string>();
            // Walks from the outermost member inward, prepending names, so x => x.A.B.C gives
            // "A.B.C". The walk stops at the parameter or at any node that is not a member, so x
            // => x.A.F().B gives only "B".
            while (me != null)
            {
                list.Insert(0, me.Member.Name);
                me = me.Expression as MemberExpression;
            }
            return string.Join(".", list.ToArray());
        }
    }
}
