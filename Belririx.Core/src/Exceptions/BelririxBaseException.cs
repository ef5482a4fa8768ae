namespace Belririx.Core.Exceptions
{
    using System;

    using Belririx.Core.Erro;

    /// <summary>
    /// Classe base para exceção
    /// </summary>
    public abstract class BelririxBaseException : Exception
    {
        /// <summary>
        /// Construtor default para exceões Base Belririx.
        /// </summary>
        /// <param name="msg">Quando informado, deve ser a mensagem automaticamente configurada em <see cref="IErroSistemaBelririx" /> </param>
        internal BelririxBaseException(string msg)
            : base(msg)
        { }

        /// <summary>
        /// Retorna o Erro de Sistema que a Exceção representa.
        /// </summary>
        /// <returns>Instância do <see cref="IErroSistemaBelririx" /> recuperado dinamicamente usando reflexão.</returns>
        public IErroSistemaBelririx ObterErroSistemaBelririx()
        {
            // Reads the property by name so the non-generic base can return the error of any
            // generic subclass; a subclass without it causes a null reference.
            return (IErroSistemaBelririx)this.GetType().GetProperty("ErroSistemaBelririx").GetValue(this, new object[] { });
        }
    }

    /// <summary>
    /// Possibilita a criação de uma exceção de Sistema Common customizada com base em um Erro de Sistema customizado através da interface <see cref="IErroSistemaBelririx" /> que deve vir do pacote Belririx.Core.
    /// O código de erro deve estar dentro da faixa que começa em 300.000 e vai até 399.999, para todos os erros que não forem pacotes.
    /// </summary>
    /// <typeparam name="TErro">Erro de Sistema envolvido na execeção.</typeparam>
    public abstract class BelririxBaseException<TErro> : BelririxBaseException where TErro : IErroSistemaBelririx
    {
        /// <summary>
        /// Configura o erro de sistema na exceção. 
        /// No construtor dos sistemas onde a classe será utilizada um valor padrão deve ser configurado.
        /// Antes de compilar, deve ser preenchida a descrição que segue a convenção ("Descrição direcionada ao desenvolvedor. :: Ação sugerida ao usuário final.").
        /// </summary>
        /// <remarks>Utilização opcional dos parâmetros que pode acontecer de duas maneiras, em runtime com os parâmetros ou no momento do lançamento da exception usando a interface <see cref="IHierarquiaLancamentoExcecao" />.</remarks>
        public TErro ErroSistemaBelririx { get; private set; }

        /// <summary>
        /// Construtor default para exeções Base Belririx.
        /// O código de erro deve estar dentro da faixa que começa em 300.000 e vai até 399.999, para todos os erros que não forem pacotes.
        /// </summary>
        /// <param name="erroSistemaBelririx">Erro de Sistema a ser configurado na exceção.</param>
        internal BelririxBaseException(TErro erroSistemaBelririx, FaixaErroSistemaBelririx faixaErroSistemaBelririx)
            : base(erroSistemaBelririx.ToString())
        {
            // An out-of-range code fails construction before the error is stored.
            faixaErroSistemaBelririx.ValidarCodigoErroSistema(erroSistemaBelririx.Codigo);
            this.ErroSistemaBelririx = erroSistemaBelririx;
        }
    }
}
