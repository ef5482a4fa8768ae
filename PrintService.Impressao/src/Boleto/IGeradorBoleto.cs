using Boleto.Dominio.Entidades;

namespace Boleto.Dominio.Servicos
{
    /// <summary>
    /// Draws a bank slip; the result is image bytes.
    /// </summary>
    public interface IGeradorBoleto
    {
        byte[] GerarBoleto(BoletoBancario boletoBancario);
    }
}
