/*
 * Accepts print entities and reports how many documents are still awaiting printing.
 */
using PrintService.Dominio.Entidades;
using PrintService.Dominio.ObjetosDeValor;

namespace PrintService.Dominio.Servico
{
    public interface IGerenciadorImpressao
    {
        RespostaSolicitacaoImpressao Solicitar(EntidadeImpressao entidadeImpressao);

        int DocumentosAguardandoImpressao { get; }
    }
}
