/*
 * NFe layout major versions, which ConfiguracaoVersaoPacote maps from version strings such as
 * "4.00".
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum
{
    public enum VersaoNFe 
    { 
        Versao1 = 1,
        Versao2 = 2,
        Versao3 = 3,
        Versao4 = 4
    }
}
