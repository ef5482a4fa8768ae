/*
 * Fiscal event types whose numeric values are the event codes themselves, so casting Cancelamento
 * to int gives 110111.
 */
namespace NotaConsumidor.Dominio.EventosFiscais 
{
    public enum TipoEventoFiscal 
    { 
        CCe = 110110,
        Cancelamento = 110111,
        EPEC = 110140,
        ConfirmacaoOperacao = 210200,
        CienciaOperacao = 210210,
        DesconhecimentoOperacao = 210220,
        OperacaoNaoRealizada = 210240,
        VistoriaSuframa = 990900,
        InternalizacaoSuframa = 990910
    };
}
