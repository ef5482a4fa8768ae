/*
 * Counts and enumerates the integers a Range covers, inclusive at both ends and in either
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belririx.Core.Parsers;

namespace Belririx.Core._4._0.Extensions
{
	public static class RangeExtensions
	{
		public static int Tamanho(this Range<int> range)
		{
			// The count is inclusive: De 3, Ate 7 and De 7, Ate 3 both give 5.
			return Math.Abs(range.Ate-range.De)+1;
		}
		public static long Tamanho(this Range<long> range)
		{
			return Math.Abs(range.Ate - range.De) + 1;
		}

		public static IEnumerable<int> Elementos(this Range<int> range)
		{
			// A descending range yields values from De down to Ate.
			if(range.De > range.Ate)
					return Enumerable.Range (range.Ate,range.Tamanho()).Reverse();
			return Enumerable.Range(range.De, range.Tamanho());
		}
	}
}
