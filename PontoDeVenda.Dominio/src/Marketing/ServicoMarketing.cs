/*
 * Every public method only picks a fixed event name. The single private Enviar wraps that name in
 * an anonymous object with one Evento property, so equal names always give payloads with equal
 * content.
 */
using PontoDeVenda.Dominio.Marketing.Comunicadores;

namespace PontoDeVenda.Dominio.Marketing
{
    /// <summary>
    /// Each onboarding or usage event goes to the marketing communicator as a named event.
    /// </summary>
    internal class ServicoMarketing : IServicoMarketing
    {
        private readonly IComunicadorRDStation comunicadorRDStation;

        public ServicoMarketing(IComunicadorRDStation comunicadorRDStation)
        {
            this.comunicadorRDStation = comunicadorRDStation;
        }

        public void EmpresaCadastrada() => Enviar("empresa-cadastrada");

        public void ConfiguracaoCadastrada() => Enviar("configuracao-cadastrada");

        public void CertificadoDigitalCadastrado() => Enviar("certificado-digital-cadastrado");

        public void EmailConfigurado() => Enviar("email-configurado");

        public void TesteImpressao() => Enviar("teste-impressao");

        public void ProdutoCadastrado() => Enviar("produto-cadastrado");

        public void NFCeEmitida() => Enviar("nfce-emitida");

        public void TransacaoVarejoCadastrada() => Enviar("transacao-varejo-cadastrada");

        public void VendaTesteEfetuada() => Enviar("venda-teste-efetuada");

        public void PdvIniciado() => Enviar("pdv-iniciado");

        public void MudandoAmbienteParaHomologacao() => Enviar("mudando-ambiente-homologacao");

        /// <summary>
        /// The month count becomes part of the name: 6 gives tempo-de-uso-6-meses, so each count is
        /// a separate event.
        /// </summary>
        public void RegistrarTempoDeUso(int meses) => Enviar(string.Format("tempo-de-uso-{0}-meses", meses));

        private void Enviar(string evento)
        {
            // A new object is built on each call; two calls with the same name build objects with
            // identical content.
            comunicadorRDStation.Enviar(new { Evento = evento });
        }
    }
}
