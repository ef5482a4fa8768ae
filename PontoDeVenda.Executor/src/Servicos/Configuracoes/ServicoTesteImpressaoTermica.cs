/*
 * Builds a printer configuration from the posted form and a one-item sale held only in memory,
 * then asks the thermal receipt generator to print that sale. The command object carries the
 * outcome back. A failure becomes an ErroVarejoException with its reason, and only a successful
 * print goes on to the marketing service's TesteImpressao. Neither the configuration nor the sale
 * is passed to a repository here.
 */
using System;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using PontoDeVenda.Dominio.Impressao;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Dominio.Pagamentos.Enums;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Executor.Models.Configuracao;
using Varejo.Core.Ambiente;
using Varejo.Core.Excecoes;

namespace PontoDeVenda.Executor.Servicos.Configuracoes
{
    /// <summary>
    /// Prints a sample receipt with the posted printer settings, before they are saved.
    /// </summary>
    public class ServicoTesteImpressaoTermica
    {
        private readonly IGeradorCupomFiscalTermico geradorCupomFiscalTermico;
        private readonly IServicoMarketing servicoMarketing;

        public ServicoTesteImpressaoTermica(IGeradorCupomFiscalTermico geradorCupomFiscalTermico, IServicoMarketing servicoMarketing)
        {
            this.geradorCupomFiscalTermico = geradorCupomFiscalTermico;
            this.servicoMarketing = servicoMarketing;
        }

        public void TestarImpressaoTermica(ConfiguracaoImpressoraDadosModel model)
        {
            // FormaImpressao falls back to NaoDefinida when the form sends none. The other fields
            // are copied unchanged.
            var configuracaoDeTeste = new ConfiguracaoImpressoraDados
            {
                FormaImpressao = model.FormaImpressaoEnum ?? FormaImpressao.NaoDefinida,
                QuantidadeCaracteresPorLinha = model.CaracteresPorLinha,
                Porta = model.Porta,
                NomeImpressora = model.ImpressoraSelecionada,
                UsaComunicacaoSerial = model.EhImpressoraSerial
            };

            var comando = ComandoImprimirCupomFiscal.NovoTeste(CriarVendaDeTeste());

            geradorCupomFiscalTermico.TestarImpressaoTermica(comando, configuracaoDeTeste);

            // TestarImpressaoTermica returns nothing, so success or failure is read from
            // comando.Resultado after the call.
            if (!comando.Resultado.ExecutadoComSucesso)
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico(comando.Resultado.MotivoFalha));

            // This line is reached only after a successful print, because a failure has already
            // thrown.
            servicoMarketing.TesteImpressao();
        }

        private static Venda CriarVendaDeTeste()
        {
            // The figures agree with each other: one item of 1 unit at 1.00, one cash payment of
            // 1.00 and a total of 1.00.
            var venda = new Venda(AmbienteEmissao.Homologacao);
            var produto = new CompProduto { Codigo = "1", Descricao = "PRODUTO DE TESTE", UnidadeComercial = "UN", ValorUnitario = 1m };

            // Items and payments are added to the lists directly rather than through
            // Venda.AdicionarPagamento, so none of the sale's own methods run.
            venda.Itens.Add(new Item(venda, produto, 1m, null, null));
            venda.Pagamentos.Add(new Pagamento(venda, TipoPagamento.Dinheiro, 1m, null));
            venda.ValorTotal = 1m;
            // The note fields get fixed values so the receipt has a number, series, issue time,
            // key and query text to print.
            venda.Nota = new Nota
            {
                Numero = 1,
                Serie = 1,
                DataHoraEmissao = DateTime.Now,
                Chave = new string('0', 44),
                UrlConsultaNFCe = "TESTE DE IMPRESSAO"
            };

            return venda;
        }
    }
}
