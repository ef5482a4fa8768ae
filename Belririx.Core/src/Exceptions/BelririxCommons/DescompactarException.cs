namespace Belririx.Core.Exceptions.BelririxCommons
{
    using System;

    using Belririx.Core.Erro;

    /// <summary>
    /// Exceção de descompactação que acontece quando há alguma inconsitência no conteúdo do parametro recebido.
    /// </summary>
    public class DescompactarException : BelririxCommonsBaseException
    {
        /// <summary>
        /// Inicializa uma nova instância da exeção de desconpactação que acontece quando há valores nulos ou em branco no argumento reebido e quando não é possível desconpactar o valor recebido.
        /// </summary>
        public DescompactarException(Exception exception)
            : base(ErroBelririxCommonsFactory.Descompactar(exception))
        {
        }
    }
}
