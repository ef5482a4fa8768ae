/*
 * Fills a text template from one entity by running every function of an ArmazemDeFuncoes over it
 * in turn, each function receiving the previous one's output.
 */
namespace Belririx.Core.Dominio.Servicos.Textificador
{
    public class Textificador<T> : ITextificador
    {
        private readonly ArmazemDeFuncoes<T> armazemDeFuncoes;
        private readonly T entidade;

        public Textificador(T entidade, ArmazemDeFuncoes<T> armazemDeFuncoes)
        {
            this.armazemDeFuncoes = armazemDeFuncoes;
            this.entidade = entidade;
        }

        public string Textificar(string modelo)
        {
            // A null or empty template yields an empty string, and no function runs.
            if (string.IsNullOrEmpty(modelo))
                return string.Empty;

            var funcoes = armazemDeFuncoes.Funcoes;

            // Functions run in the order the dictionary enumerates its Values; with an empty
            // dictionary the template comes back unchanged.
            foreach (var funcao in funcoes.Values)
            {
                modelo = funcao(modelo, this.entidade);
            }

            return modelo;
        }
    }
}
