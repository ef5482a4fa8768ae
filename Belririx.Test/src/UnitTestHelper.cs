/*
 * Test helpers: property paths read from lambdas, plus methods, fields and properties reached by
 * reflection even when they are not public. Also dynamic wrappers for private members, paths to
 * test files and exception assertions.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using IgorO.ExposedObjectProject;
using NUnit;
using NUnit.Framework;
using SharpTestsEx;

namespace Belririx.Test
{
    public class UnitTestHelper
    {
        /// <summary>
        /// Value-type members are boxed to object, so the body is a Convert node around the member.
        /// With an int Idade, x =&gt; x.Idade still gives Idade, and x =&gt; x.Endereco.Cidade
        /// gives Endereco.Cidade.
        /// </summary>
        public static string ObterNomeDaPropriedade<T>(Expression<Func<T, object>> expressao)
        {
            var memberExpression = expressao.Body as MemberExpression;
            if (memberExpression != null)
                return ObterNomeDaPropriedadePorExpressao(memberExpression);

            var changeT = expressao.Body as UnaryExpression;
            if (changeT == null)
                throw new Exception("Erro ao obter corpo da expressão.");

            var member = changeT.Operand as MemberExpression;
            if (member == null)
                throw new Exception("Erro ao obter membro da expressão.");

            return ObterNomeDaPropriedadePorExpressao(member);
        }

        private static string ObterNomeDaPropriedadePorExpressao(MemberExpression memberExpression)
        {
            // Recurses through nested member accesses and stops at anything else, so x =>
            // x.Obter().Nome gives only Nome.
            var outraMemberExpression = memberExpression.Expression as MemberExpression;
            if (outraMemberExpression != null)
                return ObterNomeDaPropriedadePorExpressao(outraMemberExpression) + "." + memberExpression.Member.Name;

            return memberExpression.Member.Name;
        }

        public static object ChamarMetodoEstatico(Type tipo, string nomeMetodo)
        {
            // The empty argument array fits only parameterless methods; others throw
            // TargetParameterCountException.
            return ChamarMetodoEstatico(tipo, nomeMetodo, new object[] { });
        }

        public static object ChamarMetodoEstatico(Type tipo, string nomeMetodo, object[] parametros)
        {
            var eFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            return ChamarMetodo(tipo, nomeMetodo, null, parametros, eFlags);
        }

        public static object ChamarMetodoDaInstancia(Type tipo, string nomeMetodo, object instancia)
        {
            return ChamarMetodoDaInstancia(tipo, nomeMetodo, instancia, new object[] { });
        }

        public static object ChamarMetodoDaInstancia(Type tipo, string nomeMetodo, object instancia, object[] parametros)
        {
            var eFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return ChamarMetodo(tipo, nomeMetodo, instancia, parametros, eFlags);
        }

        private static object ChamarMetodo(Type tipo, string nomeMetodo, object instancia, object[] parametros, BindingFlags eFlags)
        {
            // Looks up by name only, so an overloaded name throws AmbiguousMatchException, and
            // without FlattenHierarchy the static methods of base types are not found.
            var metodo = tipo.GetMethod(nomeMetodo, eFlags);
            if (metodo == null)
                throw new ArgumentException("There is no method '" + nomeMetodo + "' for type '" + tipo + "'.");

            // Exceptions from the invoked method arrive wrapped in TargetInvocationException.
            var retorno = metodo.Invoke(instancia, parametros);
            return retorno;
        }

        public static object ObterValorMembroPrivado<T>(T objeto, string nomeMembro)
        {
            // Uses the declared T, not the runtime type, and only non-public instance fields, so a
            // public field or a property fails with MissingFieldException.
            return typeof(T).InvokeMember(nomeMembro,
                                          BindingFlags.Instance | BindingFlags.GetField | BindingFlags.NonPublic,
                                          null, objeto, null);
        }

        public static void SetarValorPropriedadePrivada<T>(T objeto, string nomePropriedade, object valor)
        {
            // Properties only, public or not, looked up on the declared type T.
            typeof(T).InvokeMember(nomePropriedade,
                BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.NonPublic,
                null, objeto, new[] { valor });
        }

        public static object ObterValorMembroPrivadoStatico<T>(T objeto, string nomeMembro)
        {
            // Adds static fields, for which objeto is not used.
            return typeof(T).InvokeMember(nomeMembro,
                                          BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic |
                                          BindingFlags.GetField,
                                          null, objeto, null);
        }

        public static dynamic ChamaPropriedadeObjeto(object objeto)
        {
            var exposedObject = ExposedObject.From(objeto);
            return exposedObject;
        }

        public static dynamic ChamaPropriedadeStaticDoTipo(System.Type getType)
        {
            return ExposedClass.From(getType);
        }

        public static string LocalArquivoProjetoTesteDebug(string pasta, string arquivo)
        {
            // Resolves under the test output folder: pasta Xml and arquivo a.xml give
            // Arquivos/Xml/a.xml under BaseDirectory.
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Arquivos", pasta, arquivo);
        }

        public static void DeveLancarExcecao<T>(Action action, string message = null) where T : Exception
        {
            if (message != null)
            {
                // When a message is given, it must equal the exception's message exactly.
                var exceptionLancada = Executing.This(action).Should().Throw<T>().Exception;
                exceptionLancada.Message.Should("(erro na mensagem da excecao)").Be(message);
            }
            else
                Executing.This(action).Should().Throw<T>();
        }

        public static void NaoDeveLancarExcecao(Action action)
        {
            // Any exception becomes a test failure naming its type and message; Assert.Fail throws
            // inside the catch block, so this try does not catch it.
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Assert.Fail("Lançou Exceção {0}: {1}.", exception.GetType(), exception.Message);
            }
        }
    }
}
