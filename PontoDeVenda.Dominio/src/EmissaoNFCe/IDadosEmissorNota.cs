/*
 * Read-only issuer data for building a consumer note: CNPJ, names, state, municipality and country
 * codes with their text forms, address lines, CEP, phone, state registration, tax regime, and Csc
 * with its id. CNPJ and CEP are numeric, so leading zeros are lost and fixed-width output needs
 * padding.
 */
using PontoDeVenda.Dominio.EmpresaEmissora;

namespace PontoDeVenda.Dominio.EmissaoNFCe
{
    public interface IDadosEmissorNota
    {
        long CNPJ { get; }
        string Nome { get; }
        string NomeFantasia { get; }
        int CodigoUF { get; }
        int CodigoMunicipio { get; }
        string Logradouro { get; }
        string Numero { get; }
        string Bairro { get; }
        string Complemento { get; }
        string NomeMunicipio { get; }
        string SiglaUF { get; }
        int CEP { get; }
        int CodigoPais { get; }
        string NomePais { get; }
        string Telefone { get; }
        string InscricaoEstadual { get; }
        CodigoRegimeTributario CodigoRegimeTributario { get; }
        string IdCsc { get; }
        string Csc { get; }
    }
}
