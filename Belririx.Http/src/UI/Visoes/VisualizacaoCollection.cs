/*
 * Wraps a list of Visualizacao results together with the input text they came from, a success flag
 * and an error message. Visualizador creates it, fills it and sets the flags.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belririx.Http.UI.Visoes
{
    public class VisualizacaoCollection
    {
        private readonly List<Visualizacao> visualizacoes;

        /// <summary>
        /// Leaves the list and DadosOriginais unset.
        /// </summary>
        protected VisualizacaoCollection()
        {
        }

        public VisualizacaoCollection(string dados)
        {
            visualizacoes = new List<Visualizacao>();
            DadosOriginais = dados;
        }

        public string DadosOriginais { get; private set; }
        
        public string MensagemDeErro { get; set; }

        /// <summary>
        /// False until Visualizador sets it after a complete parse.
        /// </summary>
        public bool Sucesso { get; set; }

        public int Count {
            get { return visualizacoes.Count; }
        }

        /// <summary>
        /// Returns a new array on each call, but the elements are the same objects held in the
        /// list.
        /// </summary>
        public Visualizacao[] Visualizacoes
        {
            get { return visualizacoes.ToArray(); }
        }

        public void Add( Visualizacao visualizacao ) {
            visualizacoes.Add( visualizacao );
        }

        public void AddRange(IEnumerable<Visualizacao> listaVisualizacoes)
        {
            visualizacoes.AddRange(listaVisualizacoes);
        }


        /// <summary>
        /// Visualizacao does not override Equals, so this finds the item by reference.
        /// </summary>
        public int IndexOf(Visualizacao item)
        {
            return visualizacoes.IndexOf(item);
        }

        /// <summary>
        /// Exact, case-sensitive comparison. It returns a new list, which is empty when nothing
        /// matches.
        /// </summary>
        public IEnumerable<Visualizacao> ObterVisualizacoes(string agrupador)
        {
            var resultado = new List<Visualizacao>();
            foreach (var visualizacao in visualizacoes)
            {
                if (visualizacao.Agrupador == agrupador)
                {
                    resultado.Add(visualizacao);
                }
            }
            return resultado;
        }
    }
}
