/*
 * Evaluates an expression from the caller and turns certain exceptions it throws into null, so
 * chained member or index access on missing data yields null instead of failing.
 * ValorDefaultSeObjetoNulo instead checks only the receiver for null and lets every exception
 * through.
 */
using System;

namespace Belririx.Core._4._0.Extensions
{
    public static class EncadeamentoDeNullExtensions
    {
        public static TResultado? ValorOuNulo<TEntrada, TResultado>(this TEntrada entrada, Func<TEntrada, TResultado> expressao)
            where TResultado : struct
        {
            try
            {
                return expressao.Invoke(entrada);
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                // Also absorbs InvalidOperationException, for example from reading .Value of an
                // empty nullable or from First() on an empty sequence. Any other exception type
                // still propagates.
                return null;
            }
        }

        public static TResultado ObjetoOuNulo<TEntrada, TResultado>(this TEntrada entrada, Func<TEntrada, TResultado> expressao)
            where TResultado : class
        {
            try
            {
                // Unlike ValorOuNulo, this method does not catch InvalidOperationException, so it
                // reaches the caller.
                return expressao.Invoke(entrada);
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        public static TResult ValorDefaultSeObjetoNulo<TInput, TResult>(this TInput input, Func<TInput, TResult> result) where TInput : class
        {
            if (input == null)
                return default(TResult);

            return result.Invoke(input);
        }
    }
}
