/*
 * Exposes the native agent library's invoice functions to .NET code. Each private extern
 * declaration binds one exported entry point, and each public method of the same name forwards its
 * arguments to it, in the same order, after a handle read once in the constructor from the
 * IntegracaoAgente singleton. Inputs travel as strings. The discard, cancel and query calls also
 * take caller-allocated byte arrays that the native side fills in, and every call returns the
 * native int unchanged. The handle is the only state an instance holds, and the class enforces no
 * order between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoVo.WrapperDotNet.Metodos
{
    /// <summary>
    /// Executa métodos referentes a emissão e tratamento de emissão de notas fiscais
    /// </summary>
    public class EmissorNFe
    {
        /// <summary>
        /// Handle passed as the first argument of every extern call in the class. It is readonly,
        /// so it keeps the value copied in the constructor for the whole life of the object.
        /// Because IntPtr is a value type, a later change to the singleton's pointer does not reach
        /// instances that were already built; a new EmissorNFe must be created to pick up a new
        /// pointer.
        /// </summary>
        private readonly IntPtr handleEmissor;

        /// <summary>
        /// Executa métodos referentes a emissão e tratamento de emissão de notas fiscais
        /// </summary>
        public EmissorNFe()
        {
            // Reads the singleton's pointer once and makes no native call itself. The instance
            // should therefore be built only after the agent integration has set that pointer,
            // since whatever value is read here is reused by every later call of this instance.
            // Two instances built at the same moment share the same handle value and so address
            // the same native emitter.
            handleEmissor = IntegracaoAgente.Instance.Ponteiro;
        }

        #region Imports

        /// <summary>
        /// Binds eNFe_Abrir; the public eNFe_Abrir forwards fourteen strings after the handle: nine
        /// named fields, then reservado1 to reservado5. No CharSet is given, so strings use the
        /// default ANSI marshaling. The public wrapper replaces every null with an empty string, so
        /// the native side gets a pointer to empty text rather than a null pointer for any field
        /// left unset, the reserved slots included.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Abrir")]
        private static extern int _eNFe_Abrir(IntPtr emissorPointer, string identificador, string idDest, string tpEmis, string finNFe, string indFinal, string indPres, string naturezaOperacao, string indPag, string tpNFe, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Binds eNFe_DataHora with two dates and three reserved strings, five in all after the
        /// handle. Both dates cross as plain text; the wrapper neither parses nor formats them, so
        /// the layout the agent accepts must already be built by the caller. Nulls become empty
        /// strings in the public wrapper, so an omitted date is sent as empty text.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_DataHora")]
        private static extern int _eNFe_DataHora(IntPtr emissorPointer, string data_emissao, string data_entrada_saida, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// Takes eighteen buyer fields plus five reserved strings, twenty-three in all after the
        /// handle. Its fields are exactly the eight of eNFe_ConsumidorIdentidade together with the
        /// ten of eNFe_ConsumidorEndereco. The order is not those two lists joined: the address
        /// fields sit between nome and indIEDest, so positional callers must follow this
        /// declaration. The public wrapper turns each null into an empty string.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Consumidor")]
        private static extern int _eNFe_Consumidor(IntPtr emissorPointer, string cpf_cnpj, string idEstrangeiro, string nome, string logradouro, string numero, string bairro, string codigoMunicipio, string municipio, string uf, string cep, string codigoPais, string pais, string fone, string indIEDest, string ie, string isuf, string im, string email, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Identity half of the buyer data: cpf_cnpj, idEstrangeiro, nome, indIEDest, ie, isuf, im
        /// and email, then reservado1 to reservado6, fourteen strings after the handle. These eight
        /// fields are the same ones carried by eNFe_Consumidor, without the address. The DLL name
        /// here is spelled with a capital V; the entry point is still bound by the EntryPoint
        /// string. Nulls become empty strings in the public wrapper.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_ConsumidorIdentidade")]
        private static extern int _eNFe_ConsumidorIdentidade(IntPtr emissorPointer, string cpf_cnpj, string idEstrangeiro, string nome, string indIEDest, string ie, string isuf, string im, string email, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Address half of the buyer data: ten fields from logradouro to fone, followed by
        /// reservado1 to reservado4, fourteen strings after the handle. These match the address
        /// fields of eNFe_Consumidor one for one and in the same relative order. The public wrapper
        /// substitutes an empty string for every null before the call.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_ConsumidorEndereco")]
        private static extern int _eNFe_ConsumidorEndereco(IntPtr emissorPointer, string logradouro, string numero, string bairro, string codigoMunicipio, string municipio, string uf, string cep, string codigoPais, string pais, string fone, string reservado1, string reservado2, string reservado3, string reservado4);

        /// <summary>
        /// Largest signature in the class: eighteen carrier fields and ten reserved strings,
        /// twenty-eight after the handle. The fields are the union of the four narrower carrier
        /// calls below. Identity is six fields, with vagao and balsa placed after the vehicle
        /// fields here. The address is three fields, the withholding group six and the vehicle
        /// group three. Nulls become empty strings in the public wrapper.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Transportador")]
        private static extern int _eNFe_Transportador(IntPtr emissorPointer, string modFrete, string transporta_cpf_cnpj, string transporta_nome, string transporta_ie, string transporta_endereco, string transporta_municipio, string transporta_uf, string retTransp_vServ, string retTransp_vBCRet, string retTransp_pICMSRet, string retTransp_vICMSRet, string retTransp_cfop, string retTransp_cMunFG, string veicTransp_placa, string veicTransp_uf, string veicTransp_rntc, string vagao, string balsa, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10);

        /// <summary>
        /// Carrier identity: modFrete, cpf_cnpj, nome, ie, vagao and balsa, then reservado1 to
        /// reservado8, fourteen strings after the handle. In the combined eNFe_Transportador, vagao
        /// and balsa come last among the fields, but here they follow ie directly, so argument
        /// positions differ between the two calls. The public wrapper replaces nulls with empty
        /// strings.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_TransportadorIdentidade")]
        private static extern int _eNFe_TransportadorIdentidade(IntPtr emissorPointer, string modFrete, string transporta_cpf_cnpj, string transporta_nome, string transporta_ie, string vagao, string balsa, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8);

        /// <summary>
        /// Carrier address with three fields, endereco, municipio and uf, padded by ten reserved
        /// strings, thirteen after the handle. The field order matches the address fields of
        /// eNFe_Transportador. The public wrapper sends an empty string wherever the caller passes
        /// null.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_TransportadorEndereco")]
        private static extern int _eNFe_TransportadorEndereco(IntPtr emissorPointer, string transporta_endereco, string transporta_municipio, string transporta_uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10);

        /// <summary>
        /// Transport withholding group: the six retTransp fields, vServ, vBCRet, pICMSRet,
        /// vICMSRet, cfop and cMunFG, then eight reserved strings, fourteen after the handle.
        /// Values and percentages are text, so their decimal separator and precision are whatever
        /// the caller formatted. The public wrapper replaces nulls with empty strings.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_TransportadorRetTransp")]
        private static extern int _eNFe_TransportadorRetTransp(IntPtr emissorPointer, string retTransp_vServ, string retTransp_vBCRet, string retTransp_pICMSRet, string retTransp_vICMSRet, string retTransp_cfop, string retTransp_cMunFG, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8);

        /// <summary>
        /// Vehicle group: placa, uf and rntc, followed by five reserved strings, eight after the
        /// handle. This is the same triple that eNFe_Transportador carries in its fourteenth to
        /// sixteenth field positions. Nulls become empty strings in the public wrapper.
        /// </summary>
        [DllImport("fennoVo_agente.dll", EntryPoint = "eNFe_TransportadorVeicTransp")]
        private static extern int _eNFe_TransportadorVeicTransp(IntPtr emissorPointer, string veicTransp_placa, string veicTransp_uf, string veicTransp_rntc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Item product data: codigo, descricao, cEAN, ncm, cfop, informacaoAdicional and ex_TIPI,
        /// then six reserved strings, thirteen after the handle. The call carries no item index, so
        /// the managed side does not say which item it describes; that is decided by the native
        /// emitter behind the handle. Nulls become empty strings in the public wrapper.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemProduto")]
        private static extern int _eNFe_ItemProduto(IntPtr emissorPointer, string codigo, string descricao, string cEAN, string ncm, string cfop, string informacaoAdicional, string ex_TIPI, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Item pricing: nine fields from unidadeMedida to valorSeguro plus five reserved strings,
        /// fourteen after the handle. Quantities and amounts are strings, and the wrapper applies
        /// no culture. Under a culture with a comma separator, 1.5m.ToString() gives "1,5" while
        /// the invariant culture gives "1.5", so callers must format these numbers the way the
        /// agent reads them. Nulls become empty strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPreco")]
        private static extern int _eNFe_ItemPreco(IntPtr emissorPointer, string unidadeMedida, string quantidade, string valorUnitario, string tipoDescontoAcrescimo, string valorAcrescimo, string valorDesconto, string arredondaTrunca, string valorFrete, string valorSeguro, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Taxable unit data: cEANTrib, unidadeMedidaTributavel, quantidadeTributavel and
        /// valorUnitarioTributavel, then ten reserved strings, fourteen after the handle. These
        /// parallel the commercial unit, quantity and price sent through eNFe_ItemPreco. The public
        /// wrapper substitutes empty strings for nulls.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemTributavel")]
        private static extern int _eNFe_ItemTributavel(IntPtr emissorPointer, string cEANTrib, string unidadeMedidaTributavel, string quantidadeTributavel, string valorUnitarioTributavel, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10);

        /// <summary>
        /// Normal ICMS for an item: cst, origem_produto, modalizade_bc, three values or rates and
        /// percentual_reducao_bc, then seven reserved strings, fourteen after the handle. Its
        /// public wrapper passes every argument as given, without replacing nulls. Under default
        /// string marshaling, a null therefore reaches the native side as a null pointer, not as
        /// empty text.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemICMSNormal")]
        private static extern int _eNFe_ItemICMSNormal(IntPtr emissorPointer, string cst, string origem_produto, string modalizade_bc, string valor_bc_icms, string valor_icms, string percentual_icms, string percentual_reducao_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7);

        /// <summary>
        /// ICMS with substitution: twelve fields from cst to valor_icms_dest and two reserved
        /// strings, fourteen after the handle. Besides the substitution base, value, rate, MVA and
        /// base reduction, it carries retained and destination base and value pairs. The public
        /// wrapper forwards the arguments unchanged, so nulls arrive as null pointers.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemICMSST")]
        private static extern int _eNFe_ItemICMSST(IntPtr emissorPointer, string cst, string origem_produto, string modalizade_bc, string valor_bc_icmsst, string valor_icmsst, string percentual_icmsst, string percentual_mvast, string percentual_reduc_bc_st, string valor_bc_retido, string valor_icms_retido, string valor_bc_dest, string valor_icms_dest, string reservado1, string reservado2);

        /// <summary>
        /// ICMS for the SN regime, keyed by csosn instead of cst: seven fields, including the SN
        /// credit rate and value, then seven reserved strings, fourteen after the handle. The
        /// public wrapper does no null substitution, so an omitted value crosses as a null pointer.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemICMSSN")]
        private static extern int _eNFe_ItemICMSSN(IntPtr emissorPointer, string csosn, string origem_produto, string percentual_credito_sn, string valor_credito_icms_sn, string valor_icms, string percentual_icms, string percentual_reducao_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7);

        /// <summary>
        /// Deferred ICMS figures: percentual_dif, valor_icms_dif and valor_icms_operacao, then
        /// seven reserved strings, ten after the handle. Nothing on the managed side checks that
        /// these agree with each other or with the ICMS group sent earlier. Arguments are forwarded
        /// unchanged, nulls included.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemICMSDif")]
        private static extern int _eNFe_ItemICMSDif(IntPtr emissorPointer, string percentual_dif, string valor_icms_dif, string valor_icms_operacao, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7);

        /// <summary>
        /// PIS charged by rate: cst, valor_pis, percentual_pis and valor_bc, then six reserved
        /// strings, ten after the handle. Value, rate and base are separate inputs; the wrapper
        /// computes none of them, so a caller sending base 100.00 at rate 1.65 must also send the
        /// 1.65 value itself. Nulls pass through as null pointers.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPISAliq")]
        private static extern int _eNFe_ItemPISAliq(IntPtr emissorPointer, string cst, string valor_pis, string percentual_pis, string valor_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// PIS charged by quantity: cst, valor_pis, quantidade_bc_prod and valor_aliquota_prod,
        /// then six reserved strings, ten after the handle. The public wrapper forwards each
        /// argument as given, with no empty-string substitution.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPISQuantidade")]
        private static extern int _eNFe_ItemPISQuantidade(IntPtr emissorPointer, string cst, string valor_pis, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Non-taxed PIS carries only cst and six reserved strings, seven after the handle. No
        /// value, rate or base is sent. A null cst reaches the native side as a null pointer,
        /// because the wrapper does not replace nulls.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPISNaoTributavel")]
        private static extern int _eNFe_ItemPISNaoTributavel(IntPtr emissorPointer, string cst, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Other PIS cases: cst plus both the rate-based fields (valor_pis, percentual_pis,
        /// valor_bc) and the quantity-based fields (quantidade_bc_prod, valor_aliquota_prod), then
        /// six reserved strings, twelve after the handle. Callers can fill either set; choosing
        /// between them is left to the native side. Nulls pass through unchanged.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPISOutros")]
        private static extern int _eNFe_ItemPISOutros(IntPtr emissorPointer, string cst, string valor_pis, string percentual_pis, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// PIS under substitution takes no cst. It takes the same five value, rate, base and
        /// quantity fields as eNFe_ItemPISOutros, plus six reserved strings, eleven after the
        /// handle. Arguments are forwarded as given, nulls included.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemPISST")]
        private static extern int _eNFe_ItemPISST(IntPtr emissorPointer, string valor_pis, string percentual_pis, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// COFINS by rate, shaped exactly like eNFe_ItemPISAliq with the cofins fields in the same
        /// positions: cst, value, rate and base, then six reserved strings, ten after the handle.
        /// Nulls are forwarded unchanged.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemCOFINSAliq")]
        private static extern int _eNFe_ItemCOFINSAliq(IntPtr emissorPointer, string cst, string valor_cofins, string percentual_cofins, string valor_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// COFINS by quantity, the counterpart of eNFe_ItemPISQuantidade: cst, valor_cofins,
        /// quantidade_bc_prod and valor_aliquota_prod, plus six reserved strings, ten after the
        /// handle. The public wrapper applies no null substitution.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemCOFINSQuantidade")]
        private static extern int _eNFe_ItemCOFINSQuantidade(IntPtr emissorPointer, string cst, string valor_cofins, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Non-taxed COFINS: only cst and six reserved strings, seven after the handle, mirroring
        /// eNFe_ItemPISNaoTributavel. A null cst crosses as a null pointer.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemCOFINSNaoTributavel")]
        private static extern int _eNFe_ItemCOFINSNaoTributavel(IntPtr emissorPointer, string cst, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Other COFINS cases, with the same twelve-string layout as eNFe_ItemPISOutros: cst, the
        /// three rate-based fields, the two quantity-based fields, then six reserved strings.
        /// Arguments are passed as the caller gives them.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemCOFINSOutros")]
        private static extern int _eNFe_ItemCOFINSOutros(IntPtr emissorPointer, string cst, string valor_cofins, string percentual_cofins, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// COFINS under substitution, with no cst. It takes five value, rate, base and quantity
        /// fields plus six reserved strings, eleven after the handle, the same layout as
        /// eNFe_ItemPISST. Nulls are not replaced.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ItemCOFINSST")]
        private static extern int _eNFe_ItemCOFINSST(IntPtr emissorPointer, string valor_cofins, string percentual_cofins, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Volume data: esp, marca, qVol, nVol, pesoBruto and pesoLiquito, then five reserved
        /// strings, eleven after the handle. Counts and weights are text formatted by the caller.
        /// The public wrapper turns nulls into empty strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Volume")]
        private static extern int _eNFe_Volume(IntPtr emissorPointer, string esp, string marca, string qVol, string nVol, string pesoBruto, string pesoLiquito, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Delivery place: cpf_cnpj, logradouro, numero, complemento, bairro, codigoMunicipio,
        /// municipio and uf, then five reserved strings, thirteen after the handle. It has no cep,
        /// pais or fone, unlike the buyer address, but adds complemento. Nulls become empty strings
        /// in the public wrapper.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Entrega")]
        private static extern int _eNFe_Entrega(IntPtr emissorPointer, string cpf_cnpj, string logradouro, string numero, string complemento, string bairro, string codigoMunicipio, string municipio, string uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Pickup place, with the same thirteen-string layout and field order as eNFe_Entrega, so
        /// the two public wrappers can take identical argument lists. Only the entry point differs.
        /// The public wrapper substitutes empty strings for nulls.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Retirada")]
        private static extern int _eNFe_Retirada(IntPtr emissorPointer, string cpf_cnpj, string logradouro, string numero, string complemento, string bairro, string codigoMunicipio, string municipio, string uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// References another electronic invoice by its chave, followed by three reserved strings.
        /// The key is forwarded as text with no length or digit check on the managed side. A null
        /// key is sent as an empty string.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ReferenciarNFe")]
        private static extern int _eNFe_ReferenciarNFe(IntPtr emissorPointer, string chave, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// References a CTe by chave, with the same four-string shape and null-to-empty handling as
        /// eNFe_ReferenciarNFe; only the entry point differs.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ReferenciarCTe")]
        private static extern int _eNFe_ReferenciarCTe(IntPtr emissorPointer, string chave, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// References a paper invoice: aamm, cnpj, cUF, mod, nNF and serie, then three reserved
        /// strings, nine after the handle. All numeric parts are text, so padding or leading zeros
        /// are whatever the caller supplies. Nulls become empty strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ReferenciarNF")]
        private static extern int _eNFe_ReferenciarNF(IntPtr emissorPointer, string aamm, string cnpj, string cUF, string mod, string nNF, string serie, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// References a producer invoice. It matches eNFe_ReferenciarNF except that cnpj is
        /// replaced by cpf_cnpj and inscricaoEstadual is added after serie, giving ten strings
        /// after the handle. The public wrapper replaces nulls with empty strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ReferenciarNFP")]
        private static extern int _eNFe_ReferenciarNFP(IntPtr emissorPointer, string aamm, string cpf_cnpj, string cUF, string mod, string nNF, string serie, string inscricaoEstadual, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// References a fiscal coupon: mod, numeroECF and numeroCOO, then three reserved strings,
        /// six after the handle. Nulls are sent as empty strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_ReferenciarECF")]
        private static extern int _eNFe_ReferenciarECF(IntPtr emissorPointer, string mod, string numeroECF, string numeroCOO, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// One installment: numero_duplitaca, valor_duplitata and data_vencimento, then six
        /// reserved strings, nine after the handle. The public wrapper forwards the arguments
        /// without null substitution. The date and amount formats are entirely up to the caller.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Duplicata")]
        private static extern int _eNFe_Duplicata(IntPtr emissorPointer, string numero_duplitaca, string valor_duplitata, string data_vencimento, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Invoice billing totals: numero_fatura, valor_original, valor_desconto and valor_liquido,
        /// then six reserved strings, ten after the handle. Nothing here checks that the net value
        /// equals original minus discount; for 100.00 and 10.00 the caller must send 90.00 itself.
        /// Nulls pass unchanged.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Fatura")]
        private static extern int _eNFe_Fatura(IntPtr emissorPointer, string numero_fatura, string valor_original, string valor_desconto, string valor_liquido, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6);

        /// <summary>
        /// Final call of the document-building family, taking the two free-text notes and five
        /// reserved strings, seven after the handle. The public wrapper replaces nulls with empty
        /// strings. Its int result is the only signal returned; this call fills no output buffer.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Fechar")]
        private static extern int _eNFe_Fechar(IntPtr emissorPointer, string inf_complementar, string inf_adicionais_fisco, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Takes cnpj, serie, numero and motivo as input and five byte[] outputs, then three
        /// reserved strings. A byte[] is blittable, so the marshaler pins it and passes its
        /// address, and whatever the native function writes appears in the caller's array after
        /// return. No length is passed, so each buffer must be allocated large enough for what the
        /// agent writes. Decoding the bytes is left to the caller.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Inutilizar")]
        private static extern int _eNFe_Inutilizar(IntPtr emissorPointer, string cnpj, string serie, string numero, string motivo, byte[] situacaoOperacao, byte[] protocolo, byte[] descricao, byte[] codigoErro, byte[] descricaoErro, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// Takes chave and motivo, then five caller-allocated output buffers: situacaoOperacao,
        /// protocolo, descricao, codigoErro and descricaoErro. Three reserved strings follow. As
        /// with eNFe_Inutilizar, the arrays are pinned, their contents are written in place, and no
        /// buffer size is passed. String inputs are forwarded as given, so a null crosses as a null
        /// pointer.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eNFe_Cancelar")]
        private static extern int _eNFe_Cancelar(IntPtr emissorPointer, string chave, string motivo, byte[] situacaoOperacao, byte[] protocolo, byte[] descricao, byte[] codigoErro, byte[] descricaoErro, string reservado1, string reservado2, string reservado3);

        /// <summary>
        /// Query by chave, with seven output buffers: situacaoOperacao, status, protocolo, digVal,
        /// codigoErro, descricaoErro and podeReabrirVenda, then five reserved strings. Results come
        /// back only through these arrays, which are written in place. The int return is handed to
        /// the caller unchanged, and the wrapper passes arguments as given.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rNFe_ConsultarPorChave")]
        private static extern int _rNFe_ConsultarPorChave(IntPtr emissorPointer, string chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digVal, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Same outputs as rNFe_ConsultarPorChave, plus a leading chave buffer, eight in all. Here
        /// the key is a result rather than an input, and the lookup is by identificador. That
        /// string, like the one given to eNFe_Abrir, is forwarded without null substitution.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rNFe_ConsultarPorIdentificador")]
        private static extern int _rNFe_ConsultarPorIdentificador(IntPtr emissorPointer, string identificador, byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digVal, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);


        /// <summary>
        /// Takes chave and two recipient lists, destinatariosXml and destinatariosDanfe, then five
        /// reserved strings, eight after the handle. It has no output buffer, so the int result is
        /// the only feedback. The recipient strings are sent as the caller wrote them, with no
        /// splitting or checking on the managed side.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "cNFe_ReenviarEmail")]
        private static extern int _cNFe_ReenviarEmail(IntPtr emissorPointer, string chave, string destinatariosXml, string destinatariosDanfe, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Takes no input besides the handle and returns eight buffers: chave, situacaoOperacao,
        /// status, protocolo, digval, codigoErro, descricaoErro and podeReabrirVenda, followed by
        /// five reserved strings. The result is not tied to any identificador passed by the caller,
        /// so it reflects whatever the native emitter behind the handle last recorded.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rNFe_StatusUltimaEmissao")]
        private static extern int _rNFe_StatusUltimaEmissao(IntPtr emissorPointer, byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digval, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        /// <summary>
        /// Like rNFe_StatusUltimaEmissao but with a ninth buffer, urlConsulta, after digval. This
        /// extern has no leading underscore and shares its name with the public wrapper. The
        /// wrapper's call resolves here because it passes the IntPtr handle first and fifteen
        /// arguments in all, while the public overload takes fourteen and begins with a byte[].
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rVenda_StatusUltimaEmissao")]
        private static extern int rVenda_StatusUltimaEmissao(IntPtr emissorPointer, byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digval, byte[] urlConsulta, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5);

        #endregion Imports

        #region Métodos públicos

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Abrir(string identificador, string idDest, string tpEmis, string finNFe, string indFinal, string indPres, string naturezaOperacao, string indPag, string tpNFe, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Abrir(handleEmissor, identificador ?? string.Empty, idDest ?? string.Empty, tpEmis ?? string.Empty, finNFe ?? string.Empty, indFinal ?? string.Empty, indPres ?? string.Empty, naturezaOperacao ?? string.Empty, indPag ?? string.Empty, tpNFe ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_DataHora(string dataEmissao, string dataEntradaSaida, string reservado1, string reservado2, string reservado3) => _eNFe_DataHora(handleEmissor, dataEmissao ?? string.Empty, dataEntradaSaida ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Consumidor(string cpf_cnpj, string idEstrangeiro, string nome, string logradouro, string numero, string bairro, string codigoMunicipio, string municipio, string uf, string cep, string codigoPais, string pais, string fone, string indIEDest, string ie, string isuf, string im, string email, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Consumidor(handleEmissor, cpf_cnpj ?? string.Empty, idEstrangeiro ?? string.Empty, nome ?? string.Empty, logradouro ?? string.Empty, numero ?? string.Empty, bairro ?? string.Empty, codigoMunicipio ?? string.Empty, municipio ?? string.Empty, uf ?? string.Empty, cep ?? string.Empty, codigoPais ?? string.Empty, pais ?? string.Empty, fone ?? string.Empty, indIEDest ?? string.Empty, ie ?? string.Empty, isuf ?? string.Empty, im ?? string.Empty, email ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ConsumidorIdentidade(string cpf_cnpj, string idEstrangeiro, string nome, string indIEDest, string ie, string isuf, string im, string email, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ConsumidorIdentidade(handleEmissor, cpf_cnpj ?? string.Empty, idEstrangeiro ?? string.Empty, nome ?? string.Empty, indIEDest ?? string.Empty, ie ?? string.Empty, isuf ?? string.Empty, im ?? string.Empty, email ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ConsumidorEndereco(string logradouro, string numero, string bairro, string codigoMunicipio, string municipio, string uf, string cep, string codigoPais, string pais, string fone, string reservado1, string reservado2, string reservado3, string reservado4) => _eNFe_ConsumidorEndereco(handleEmissor, logradouro ?? string.Empty, numero ?? string.Empty, bairro ?? string.Empty, codigoMunicipio ?? string.Empty, municipio ?? string.Empty, uf ?? string.Empty, cep ?? string.Empty, codigoPais ?? string.Empty, pais ?? string.Empty, fone ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Transportador(string modFrete, string transporta_cpf_cnpj, string transporta_nome, string transporta_ie, string transporta_endereco, string transporta_municipio, string transporta_uf, string retTransp_vServ, string retTransp_vBCRet, string retTransp_pICMSRet, string retTransp_vICMSRet, string retTransp_cfop, string retTransp_cMunFG, string veicTransp_placa, string veicTransp_uf, string veicTransp_rntc, string vagao, string balsa, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10) => _eNFe_Transportador(handleEmissor, modFrete ?? string.Empty, transporta_cpf_cnpj ?? string.Empty, transporta_nome ?? string.Empty, transporta_ie ?? string.Empty, transporta_endereco ?? string.Empty, transporta_municipio ?? string.Empty, transporta_uf ?? string.Empty, retTransp_vServ ?? string.Empty, retTransp_vBCRet ?? string.Empty, retTransp_pICMSRet ?? string.Empty, retTransp_vICMSRet ?? string.Empty, retTransp_cfop ?? string.Empty, retTransp_cMunFG ?? string.Empty, veicTransp_placa ?? string.Empty, veicTransp_uf ?? string.Empty, veicTransp_rntc ?? string.Empty, vagao ?? string.Empty, balsa ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty, reservado7 ?? string.Empty, reservado8 ?? string.Empty, reservado9 ?? string.Empty, reservado10 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_TransportadorIdentidade(string modFrete, string transporta_cpf_cnpj, string transporta_nome, string transporta_ie, string vagao, string balsa, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8) => _eNFe_TransportadorIdentidade(handleEmissor, modFrete ?? string.Empty, transporta_cpf_cnpj ?? string.Empty, transporta_nome ?? string.Empty, transporta_ie ?? string.Empty, vagao ?? string.Empty, balsa ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty, reservado7 ?? string.Empty, reservado8 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_TransportadorEndereco(string transporta_endereco, string transporta_municipio, string transporta_uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10) => _eNFe_TransportadorEndereco(handleEmissor, transporta_endereco ?? string.Empty, transporta_municipio ?? string.Empty, transporta_uf ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty, reservado7 ?? string.Empty, reservado8 ?? string.Empty, reservado9 ?? string.Empty, reservado10 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_TransportadorRetTransp(string retTransp_vServ, string retTransp_vBCRet, string retTransp_pICMSRet, string retTransp_vICMSRet, string retTransp_cfop, string retTransp_cMunFG, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8) => _eNFe_TransportadorRetTransp(handleEmissor, retTransp_vServ ?? string.Empty, retTransp_vBCRet ?? string.Empty, retTransp_pICMSRet ?? string.Empty, retTransp_vICMSRet ?? string.Empty, retTransp_cfop ?? string.Empty, retTransp_cMunFG ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty, reservado7 ?? string.Empty, reservado8 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_TransportadorVeicTransp(string veicTransp_placa, string veicTransp_uf, string veicTransp_rntc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_TransportadorVeicTransp(handleEmissor, veicTransp_placa ?? string.Empty, veicTransp_uf ?? string.Empty, veicTransp_rntc ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemProduto(string codigo, string descricao, string cEAN, string ncm, string cfop, string informacaoAdicional, string ex_TIPI, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemProduto(handleEmissor, codigo ?? string.Empty, descricao ?? string.Empty, cEAN ?? string.Empty, ncm ?? string.Empty, cfop ?? string.Empty, informacaoAdicional ?? string.Empty, ex_TIPI ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPreco(string unidadeMedida, string quantidade, string valorUnitario, string tipoDescontoAcrescimo, string valorAcrescimo, string valorDesconto, string arredondaTrunca, string valorFrete, string valorSeguro, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_ItemPreco(handleEmissor, unidadeMedida ?? string.Empty, quantidade ?? string.Empty, valorUnitario ?? string.Empty, tipoDescontoAcrescimo ?? string.Empty, valorAcrescimo ?? string.Empty, valorDesconto ?? string.Empty, arredondaTrunca ?? string.Empty, valorFrete ?? string.Empty, valorSeguro ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemTributavel(string cEANTrib, string unidadeMedidaTributavel, string quantidadeTributavel, string valorUnitarioTributavel, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7, string reservado8, string reservado9, string reservado10) => _eNFe_ItemTributavel(handleEmissor, cEANTrib ?? string.Empty, unidadeMedidaTributavel ?? string.Empty, quantidadeTributavel ?? string.Empty, valorUnitarioTributavel ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty, reservado6 ?? string.Empty, reservado7 ?? string.Empty, reservado8 ?? string.Empty, reservado9 ?? string.Empty, reservado10 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemICMSNormal(string cst, string origem_produto, string modalizade_bc, string valor_bc_icms, string valor_icms, string percentual_icms, string percentual_reducao_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7) => _eNFe_ItemICMSNormal(handleEmissor, cst, origem_produto, modalizade_bc, valor_bc_icms, valor_icms, percentual_icms, percentual_reducao_bc, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6, reservado7);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemICMSST(string cst, string origem_produto, string modalizade_bc, string valor_bc_icmsst, string valor_icmsst, string percentual_icmsst, string percentual_mvast, string percentual_reduc_bc_st, string valor_bc_retido, string valor_icms_retido, string valor_bc_dest, string valor_icms_dest, string reservado1, string reservado2) => _eNFe_ItemICMSST(handleEmissor, cst, origem_produto, modalizade_bc, valor_bc_icmsst, valor_icmsst, percentual_icmsst, percentual_mvast, percentual_reduc_bc_st, valor_bc_retido, valor_icms_retido, valor_bc_dest, valor_icms_dest, reservado1, reservado2);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemICMSSN(string csosn, string origem_produto, string percentual_credito_sn, string valor_credito_icms_sn, string valor_icms, string percentual_icms, string percentual_reducao_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7) => _eNFe_ItemICMSSN(handleEmissor, csosn, origem_produto, percentual_credito_sn, valor_credito_icms_sn, valor_icms, percentual_icms, percentual_reducao_bc, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6, reservado7);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemICMSDif(string percentual_dif, string valor_icms_dif, string valor_icms_operacao, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6, string reservado7) => _eNFe_ItemICMSDif(handleEmissor, percentual_dif, valor_icms_dif, valor_icms_operacao, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6, reservado7);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPISAliq(string cst, string valor_pis, string percentual_pis, string valor_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemPISAliq(handleEmissor, cst, valor_pis, percentual_pis, valor_bc, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPISQuantidade(string cst, string valor_pis, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemPISQuantidade(handleEmissor, cst, valor_pis, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPISNaoTributavel(string cst, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemPISNaoTributavel(handleEmissor, cst, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPISOutros(string cst, string valor_pis, string percentual_pis, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemPISOutros(handleEmissor, cst, valor_pis, percentual_pis, valor_bc, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemPISST(string valor_pis, string percentual_pis, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemPISST(handleEmissor, valor_pis, percentual_pis, valor_bc, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemCOFINSAliq(string cst, string valor_cofins, string percentual_cofins, string valor_bc, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemCOFINSAliq(handleEmissor, cst, valor_cofins, percentual_cofins, valor_bc, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemCOFINSQuantidade(string cst, string valor_cofins, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemCOFINSQuantidade(handleEmissor, cst, valor_cofins, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemCOFINSNaoTributavel(string cst, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemCOFINSNaoTributavel(handleEmissor, cst, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemCOFINSOutros(string cst, string valor_cofins, string percentual_cofins, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemCOFINSOutros(handleEmissor, cst, valor_cofins, percentual_cofins, valor_bc, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ItemCOFINSST(string valor_cofins, string percentual_cofins, string valor_bc, string quantidade_bc_prod, string valor_aliquota_prod, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_ItemCOFINSST(handleEmissor, valor_cofins, percentual_cofins, valor_bc, quantidade_bc_prod, valor_aliquota_prod, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Volume(string esp, string marca, string qVol, string nVol, string pesoBruto, string pesoLiquito, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Volume(handleEmissor, esp ?? string.Empty, marca ?? string.Empty, qVol ?? string.Empty, nVol ?? string.Empty, pesoBruto ?? string.Empty, pesoLiquito ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Entrega(string cpf_cnpj, string logradouro, string numero, string complemento, string bairro, string codigoMunicipio, string municipio, string uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Entrega(handleEmissor, cpf_cnpj ?? string.Empty, logradouro ?? string.Empty, numero ?? string.Empty, complemento ?? string.Empty, bairro ?? string.Empty, codigoMunicipio ?? string.Empty, municipio ?? string.Empty, uf ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Retirada(string cpf_cnpj, string logradouro, string numero, string complemento, string bairro, string codigoMunicipio, string municipio, string uf, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Retirada(handleEmissor, cpf_cnpj ?? string.Empty, logradouro ?? string.Empty, numero ?? string.Empty, complemento ?? string.Empty, bairro ?? string.Empty, codigoMunicipio ?? string.Empty, municipio ?? string.Empty, uf ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ReferenciarNFe(string chave, string reservado1, string reservado2, string reservado3) => _eNFe_ReferenciarNFe(handleEmissor, chave ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ReferenciarCTe(string chave, string reservado1, string reservado2, string reservado3) => _eNFe_ReferenciarCTe(handleEmissor, chave ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ReferenciarNF(string aamm, string cnpj, string cUF, string mod, string nNF, string serie, string reservado1, string reservado2, string reservado3) => _eNFe_ReferenciarNF(handleEmissor, aamm ?? string.Empty, cnpj ?? string.Empty, cUF ?? string.Empty, mod ?? string.Empty, nNF ?? string.Empty, serie ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ReferenciarNFP(string aamm, string cpf_cnpj, string cUF, string mod, string nNF, string serie, string inscricaoEstadual, string reservado1, string reservado2, string reservado3) => _eNFe_ReferenciarNFP(handleEmissor, aamm ?? string.Empty, cpf_cnpj ?? string.Empty, cUF ?? string.Empty, mod ?? string.Empty, nNF ?? string.Empty, serie ?? string.Empty, inscricaoEstadual ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_ReferenciarECF(string mod, string numeroECF, string numeroCOO, string reservado1, string reservado2, string reservado3) => _eNFe_ReferenciarECF(handleEmissor, mod ?? string.Empty, numeroECF ?? string.Empty, numeroCOO ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Duplicata(string numero_duplitaca, string valor_duplitata, string data_vencimento, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_Duplicata(handleEmissor, numero_duplitaca, valor_duplitata, data_vencimento, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Fatura(string numero_fatura, string valor_original, string valor_desconto, string valor_liquido, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5, string reservado6) => _eNFe_Fatura(handleEmissor, numero_fatura, valor_original, valor_desconto, valor_liquido, reservado1, reservado2, reservado3, reservado4, reservado5, reservado6);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Fechar(string inf_complementar, string inf_adicionais_fisco, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _eNFe_Fechar(handleEmissor, inf_complementar ?? string.Empty, inf_adicionais_fisco ?? string.Empty, reservado1 ?? string.Empty, reservado2 ?? string.Empty, reservado3 ?? string.Empty, reservado4 ?? string.Empty, reservado5 ?? string.Empty);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Inutilizar(string cnpj, string serie, string numero, string motivo, byte[] situacaoOperacao, byte[] protocolo, byte[] descricao, byte[] codigoErro, byte[] descricaoErro, string reservado1, string reservado2, string reservado3) => _eNFe_Inutilizar(handleEmissor, cnpj, serie, numero, motivo, situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro, reservado1, reservado2, reservado3);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int eNFe_Cancelar(string chave, string motivo, byte[] situacaoOperacao, byte[] protocolo, byte[] descricao, byte[] codigoErro, byte[] descricaoErro, string reservado1, string reservado2, string reservado3) => _eNFe_Cancelar(handleEmissor, chave, motivo, situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro, reservado1, reservado2, reservado3);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int rNFe_ConsultarPorChave(string chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digVal, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _rNFe_ConsultarPorChave(handleEmissor, chave, situacaoOperacao, status, protocolo, digVal, codigoErro, descricaoErro, podeReabrirVenda, reservado1, reservado2, reservado3, reservado4, reservado5);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int rNFe_ConsultarPorIdentificador(string identificador, byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digVal, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _rNFe_ConsultarPorIdentificador(handleEmissor, identificador, chave, situacaoOperacao, status, protocolo, digVal, codigoErro, descricaoErro, podeReabrirVenda, reservado1, reservado2, reservado3, reservado4, reservado5);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int cNFe_ReenviarEmail(string chave, string destinatariosXml, string destinatariosDanfe, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _cNFe_ReenviarEmail(handleEmissor, chave, destinatariosXml, destinatariosDanfe, reservado1, reservado2, reservado3, reservado4, reservado5);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int rNFe_StatusUltimaEmissao(byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digval, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => _rNFe_StatusUltimaEmissao(handleEmissor, chave, situacaoOperacao, status, protocolo, digval, codigoErro, descricaoErro, podeReabrirVenda, reservado1, reservado2, reservado3, reservado4, reservado5);

        /// <summary>
        /// Método de aplicação
        /// </summary>
        public int rVenda_StatusUltimaEmissao(byte[] chave, byte[] situacaoOperacao, byte[] status, byte[] protocolo, byte[] digval, byte[] urlConsulta, byte[] codigoErro, byte[] descricaoErro, byte[] podeReabrirVenda, string reservado1, string reservado2, string reservado3, string reservado4, string reservado5) => rVenda_StatusUltimaEmissao(handleEmissor, chave, situacaoOperacao, status, protocolo, digval, urlConsulta, codigoErro, descricaoErro, podeReabrirVenda, reservado1, reservado2, reservado3, reservado4, reservado5);

        #endregion Métodos públicos


    }
}
