/*
 * User and company pair; the two-argument constructor sets the company through the one-argument
 * constructor.
 */
namespace PrintService.Impressao.ObjetosDeValor
{
    public class Manifesto
    {
        public string Usuario { get; set; }

        public string Empresa  { get; set; }

        public Manifesto(){}

        public Manifesto(string empresa)
        {
            Empresa = empresa;
        }
        public Manifesto(string empresa, string usuario)
            :this(empresa)
        {
            this.Usuario = usuario;
        }
    }
}
