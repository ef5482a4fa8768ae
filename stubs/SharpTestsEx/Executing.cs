// Stand-in for SharpTestsEx (package not served): Executing.This(action).Should().Throw<T>().Exception,
// as Belririx.Test/src/UnitTestHelper.cs calls it.
using System;

namespace SharpTestsEx
{
    public static class Executing
    {
        public static Action This(Action action)
        {
            return action;
        }
    }

    public static class ActionExtensions
    {
        public static ActionConstraints Should(this Action action)
        {
            return new ActionConstraints(action);
        }
    }

    public class ActionConstraints
    {
        private readonly Action action;

        public ActionConstraints(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Runs the action; it must throw an exception of exactly TException.
        /// </summary>
        public ThrowConstraint<TException> Throw<TException>() where TException : Exception
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(TException))
                {
                    return new ThrowConstraint<TException>((TException)e);
                }

                throw new AssertException(string.Format("Expected exception {0}, but {1} was thrown: {2}", typeof(TException), e.GetType(), e.Message), e);
            }

            throw new AssertException(string.Format("Expected exception {0}, but no exception was thrown.", typeof(TException)), null);
        }
    }

    public class ThrowConstraint<TException> where TException : Exception
    {
        public ThrowConstraint(TException exception)
        {
            Exception = exception;
        }

        public TException Exception { get; private set; }
    }

    public class AssertException : Exception
    {
        public AssertException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
