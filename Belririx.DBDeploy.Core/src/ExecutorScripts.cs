/*
 * Executar checks the database kind, collects and numbers the script files, opens one connection,
 * makes sure CHANGELOG exists and reads the numbers already applied. It then runs the missing
 * scripts one by one, writing each name to saida.
 */
using System;
using System.IO;
using System.Linq;
using Belririx.Config.Dominio;
using Belririx.DBDeploy.Core.Configuracao;
using MySql.Data.MySqlClient;

namespace Belririx.DBDeploy.Core
{
    /// <summary>
    /// Applies, in number order, the scripts "NNN_*.sql" of the Scripts folder beside the
    /// application that the database has not had yet, recording each one in CHANGELOG, so a
    /// second run applies nothing.
    /// </summary>
    public class ExecutorScripts
    {
        private const string PastaScripts = "Scripts";

        public void Executar(ConfiguracoesExecucaoDbDeploy configuracoes, TextWriter saida)
        {
            // Rejects other databases before any file or connection is touched.
            if (configuracoes.TipoBanco != BancosSuportados.MySql)
                throw new NotSupportedException(string.Format("Banco de dados {0} não suportado pelo DBDeploy.", configuracoes.TipoBanco));

            // Sorting is on the parsed number, so 10_X.sql comes after 9_X.sql however the names
            // are padded. A .sql file whose name does not start with digits makes int.Parse throw,
            // and the run stops before connecting.
            var scripts = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PastaScripts), "*.sql")
                .Select(arquivo => new { Arquivo = arquivo, Numero = NumeroDoScript(arquivo) })
                .OrderBy(s => s.Numero)
                .ToList();

            using (var conexao = new MySqlConnection(configuracoes.ConnectionString))
            {
                conexao.Open();
                // Creating the table only when it is missing lets the first run work on an empty
                // database.
                new MySqlCommand("CREATE TABLE IF NOT EXISTS CHANGELOG (CHANGE_NUMBER INT NOT NULL PRIMARY KEY, " +
                                 "DESCRIPTION VARCHAR(255) NOT NULL, APPLIED_AT DATETIME NOT NULL)", conexao).ExecuteNonQuery();

                var aplicados = new System.Collections.Generic.HashSet<int>();
                using (var leitor = new MySqlCommand("SELECT CHANGE_NUMBER FROM CHANGELOG", conexao).ExecuteReader())
                    while (leitor.Read())
                        aplicados.Add(leitor.GetInt32(0));

                // aplicados is read once before the loop. Two files with the same number both pass
                // this filter: the second one runs, and its insert then meets the primary key.
                foreach (var script in scripts.Where(s => !aplicados.Contains(s.Numero)))
                {
                    var nome = Path.GetFileName(script.Arquivo);
                    saida.WriteLine("Aplicando {0}", nome);
                    // A script that throws stops the run before its insert, so it is not recorded
                    // and the next run tries it again.
                    new MySqlScript(conexao, File.ReadAllText(script.Arquivo)).Execute();

                    var registro = new MySqlCommand("INSERT INTO CHANGELOG (CHANGE_NUMBER, DESCRIPTION, APPLIED_AT) VALUES (@numero, @descricao, NOW())", conexao);
                    registro.Parameters.AddWithValue("@numero", script.Numero);
                    registro.Parameters.AddWithValue("@descricao", nome);
                    registro.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The number is the file name's leading digits, e.g. "001_VENDEDOR.sql" is 1.
        /// </summary>
        private static int NumeroDoScript(string arquivo)
        {
            return int.Parse(new string(Path.GetFileName(arquivo).TakeWhile(char.IsDigit).ToArray()));
        }
    }
}
