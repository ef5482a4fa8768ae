// Stand-in for SharpTestsEx (package not served): text.Should(title).Be(expected), as
// Belririx.Test/src/UnitTestHelper.cs calls it.
namespace SharpTestsEx
{
    public static class StringExtensions
    {
        public static StringConstraints Should(this string actual, string title)
        {
            return new StringConstraints(actual, title);
        }
    }

    public class StringConstraints
    {
        private readonly string actual;
        private readonly string title;

        public StringConstraints(string actual, string title)
        {
            this.actual = actual;
            this.title = title;
        }

        public void Be(string expected)
        {
            if (!string.Equals(actual, expected))
            {
                throw new AssertException(string.Format("{0} Expected: \"{1}\" But was: \"{2}\"", title, expected, actual), null);
            }
        }
    }
}
