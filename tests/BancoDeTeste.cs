using System;
using System.IO;
using MySql.Data.MySqlClient;
using Varejo.BancoDados.Setup;

namespace Varejo.Testes
{
    /// <summary>
    /// The tests' database on the MariaDB started by scripts/mariadb-setup.sh: its Varejo.Config, taken from VAREJO_CONFIG
    /// (default /tmp/varejo-mariadb/Varejo.Config), is copied beside the tests and pointed at a database
    /// "teste_&lt;name&gt;", made afresh. Compiled into each test project that uses the database.
    /// </summary>
    internal static class BancoDeTeste
    {
        public static string Origem => Environment.GetEnvironmentVariable("VAREJO_CONFIG") ?? "/tmp/varejo-mariadb/Varejo.Config";

        /// <summary>Makes the test database afresh and returns its connection string.</summary>
        public static string Criar()
        {
            File.Copy(Origem, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Varejo.Config"), true);
            var configuracao = ArmazenadorConfiguracaoBanco.Carregar();
            configuracao.NomeInstancia = "teste_" + configuracao.NomeInstancia;
            ArmazenadorConfiguracaoBanco.Salvar(configuracao);
            var connectionString = ConfiguracoesBancoDados.ObterInformacoesAcessoAoBanco(configuracao).ConnectionString;
            using (var conexao = new MySqlConnection(new MySqlConnectionStringBuilder(connectionString) { Database = "" }.ConnectionString))
            {
                conexao.Open();
                new MySqlCommand(string.Format("DROP DATABASE IF EXISTS `{0}`; CREATE DATABASE `{0}`", configuracao.NomeInstancia), conexao).ExecuteNonQuery();
            }
            return connectionString;
        }
    }
}
