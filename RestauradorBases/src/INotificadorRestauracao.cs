/*
 * Callback contract that tells the caller a database restore succeeded.
 */
namespace RestauradorBases
{
	public interface INotificadorRestauracao
	{
		/// <summary>
		/// RestaurarBase calls this only after the mysql client exits with code zero; otherwise it
		/// throws.
		/// </summary>
		void FinalizouComSucesso();
	}
}
