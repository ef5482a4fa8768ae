/*
 * Builds the NFC-e QR code URL. The public Gerar takes the key, environment, emission date, total
 * and offline flag from the invoice. The private Gerar joins them into a pipe-separated parameter
 * string, hashes it together with tokenNFCe, and appends the parameters and the hash to the base
 * address.
 */
using Belririx.Core._4._0.Extensions;
using Belririx.Core.Dominio.Servicos.Criptografia;
using NotaConsumidor.Dominio.Contingencia;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;
using System;
using System.Text;

namespace NotaConsumidor.Dominio.QRCode
{
    public class GeradorQRCodeNFCe200 : IGeradorQRCodeNFCe
    {
        public string Gerar(string uriBase, string tokenNFCe, string idTokenNFCe, TNFev2 nfce, string digVal)
        {
            // Only ContingenciaOffline selects the longer offline format. Every other emission
            // type, including the other contingency modes, uses the online one.
            return this.Gerar(nfce.TipoEmissao == TipoEmissaoNFCe.ContingenciaOffline
                , uriBase
                , tokenNFCe
                , idTokenNFCe
                , nfce.infNFe.Chave
                , (int)nfce.TipoAmbiente
                , nfce.infNFe.ide.dhEmi
                , nfce.infNFe.total.ICMSTot.vNF
                , digVal);
        }

        private string Gerar(bool contingencia
            , string uriBase
            , string tokenNFCe
            , string idTokenNFCe
            , string chaveNFCe
            , int ambienteEmissao
            , DateTime dataEmissao
            , decimal valorNFCe
            , string digVal)
        {
            string chNFce = chaveNFCe;
            long? csc = idTokenNFCe.ToLong();

            string parametrosInt = "";

            if (!contingencia)
            {
                parametrosInt = string.Format("{0}|2|{1}|{2}", chNFce, ambienteEmissao, csc);
            }
            else
            {
                // The offline form adds the emission day as two digits (the 5th becomes "05"), the
                // total formatted for XML, and digVal's UTF-8 bytes passed through ToHexadecimal.
                string digestValue = Encoding.UTF8.GetBytes(digVal).ToHexadecimal();
                string vNF = valorNFCe.FormatarParaXml();

                parametrosInt = string.Format("{0}|2|{1}|{2:D2}|{3}|{4}|{5}"
                                            , chNFce
                                            , ambienteEmissao
                                            , dataEmissao.Day
                                            , vNF
                                            , digestValue
                                            , csc);
            }

            // tokenNFCe goes only into the hash input, never into the URL. The uppercased hash
            // becomes the last pipe field.
            string hash = CryptHelper.HashSHA1(parametrosInt + tokenNFCe).ToUpper();
            // Trailing slashes are dropped so that "?p=" follows the path directly.
            string urlBase = uriBase.TrimEnd('/');

            return string.Format("{0}?p={1}|{2}"
                               , urlBase, parametrosInt, hash);
        }
    }
}
