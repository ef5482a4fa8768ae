/*
 * Assembles the issuer data for note emission by copying the single registered company field by
 * field and adding the CSC pair from the general configuration. The result is a private read-write
 * class exposed only through its interface, so callers never see the concrete type.
 */
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    /// <summary>
    /// The issuer is the registered company, with the CSC of the configuration.
    /// </summary>
    internal class ProvedorDadosEmissorNota : IProvedorDadosEmissorNota
    {
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioConfiguracao repositorioConfiguracao;

        public ProvedorDadosEmissorNota(IRepositorioEmpresa repositorioEmpresa, IRepositorioConfiguracao repositorioConfiguracao)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioConfiguracao = repositorioConfiguracao;
        }

        /// <summary>
        /// Both repositories are read on every call, so company or CSC edits show up on the next
        /// note.
        /// </summary>
        public IDadosEmissorNota ObterDadosEmissor()
        {
            var empresa = repositorioEmpresa.ObterEmpresa();
            var configuracao = repositorioConfiguracao.ObterConfiguracao();

            // The Estado enum supplies two fields: its numeric value becomes CodigoUF and its
            // member name becomes SiglaUF, so renumbering or renaming members changes the issuer
            // data. A missing contact gives a null Telefone, and a missing configuration gives
            // null IdCsc and Csc. The address itself is not checked.
            return new DadosEmissorNota
            {
                CNPJ = empresa.Cnpj,
                Nome = empresa.RazaoSocial,
                NomeFantasia = empresa.NomeFantasia,
                CodigoUF = (int)empresa.Endereco.Estado,
                SiglaUF = empresa.Endereco.Estado.ToString(),
                CodigoMunicipio = empresa.Endereco.Municipio.Codigo,
                NomeMunicipio = empresa.Endereco.Municipio.Nome,
                Logradouro = empresa.Endereco.Logradouro,
                Numero = empresa.Endereco.Numero,
                Bairro = empresa.Endereco.Bairro,
                Complemento = empresa.Endereco.Complemento,
                CEP = empresa.Endereco.Cep,
                CodigoPais = empresa.Endereco.Pais.Codigo,
                NomePais = empresa.Endereco.Pais.Nome,
                Telefone = empresa.Contato?.Telefone,
                InscricaoEstadual = empresa.InscricaoEstadual,
                CodigoRegimeTributario = empresa.CodigoRegimeTributario,
                IdCsc = configuracao?.IdCsc,
                Csc = configuracao?.Csc
            };
        }

        /// <summary>
        /// Plain carrier of the copied values. It has no logic and lives only as long as the caller
        /// keeps it.
        /// </summary>
        private class DadosEmissorNota : IDadosEmissorNota
        {
            public long CNPJ { get; set; }
            public string Nome { get; set; }
            public string NomeFantasia { get; set; }
            public int CodigoUF { get; set; }
            public int CodigoMunicipio { get; set; }
            public string Logradouro { get; set; }
            public string Numero { get; set; }
            public string Bairro { get; set; }
            public string Complemento { get; set; }
            public string NomeMunicipio { get; set; }
            public string SiglaUF { get; set; }
            public int CEP { get; set; }
            public int CodigoPais { get; set; }
            public string NomePais { get; set; }
            public string Telefone { get; set; }
            public string InscricaoEstadual { get; set; }
            public CodigoRegimeTributario CodigoRegimeTributario { get; set; }
            public string IdCsc { get; set; }
            public string Csc { get; set; }
        }
    }
}
