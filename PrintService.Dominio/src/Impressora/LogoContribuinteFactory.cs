/*
 * Saves a logo bitmap as Templates/imagem_logo.bmp under the process's current directory, creating
 * the folder when needed, and returns that path. Every call overwrites the same file. The
 * placeholder variant loads a bitmap from an embedded resource of the given assembly and saves it
 * the same way.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace PrintService.Dominio.Impressora
{
    public class LogoContribuinteFactory
    {
        const string NOME_ARQUIVO_LOGO = "imagem_logo.bmp";
        const string NOME_PASTA_LOGO = "Templates";
        const string CAMINHO_LOGO_FALSA = "PrintService.ImpressaoGDI.Imagem.sem_imagem.bmp";

        public string CriarLogoEmDiretorioTemporario(Bitmap bitmap)
        {
            var caminhoImagemTemporariaLogo = ObterCaminhoImagemTemporariaLogo();
            bitmap.Save(caminhoImagemTemporariaLogo, ImageFormat.Bmp);
            return caminhoImagemTemporariaLogo;
        }

        public string CriarLogoFalsaEmDiretorioTemporario(Assembly assembly)
        {
            // The resource must exist in the given assembly under exactly this name for the bitmap
            // to load.
            var bitmap = new Bitmap(assembly.GetManifestResourceStream(CAMINHO_LOGO_FALSA));
            return CriarLogoEmDiretorioTemporario(bitmap);
        }
        
        private string ObterCaminhoImagemTemporariaLogo()
        {
            // The working directory is read at call time, so the path follows where the process
            // runs from.
            var diretorioBinarios = Path.Combine(Directory.GetCurrentDirectory(), NOME_PASTA_LOGO);

            if (!Directory.Exists(diretorioBinarios))
            {
                Directory.CreateDirectory(diretorioBinarios);
            }

            return Path.Combine(Directory.GetCurrentDirectory(), NOME_PASTA_LOGO, NOME_ARQUIVO_LOGO);
        }

    }
}
