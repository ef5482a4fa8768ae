/*
 * Builds the company record sent in the first phase. Identity, contact, address and accounting
 * data come from the Empresa, and invoice numbering and CSC data come from the Configuracao. The
 * certificate file and its password arrive already prepared by the caller, while the account
 * password is read from application settings.
 */
using System.Configuration;
using PontoDeVenda.Dominio.Configuracoes.Entidades;
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.IntegracaoGalnovan.Contratos.Entidades
{
    public class EmpresaGalnovanViewModel
    {
        public readonly long IdEntidade;

        public EmpresaGalnovanViewModel(Empresa empresa, Configuracao configuracao, string arquivoString, string senhaCert)
        {
            this.IdEntidade = empresa.Id;
            this.RazaoSocial = empresa.RazaoSocial;
            this.NomeFantasia = empresa.NomeFantasia;
            this.Cnpj = empresa.Cnpj;
            this.InscricaoEstadual = empresa.InscricaoEstadual;
            // The regime enum goes out as its numeric value.
            this.CRT = (int)empresa.CodigoRegimeTributario;
            // Contato here, and Endereco and DadosContabilidade below, are read without null
            // checks, so each must be present on the company.
            this.Telefone = empresa.Contato.Telefone;
            this.Email = empresa.Contato.Email;
            // The company account's password comes from the setting, not from the company.
            this.Senha = ConfigurationManager.AppSettings["SenhaEmpresaGalnovan"];
            this.EnderecoEmpresa = new EnderecoGalnovanViewModel(empresa.Endereco);

            this.NomeContabilidade = empresa.DadosContabilidade.Nome;
            this.EmailContabilidade = empresa.DadosContabilidade.Email;
            this.ContatoContabilidade = empresa.DadosContabilidade.Contato;
            this.TelefoneContabilidade = empresa.DadosContabilidade.Telefone;

            // IdCsc is held as text. A blank value leaves IdCsc at 0, text such as "000001" parses
            // to 1, and non-numeric text makes int.Parse throw FormatException.
            if (!string.IsNullOrWhiteSpace(configuracao.IdCsc))
                this.IdCsc = int.Parse(configuracao.IdCsc);

            this.Csc = configuracao.Csc;
            this.Serie = configuracao.Serie;
            this.ProximoNumero = configuracao.ProximoNumero;

            // Both values are stored exactly as received; this class neither reads nor encodes the
            // certificate.
            this.ArquivoCertificadoBase64 = arquivoString;
            this.SenhaCertificado = senhaCert;
        }

        public string RazaoSocial { get; set; }

        public string NomeFantasia { get; set; }

        public long Cnpj { get; set; }

        public string InscricaoEstadual { get; set; }

        public int CRT { get; set; }

        public string Telefone { get; set; }

        public string Email { get; set; }

        public string Senha { get; set; }

        public EnderecoGalnovanViewModel EnderecoEmpresa { get; set; }

        public int IdCsc { get; set; }

        public string Csc { get; set; }

        public int Serie { get; set; }

        public long ProximoNumero { get; set; }

        public string NomeContabilidade { get; set; }

        public string EmailContabilidade { get; set; }

        public string ContatoContabilidade { get; set; }

        public string TelefoneContabilidade { get; set; }

        public string ArquivoCertificadoBase64 { get; set; }

        public string SenhaCertificado { get; set; }
    }
}
