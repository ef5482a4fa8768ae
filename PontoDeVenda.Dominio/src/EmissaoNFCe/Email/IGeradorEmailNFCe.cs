/*
 * Builds EmailEnvio messages for a sale's note, one for authorized notes and one for cancelled
 * notes, addressed to the given recipient list.
 */
using System.Collections.Generic;
using Belririx.Email.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades;

namespace PontoDeVenda.Dominio.EmissaoNFCe.Email
{
    public interface IGeradorEmailNFCe
    {
        EmailEnvio EmailNotaAutorizadaPara(Venda venda, IList<string> destinatarios);
        EmailEnvio EmailNotaCanceladaPara(Venda venda, IList<string> destinatarios);
    }
}
