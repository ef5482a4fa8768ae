namespace Belririx.Compactacao.Interfaces
{
    /// <summary>
    /// Unpacks a zipped folder received as bytes.
    /// </summary>
    public interface ICompactadorDescompactadorArquivos
    {
        void DescompactarPasta(byte[] conteudoCompactado, string caminhoPastaDestino);
    }
}
