using System;

namespace RestauradorBases
{
    /// <summary>
    /// Tells on the console that the restore has ended.
    /// </summary>
    public class NotificadorRestauracao : INotificadorRestauracao
    {
        public void FinalizouComSucesso()
        {
            Console.WriteLine("Restauração da base finalizada.");
        }
    }
}
