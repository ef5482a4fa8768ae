/*
 * Exposes the application domain's base directory as a string and as a DirectoryInfo, which is
 * built anew on each read.
 */
using System;
using System.IO;

namespace Belririx.Core.Dominio.Servicos.ManipulacaoArquivos
{
    public static class Diretorios
    {
        public static string CaminhoAtual
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        public static DirectoryInfo DiretorioAtual
        {
            get { return new DirectoryInfo(CaminhoAtual); }
        }
    }
}
