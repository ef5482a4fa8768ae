using System.Collections.Generic;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Varejo.Core.Comandos;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    /// <summary>
    /// Asks for a sale's note to be e-mailed to the given addresses; the outcome comes back in
    /// Resultado.
    /// </summary>
    public class ComandoEnviarEmailComInformacoesVenda
    {
        public ComandoEnviarEmailComInformacoesVenda(Venda venda, IList<string> destinatarios)
        {
            Venda = venda;
            Destinatarios = destinatarios;
            Resultado = new ResultadoComando();
        }

        public Venda Venda { get; private set; }

        public IList<string> Destinatarios { get; private set; }

        public ResultadoComando Resultado { get; private set; }
    }
}
