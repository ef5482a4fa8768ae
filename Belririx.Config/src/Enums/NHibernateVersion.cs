/*
 * Lists NHibernate versions with implicit values 0 to 3 in declaration order, so inserting or
 * reordering members changes their numbers.
 */
namespace Belririx.Config.Enums
{
    public enum NHibernateVersion
    {
        /// <summary>
        /// N hibernate 2.1
        /// </summary>
        NH21,

        /// <summary>
        /// N hibernate 3.1
        /// </summary>
        NH31,

        /// <summary>
        /// N hibernate 3.3
        /// </summary>
        NH33,

        /// <summary>
        /// N hibernate 4
        /// </summary>
        NHibernate4
    }
}
