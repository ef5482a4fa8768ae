/*
 * In the homologation environment, when a consumer is informed on the note, replaces the recipient
 * name with the fixed no-fiscal-value notice and sets the recipient state registration to
 * IEDestinatarioExigido.
 */
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using NotaConsumidor.Dominio.QRCode;

namespace NotaConsumidor.EmissaoNota.Consolidacao.Consolidadores 
{
    internal class ConsolidadorCamposHomologacao : IConsolidadorInformacoesNFCe
    {
        public const string IEDestinatarioExigido = "";
        public const string NomeDestinatarioExigido = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";

        public void Consolidar(TNFev2 nfce)
        {
            // Production notes, and notes with no consumer, are left exactly as they were
            // converted.
            if (nfce.TipoAmbiente == Dominio.Ambiente.TipoAmbiente.Homologacao && nfce.ConsumidorEstaInformado)
            {
                ConsolidarNomeDestinatario(nfce);
                ConsolidarIEDestinatario(nfce);
            }
        }

        private static void ConsolidarIEDestinatario(TNFev2 nfe)
        {
            nfe.infNFe.dest.IE = IEDestinatarioExigido;
        }

        private static void ConsolidarNomeDestinatario(TNFev2 nfe)
        {
            nfe.infNFe.dest.xNome = NomeDestinatarioExigido;
        }
    }
}
