/*
 * Builds semicolon-separated text that lists system errors. Errors come from two sources. One is
 * reflection over the given types, calling their public static IErroSistemaBelririx factory
 * methods with null arguments. The other is lists handed in directly. ObterConteudoCsv writes a
 * header row, then one row per error ordered by Codigo. The list only grows: nothing is removed,
 * and duplicates are kept, so repeated entries produce repeated rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Belririx.Core.Erro;

namespace Belririx.Core._4._0.Erro
{
    public class GeradorCsvErroSistemaBelririx : IGeradorCsvErroSistemaBelririx
    {
        /// <summary>
        /// Collects errors across every call to both adders and is never cleared.
        /// </summary>
        readonly List<IErroSistemaBelririx> listaErroSistemaBelririxs;

        public GeradorCsvErroSistemaBelririx()
        {
            listaErroSistemaBelririxs = new List<IErroSistemaBelririx>();
        }

        public  void EntradaClassesComMetodosStaticos(params Type[] tipos)
        {
            foreach (var tipo in tipos)
            {
                // Only public static methods whose declared return type is exactly
                // IErroSistemaBelririx are taken.
                var metososlista = tipo.GetMethods(BindingFlags.Static|BindingFlags.Public).Where(x => x.ReturnType == typeof (IErroSistemaBelririx)).ToList();

                metososlista.ForEach(e =>
                                       {
                                           // The argument array has this many slots, all left
                                           // null.
                                           var quantidadeParametros = e.GetParameters().Count();
                                           // Each factory method is invoked with every argument
                                           // null, so it must tolerate null parameters. The result
                                           // must be an ErroSistemaBelririx or the cast throws.
                                           var ruleSet = (ErroSistemaBelririx)e.Invoke(new ErroBelririxCommonsFactory(), new object[quantidadeParametros]);
                                           listaErroSistemaBelririxs.Add(ruleSet);
                                       }
                    );
            }
        }

        public void AdicionarErroSistemaBelririx(List<IErroSistemaBelririx> listaErroSistemaBelririx)
        {
            // A null list makes AddRange throw ArgumentNullException.
            listaErroSistemaBelririxs.AddRange(listaErroSistemaBelririx);
        }

        

        public string ObterConteudoCsv()
        {
            StringBuilder stringBuilder;
            stringBuilder = new StringBuilder();
            // Each header and field is followed by ';', so every row ends with an empty trailing
            // column.
            stringBuilder.AppendFormat("Código;Descrição;Correção;Exceção;");
            // OrderBy is stable, so errors with the same Codigo keep the order in which they were
            // added.
            foreach (var erroSistemaBelririx in listaErroSistemaBelririxs.OrderBy(erro => erro.Codigo))
            {
                // The newline goes before each row, so the text has no trailing newline, and an
                // empty list yields only the header.
                stringBuilder.Append(Environment.NewLine);
                // A null field prints as an empty string. For example, Codigo 7, Descricao
                // "Falha", Correcao "Reiniciar" and a null Excecao give "7;Falha;Reiniciar;;".
                stringBuilder.AppendFormat("{0};", erroSistemaBelririx.Codigo);
                stringBuilder.AppendFormat("{0};", erroSistemaBelririx.Descricao);
                stringBuilder.AppendFormat("{0};", erroSistemaBelririx.Correcao);
                stringBuilder.AppendFormat("{0};", erroSistemaBelririx.Excecao);

            }

            var conteudoCsv = stringBuilder.ToString();
            return conteudoCsv;
        }
    }
}
