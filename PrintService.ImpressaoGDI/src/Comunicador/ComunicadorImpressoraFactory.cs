/*
 * Chooses the IComunicadorImpressora implementation for an integration configuration from its
 * TipoImpressora. The two serial types are built through ComunicadorImpressoraTermica's factory
 * methods, and the two PrintService types share one ComunicadorPrintService built over a
 * compressing transformer. For the DLL type it also picks a native library wrapper by operating
 * system and a protocol by TipoFabricante. A missing or unmapped printer type or manufacturer ends
 * in an exception naming the configured value.
 */
using System;
using Belririx.Core.Erro;
using Belririx.Core.Exceptions;
using Belririx.Core.Exceptions.PrintService;
using PrintService.Dominio.Configuracao;
using PrintService.Dominio.Impressora;
using PrintService.Dominio.Interfaces;
using PrintService.Dominio.Servico;
using PrintService.Impressao.Impressao;
using PrintService.Impressao.Solicitador;
using PrintService.ImpressaoGDI.Comunicador.Bematech;
using PrintService.ImpressaoGDI.Comunicador.Lorvitec;
using PrintService.ImpressaoGDI.Comunicador.Sweda;
using Belririx.Core.Dominio.Servicos.Xml;
using PrintService.Dominio.Entidades.DLL;

namespace PrintService.ImpressaoGDI.Comunicador
{
    public class ComunicadorImpressoraFactory
    {
        public static IComunicadorImpressora Obter(ConfiguracaoIntegracao configuracaoIntegracao)
        {
            // Built on every call but passed only to the two PrintService communicators.
            TransformadorObjetoParaTransmissao transformador = new TransformadorObjetoParaTransmissao(new CompactadorDescompactador());
            var comunicadorPrintService = new ComunicadorPrintService(transformador);

            // A null TipoImpressora skips the switch and falls through to the exception below, as
            // does any value without a case.
            if (configuracaoIntegracao.TipoImpressora != null)
                switch (configuracaoIntegracao.TipoImpressora.Value)
                {
                    case TipoImpressora.SerialNetFramework:
                        return ComunicadorImpressoraTermica.CriarComunicadorImpressoraSerialDoFramework(configuracaoIntegracao);

                    case TipoImpressora.Serial: return ComunicadorImpressoraTermica.CriarComunicadorImpressoraSerialNativo(configuracaoIntegracao);

                    case TipoImpressora.PrintServiceImpressaoTermica: return new ComunicadorPrintServiceImpressaoTermica(comunicadorPrintService);

                    case TipoImpressora.PrintServiceLayoutA4: return new ComunicadorPrintServiceGDILayoutA4(comunicadorPrintService);

                    case TipoImpressora.WindowsLayoutA4: return new ComunicadorImpressoraWindowsLayoutA4();

                    case TipoImpressora.WindowsLayoutTermico:
                        return new ComunicadorImpressoraWindowsTermica();

                    case TipoImpressora.NaoImprimir:
                        return new ComunicadorImpressoraNaoImprimir();

                    case TipoImpressora.DLL:
                        return ObterComunicadorImpressoraViaDll(configuracaoIntegracao);

                    case TipoImpressora.Rede:
                        // Network printing gets an EnviadorImpressaoEmRede built from the same
                        // configuration.
                        return new ComunicadorImpressoraRede(new EnviadorImpressaoEmRede(configuracaoIntegracao));

                    default:
                        break;
                }

            throw new PrintServiceException(ErroBelririxCommonsFactory.ComunicadorImpressoraNaoDefinido(configuracaoIntegracao.TipoImpressora.ToString()));
        }

        /// <summary>
        /// Wraps the library at CaminhoDLL in the Linux or Windows loader, then combines it with
        /// the manufacturer protocol into a ComunicadorImpressoraDLL.
        /// </summary>
        private static IComunicadorImpressora ObterComunicadorImpressoraViaDll(ConfiguracaoIntegracao configuracaoIntegracao)
        {
            var bibliotecaImpressora = EhLinux ? (BibliotecaImpressora)
                                    new BibliotecaLinuxImpressora(configuracaoIntegracao.CaminhoDLL) :
                                    new BibliotecaWindowsImpressora(configuracaoIntegracao.CaminhoDLL);

            var comunicadorImpressoraDLL = new ComunicadorImpressoraDLL(ObterProtocoloImpressora(configuracaoIntegracao, bibliotecaImpressora));
            return comunicadorImpressoraDLL;
        }

        /// <summary>
        /// Maps TipoFabricante to the Bematech, Lorvitec or Sweda protocol, each given the same
        /// library wrapper; a null or any other manufacturer reaches the exception below.
        /// </summary>
        private static IProtocoloImpressora ObterProtocoloImpressora(ConfiguracaoIntegracao configuracaoIntegracao, BibliotecaImpressora bibliotecaImpressora)
        {
            if (configuracaoIntegracao.TipoFabricante != null)
                switch (configuracaoIntegracao.TipoFabricante.Value)
                {
                    case TipoFabricante.Bematech:  return new ProtocoloBematech(bibliotecaImpressora);

                    case TipoFabricante.Lorvitec: return new ProtocoloLorvitec(bibliotecaImpressora);

                    case TipoFabricante.Sweda: return new ProtocoloSweda(bibliotecaImpressora);
                }

            throw new BelririxException(ErroBelririxCommonsFactory.IntegracaoImpressoraFabricanteNaoSuportado(configuracaoIntegracao.TipoFabricante.ToString()));
        }

        /// <summary>
        /// Reads the platform id of Environment.OSVersion as an int: 4 and 6 are PlatformID.Unix
        /// and PlatformID.MacOSX, and 128 is also accepted; any other value selects the Windows
        /// library.
        /// </summary>
        static bool EhLinux
        {
            get
            {
                int p = (int)Environment.OSVersion.Platform;
                return (p == 4) || (p == 6) || (p == 128);
            }
        }
    }
}
