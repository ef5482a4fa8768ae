/*
 * Builds the connection settings for a SEFAZ note situation query from environment, state and
 * certificate.
 */
using NotaConsumidor.ComunicacaoSefaz.Comunicacao;
using NotaConsumidor.ComunicacaoSefaz.Comunicacao.ObjetosDeValor;
using NotaConsumidor.Dominio.Ambiente;
using NotaConsumidor.Dominio.Endereco;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;
using NotaConsumidor.Dominio.PacoteXmlSchema;
using Belririx.Certificado.Dominio.ObjetosDeValor;
using System;

namespace NotaConsumidor.ConsultaNota.TransmissaoSefaz
{
    class ConfiguracaoConsultaNotaWsFactory
    {

        public InfConfiguracaoWs CriarParaConsultarNota(TipoAmbiente tipoAmbiente, Estado uf, Certificado certificado) 
        {
            // The URL comes from the shared BuscadorUrlWs instance, chosen by environment and
            // state together.
            String urlWebService = NotaConsumidor.ComunicacaoSefaz.Comunicacao.BuscadorUrlWs.Instancia.ObterUrlConsultaNota(tipoAmbiente, uf);
            // The schema version is read from ConfiguracaoVersaoPacote.Ultimo at each call, and
            // the state's enum value is passed as an int alongside the fixed NF-e version 4.
            return new InfConfiguracaoWs(TipoWebService.ConsultaSituacaoNFCe, urlWebService, certificado, ConfiguracaoVersaoPacote.Ultimo.VersaoSchema.ConsSitNFe, (int)uf, true, VersaoNFe.Versao4);
        }
    }
}
