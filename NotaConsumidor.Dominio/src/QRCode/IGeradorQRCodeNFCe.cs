/*
 * Contract for building the QR code URL of an NFC-e.
 */
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe;

namespace NotaConsumidor.Dominio.QRCode
{
    public interface IGeradorQRCodeNFCe
    {
        string Gerar(string uriBase, string tokenNFCe, string idTokenNFCe, TNFev2 nfce, string digVal);
    }
}
