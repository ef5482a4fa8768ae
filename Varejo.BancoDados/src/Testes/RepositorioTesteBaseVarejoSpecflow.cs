/*
 * Adapts the repository test base to SpecFlow: each scenario initialises the database before it
 * runs and shuts it down afterwards, and the LoadTestData override loads no test data.
 */
using NHibernate.Linq;
using TechTalk.SpecFlow;

namespace Varejo.BancoDados.Testes
{
    public abstract class RepositorioTesteBaseVarejoSpecflow<T> : RepositorioTesteBaseVarejo<T>
    {
        [BeforeScenario]
        public void InicializarCenario()
        {
            InitializeDatabase();
        }

        [AfterScenario]
        public void FinalizarCenario()
        {
            Shutdown();
        }

        protected override void LoadTestData()
        {
        }
    }
}
