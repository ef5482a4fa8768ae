/*
 * Null-propagating helpers for fluent chains. Each one returns null or a default when the input
 * reference is null, and otherwise runs the supplied function or action on it, so calls can be
 * chained without repeated null checks.
 */
using System;

namespace Belririx.Core._4._0.Extensions
{
	public static class NullChainExtensions
	{
		public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator)
			where TResult : class
			where TInput : class
		{
			if (o == null)
				return null;
			return evaluator(o);
		}

		/// <summary>
		/// Struct-result variant; it returns Nullable&lt;TResult&gt; because a plain struct result
		/// cannot carry null.
		/// </summary>
		public static TResult? With<TInput, TResult>(this TInput o, Func<TInput, TResult?> evaluator)
			where TResult : struct
			where TInput : class
		{
			if (o == null)
				return null;
			return evaluator(o);
		}

		public static TResult DefaultIfNull<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator,
			                                                      TResult defaultValue)
			where TInput : class
		{
			return o == null ? defaultValue : evaluator(o);
		}

		/// <summary>
		/// The default factory runs only when o is null.
		/// </summary>
		public static TResult DefaultIfNull<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator,
		                                                     Func<TResult> defaultValue)
			where TInput : class
		{
			return o == null ? defaultValue() : evaluator(o);
		}

		public static TInput If<TInput>(this TInput o, Func<TInput, bool> evaluator)
			where TInput : class
		{
			if (o == null)
				return null;
			return evaluator(o) ? o : null;
		}

		/// <summary>
		/// The inverse of If: gives null when the predicate holds.
		/// </summary>
		public static TInput Unless<TInput>(this TInput o, Func<TInput, bool> evaluator)
			where TInput : class
		{
			if (o == null)
				return null;
			return evaluator(o) ? null : o;
		}

		/// <summary>
		/// Returns o after the action so further calls can follow.
		/// </summary>
		public static TInput DoIfNotNull<TInput>(this TInput o, Action<TInput> action)
			where TInput : class
		{
			if (o == null)
				return null;
			action(o);
			return o;
		}
	}
}
