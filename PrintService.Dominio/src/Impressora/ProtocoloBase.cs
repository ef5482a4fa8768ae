/*
 * Defines the common shape of printer protocol implementations: each command is abstract and
 * returns a RespostaComando, where a null error means success. Subclasses get a
 * BibliotecaImpressora whose pointer CarregarDLL loads. ValidarDependencias lets them check that
 * required files sit in the same folder as a library path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Belririx.Core.Erro;
using PrintService.Dominio.Entidades;
using PrintService.Dominio.Entidades.GDI;

namespace PrintService.Dominio.Impressora
{
    public abstract class ProtocoloBase : IProtocoloImpressora
    {
        protected readonly BibliotecaImpressora bibliotecaImpressora;

        public abstract RespostaComando EscreverTexto(string texto, EstiloFlags? estiloFlags);
        public abstract RespostaComando CortarPapel();
        public abstract RespostaComando IniciarPorta(string porta);
        public abstract RespostaComando FecharPorta();
        public abstract RespostaComando AvancarLinha();
        public abstract RespostaComando ImprimirQrcode(string conteudo, TamanhoQrCode tamanhoQrCode);
        public abstract RespostaComando ImprimirCodigoDeBarras(string conteudo);
        public abstract RespostaComando Centralizar();
        public abstract RespostaComando RemoverCentralizacao();
        public abstract RespostaComando ConfigurarModeloImpressora();
        public abstract RespostaComando ConfigurarTamanhoExtrato(int tamanho);
        public abstract RespostaComando ImprimirImagem(Bitmap bitmap);
        public abstract RespostaComando LimparBuffer();
        public abstract RespostaComando DefinirEspacamentoEntreLinhas();
        public abstract RespostaComando DefinirCodePage();
        public abstract RespostaComando DefinirTamanhoFonte();
        public abstract RespostaComando ResetarImpressora();
        public abstract RespostaComando ConfigurarCodigoDeBarras();
        public abstract RespostaComando DefinirTipoDeProtocolo();

        protected ProtocoloBase(BibliotecaImpressora bibliotecaImpressora)
        {
            this.bibliotecaImpressora = bibliotecaImpressora;
        }

        public void CarregarDLL()
        {
            bibliotecaImpressora.CarregarPonteiro();
        }

        protected static bool ValidarDependencias(string caminhoCompletoDLL, string[] dependencias)
        {
            // Only the library's own folder is listed, not its subfolders.
            var nomeDiretorio = Directory.GetParent(caminhoCompletoDLL).FullName;

            var arquivosNoDiretorioDaDLL = Directory.GetFiles(nomeDiretorio).Select(x => new FileInfo(x).Name);

            // File names are compared exactly and case-sensitively. An empty dependency array
            // returns true, and the lazy Select is re-enumerated for each dependency checked.
            return dependencias.All(x => arquivosNoDiretorioDaDLL.Contains(x));
        }
    }

    public class RespostaComando
    {
        public IErroSistemaBelririx ErroSistemaBelririx { get; }

        public RespostaComando(IErroSistemaBelririx erroSistema)
        {
            ErroSistemaBelririx = erroSistema;
        }

        /// <summary>
        /// Success is encoded solely as a null error object, so Erro(null) behaves the same as
        /// Sucesso().
        /// </summary>
        public bool RespostaComErro()
        {
            return ErroSistemaBelririx != null;
        }

        public static RespostaComando Sucesso()
        {
            return new RespostaComando(null);
        }

        public static RespostaComando Erro(IErroSistemaBelririx erroSistema)
        {
            return new RespostaComando(erroSistema);
        }
    }
}
