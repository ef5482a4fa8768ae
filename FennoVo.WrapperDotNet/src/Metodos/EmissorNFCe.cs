/*
 * Exposes a native NFC-e issuing library, fennovo_agente.dll, to .NET code. Each private extern
 * declaration is a P/Invoke entry point reached through a public method, mostly of the same name
 * without the underscore. That method passes handleEmissor first, then the caller's values, and
 * returns the native int unchanged. The constructor reads the handle once from
 * IntegracaoAgente.Instance, so every call on one instance uses it. Most calls are grouped by
 * prefix: configuration (s), sale building and closing (e), printing (i), result queries (r) and
 * e-mail resend (c). The wrapper keeps no sale state and enforces no call order, and results
 * richer than a status code come back in caller-allocated byte arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoVo.WrapperDotNet.Metodos
{
    /// <summary>
    /// Emissor de NFCe.
    /// </summary>
    public class EmissorNFCe
    {
        /// <summary>
        /// Ponteiro/instância do emissor nativo.
        /// </summary>
        private readonly IntPtr handleEmissor;

        /// <summary>
        /// Declares the native entry point with explicit marshalling. cnpj crosses as a 64-bit
        /// integer, so the native side receives a numeric value rather than digit text. serie and
        /// numero are plain ints, str goes as an ANSI null-terminated pointer, and len is sent as a
        /// 4-byte integer. The native code therefore receives both the terminated text and a
        /// separate count.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "nfce_nao_utilizada")]
        private static extern int _nfce_nao_utilizada(
            [In] IntPtr emissorPointer,
            [In] long cnpj,
            [In] int serie,
            [In] int numero,
            [In][MarshalAs(UnmanagedType.LPStr)] string str,
            [In][MarshalAs(UnmanagedType.I4)] uint len
        );

        /// <summary>
        /// Função utilizada para abrir uma nova venda
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Abrir")]
        private static extern int _eVenda_Abrir(
            [In] IntPtr emissorPointer,
            [In] string identificador,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9,
            [In] string reservado10
        );

        /// <summary>
        /// Adiciona um item à venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Item")]
        private static extern int _eVenda_Item(
            [In] IntPtr emissorPointer,
            [In] string codigo,
            [In] string descricao,
            [In] string cEAN,
            [In] string unidadeMedida,
            [In] string quantidade,
            [In] string valorUnitario,
            [In] string cEANTrib,
            [In] string unidadeMedidaTributavel,
            [In] string quantidadeTributavel,
            [In] string valorUnitarioTributavel,
            [In] string tipoDescontoAcrescimo,
            [In] string valorAcrescimo,
            [In] string valorDesconto,
            [In] string arredondaTrunca,
            [In] string ncm,
            [In] string cfop,
            [In] string informacaoAdicional,
            [In] string cstIcms,
            [In] string origemProduto,
            [In] string csosn,
            [In] string percentualReducBCICMS,
            [In] string aliquotaICMS,
            [In] string aliquotaCreditoICMSSN,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9,
            [In] string reservado10,
            [In] string reservado11,
            [In] string reservado12,
            [In] string reservado13,
            [In] string reservado14,
            [In] string reservado15,
            [In] string reservado16,
            [In] string reservado17,
            [In] string reservado18,
            [In] string reservado19,
            [In] string reservado20
        );

        /// <summary>
        /// Função utilizada para definir os dados do produto sendo vendido
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemProduto")]
        private static extern int _eVenda_ItemProduto(
            [In] IntPtr emissorPointer,
            [In] string codigo,
            [In] string descricao,
            [In] string cEAN,
            [In] string ncm,
            [In] string cfop,
            [In] string informacaoAdicional,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7
        );

        /// <summary>
        /// Função utilizada para definir os dados do preço do produto sendo vendido
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPreco")]
        private static extern int _eVenda_ItemPreco(
            [In] IntPtr emissorPointer,
            [In] string unidadeMedida,
            [In] string quantidade,
            [In] string valorUnitario,
            [In] string tipoDescontoAcrescimo,
            [In] string valorAcrescimo,
            [In] string valorDesconto,
            [In] string arredondaTrunca,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7
        );

        /// <summary>
        /// Função utilizada para definir os dados de ICMS
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemICMS")]
        private static extern int _eVenda_ItemICMS(
            [In] IntPtr emissorPointer,
            [In] string cstIcms,
            [In] string origemProduto,
            [In] string percentualReducBCICMS,
            [In] string aliquotaICMS,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9,
            [In] string reservado10
        );

        /// <summary>
        /// Função utilizada para definir os dados de ICMSSN
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemICMSSN")]
        private static extern int _eVenda_ItemICMSSN(
            [In] IntPtr emissorPointer,
            [In] string csosn,
            [In] string origemProduto,
            [In] string percentualReducBCICMS,
            [In] string aliquotaICMS,
            [In] string aliquotaCreditoICMSSN,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9
        );

        /// <summary>
        /// Função utilizada para definir os dados de ICMSST
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemICMSST")]
        private static extern int _eVenda_ItemICMSST(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string origemProduto,
            [In] string modalizade_bc,
            [In] string valor_bc_icmsst,
            [In] string valor_icmsst,
            [In] string percentual_icmsst,
            [In] string percentual_mvast,
            [In] string percentual_reduc_bc_st,
            [In] string valor_bc_retido,
            [In] string valor_icms_retido,
            [In] string valor_bc_dest,
            [In] string valor_icms_dest,
            [In] string reservado1,
            [In] string reservado2
        );

        /// <summary>
        /// Função utilizada para definir os dados do PIS por alíquota
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPISAliq")]
        private static extern int _eVenda_ItemPISAliq(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_pis,
            [In] string percentual_pis,
            [In] string valor_bc,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do PIS por quantidade
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPISQuantidade")]
        private static extern int _eVenda_ItemPISQuantidade(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_pis,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do PIS NT
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPISNaoTributavel")]
        private static extern int _eVenda_ItemPISNaoTributavel(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do PIS Outros
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPISOutros")]
        private static extern int _eVenda_ItemPISOutros(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_pis,
            [In] string percentual_pis,
            [In] string valor_bc,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do PIS ST
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemPISST")]
        private static extern int _eVenda_ItemPISST(
            [In] IntPtr emissorPointer,
            [In] string valor_pis,
            [In] string percentual_pis,
            [In] string valor_bc,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do COFINS por alíquota
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemCOFINSAliq")]
        private static extern int _eVenda_ItemCOFINSAliq(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_cofins,
            [In] string percentual_cofins,
            [In] string valor_bc,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do COFINS por quantidade
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemCOFINSQuantidade")]
        private static extern int _eVenda_ItemCOFINSQuantidade(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_cofins,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do COFINS NT
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemCOFINSNaoTributavel")]
        private static extern int _eVenda_ItemCOFINSNaoTributavel(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do COFINS Outros
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemCOFINSOutros")]
        private static extern int _eVenda_ItemCOFINSOutros(
            [In] IntPtr emissorPointer,
            [In] string cst,
            [In] string valor_cofins,
            [In] string percentual_cofins,
            [In] string valor_bc,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados do COFINS ST
        /// do item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemCOFINSST")]
        private static extern int _eVenda_ItemCOFINSST(
            [In] IntPtr emissorPointer,
            [In] string valor_cofins,
            [In] string percentual_cofins,
            [In] string valor_bc,
            [In] string quantidade_bc_prod,
            [In] string valor_aliquota_prod,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6
        );

        /// <summary>
        /// Função utilizada para definir os dados dos valores tributários
        /// do produto sendo vendido para o item da venda aberta
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ItemTributavel")]
        private static extern int _eVenda_ItemTributavel(
            [In] IntPtr emissorPointer,
            [In] string cEANTrib,
            [In] string unidadeMedidaTributavel,
            [In] string quantidadeTributavel,
            [In] string valorUnitarioTributavel,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9,
            [In] string reservado10
        );

        /// <summary>
        /// Com essa função, pode-se adicionar as informações referentes ao pagamento
        /// realizado pelo cliente na venda sendo aberta. Não é obrigatória a utilização
        /// dessa função, ela depende da necessidade que o cliente tem de informar esses
        /// dados no XML da venda gerado.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Pagamento")]
        private static extern int _eVenda_Pagamento(
            [In] IntPtr emissorPointer,
            [In] string tipo_pagamento,
            [In] string valor_pagamento,
            [In] string card_cnpj,
            [In] string card_tp_band,
            [In] string card_cAut,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        /// <summary>
        /// Com essa função, pode-se adicionar as informações referentes ao
        /// consumidor para a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Consumidor")]
        private static extern int _eVenda_Consumidor(
            [In] IntPtr emissorPointer,
            [In] string cpf_cnpj,
            [In] string nome,
            [In] string logradouro,
            [In] string numero,
            [In] string bairro,
            [In] string codigoMunicipio,
            [In] string municipio,
            [In] string uf,
            [In] string cep,
            [In] string codigoPais,
            [In] string pais,
            [In] string fone,
            [In] string indIEDest,
            [In] string ie,
            [In] string isuf,
            [In] string im,
            [In] string email,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        /// <summary>
        /// Com essa função, pode-se adicionar as informações da identidade do consumidor
        /// referente a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ConsumidorIdentidade")]
        private static extern int _eVenda_ConsumidorIdentidade(
            [In] IntPtr emissorPointer,
            [In] string cpf_cnpj,
            [In] string nome,
            [In] string indIEDest,
            [In] string ie,
            [In] string isuf,
            [In] string im,
            [In] string email,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7
        );

        /// <summary>
        /// Com essa função, pode-se adicionar as informações do endereço do consumidor
        /// referente a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_ConsumidorEndereco")]
        private static extern int _eVenda_ConsumidorEndereco(
            [In] IntPtr emissorPointer,
            [In] string logradouro,
            [In] string numero,
            [In] string bairro,
            [In] string codigoMunicipio,
            [In] string municipio,
            [In] string uf,
            [In] string cep,
            [In] string codigoPais,
            [In] string pais,
            [In] string fone,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4
        );

        /// <summary>
        /// Com essa função, pode-se adicionar um acréscimo de item da venda que está sendo aberta
        ///
        /// Não é obrigatória a inclusão dos dados do acréscimo, ela depende
        /// da vontade que o cliente tem.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_AcrescimoItem")]
        private static extern int _eVenda_AcrescimoItem(
            [In] IntPtr emissorPointer,
            [In] string numero_item,
            [In] string tipo_acrescimo,
            [In] string valor_acrescimo,
            [In] string reservado1,
            [In] string reservado2
        );

        /// <summary>
        /// Com essa função, pode-se adicionar um desconto de item ou do valor total da venda que está sendo aberta
        ///
        /// Não é obrigatória a inclusão dos dados do desconto, ela depende
        /// da vontade que o cliente tem.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_DescontoItem")]
        private static extern int _eVenda_DescontoItem(
            [In] IntPtr emissorPointer,
            [In] string numero_item,
            [In] string tipo_desconto,
            [In] string valor_desconto,
            [In] string reservado1,
            [In] string reservado2
        );

        /// <summary>
        /// Com essa função, pode-se cancelar o item referente a venda que está sendo aberta,
        /// efetuando um "check-in"
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_CancelarItem")]
        private static extern int _eVenda_CancelarItem(
            [In] IntPtr emissorPointer,
            [In] string numero_item,
            [In] string reservado1,
            [In] string reservado2
        );

        /// <summary>
        /// Com essa função, pode-se cancelar o item referente a venda que está sendo aberta
        /// parcialmente, de acordo com a quantidade informada, efetuando um "check-in" do restante
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_CancelarItemParcial")]
        private static extern int _eVenda_CancelarItemParcial(
            [In] IntPtr emissorPointer,
            [In] string numero_item,
            [In] string quantidade,
            [In] string reservado1,
            [In] string reservado2
        );

        /// <summary>
        /// Função utilizada para concluir uma venda aberta. Ao chamar esta função e os retornos forem 0 ou > 1,
        /// a venda é concluída com sucesso.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Fechar")]
        private static extern int _eVenda_Fechar(
            [In] IntPtr emissorPointer,
            [In] string inf_complementar,
            [In] string inf_adicionais_fisco,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        /// <summary>
        /// Unlike the sale-building entry points, this one mixes input strings with five byte
        /// arrays marked In and Out. A byte array is blittable, so the marshaller pins it and
        /// passes a pointer, and whatever the native code writes is visible in the caller's array
        /// after return. No buffer length travels with these arrays, so their sizes are not checked
        /// anywhere in this wrapper.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Inutilizar")]
        private static extern int _eVenda_Inutilizar(
            [In] IntPtr emissorPointer,
            [In] string cnpj,
            [In] string serie,
            [In] string numero,
            [In] string motivo,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] descricao,
            [In][Out] byte[] codigoErro,
            [In][Out] byte[] descricaoErro,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3
        );

        /// <summary>
        /// Follows the same output pattern as the numbering-void entry point. The sale is addressed
        /// by its key string plus a reason, and results land in five caller-owned byte arrays that
        /// are passed by pointer with no accompanying length. Three reserved strings close the
        /// list.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_Cancelar")]
        private static extern int _eVenda_Cancelar(
            [In] IntPtr emissorPointer,
            [In] string chave,
            [In] string motivo,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] descricao,
            [In][Out] byte[] codigoErro,
            [In][Out] byte[] descricaoErro,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3
        );

        /// <summary>
        /// Cancela a última venda emitida/impressa.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "eVenda_CancelarUltimaVenda")]
        private static extern int _eVenda_CancelarUltimaVenda([In] IntPtr emissorPointer, [In] string justificativa);

        /// <summary>
        /// Imprime a última NFCe.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "iVenda_ImprimirUltimaVenda")]
        private static extern int _iVenda_ImprimirUltimaVenda([In] IntPtr emissorPointer);

        /// <summary>
        /// Efetua a reimpressão de uma NFCe.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "iVenda_Reimprimir")]
        private static extern int _iVenda_Reimprimir(
            [In] IntPtr emissorPointer,
            [In] string cnpj,
            [In] string modelo,
            [In] string serie,
            [In] string numero,
            [In] string paramentrosComando
        );

        /// <summary>
        /// This full configuration entry point takes 30 strings after the handle. The first five
        /// are for emission: CNPJ, environment, series, model and operation nature. The next five
        /// are for the printer, followed by 20 reserved slots. sConfigurar_Emissao and
        /// sConfigurar_Impressora send the same two groups separately. Strings without a MarshalAs
        /// attribute use the default ANSI conversion of DllImport.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "sConfigurar")]
        private static extern int _sConfigurar(
            [In] IntPtr emissorPointer,
            [In] string cnpj,
            [In] string tipoAmbiente,
            [In] string serie,
            [In] string modelo,
            [In] string naturezaOperacao,
            [In] string tipoImpressora,
            [In] string qtdCaracteresLinhaImpressao,
            [In] string portaComunicacaoImpressao,
            [In] string imprimirLogoNFCe,
            [In] string caminhoLogoContribuinte,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9,
            [In] string reservado10,
            [In] string reservado11,
            [In] string reservado12,
            [In] string reservado13,
            [In] string reservado14,
            [In] string reservado15,
            [In] string reservado16,
            [In] string reservado17,
            [In] string reservado18,
            [In] string reservado19,
            [In] string reservado20
        );

        /// <summary>
        /// This is the emission half of the full configuration. It takes the same five leading
        /// fields as sConfigurar, in the same order, followed by nine reserved strings where the
        /// full call has the printer settings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "sConfigurar_Emissao")]
        private static extern int _sConfigurar_Emissao(
            [In] IntPtr emissorPointer,
            [In] string cnpj,
            [In] string tipoAmbiente,
            [In] string serie,
            [In] string modelo,
            [In] string naturezaOperacao,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9
        );

        /// <summary>
        /// This is the printer half of the full configuration. It takes the five printer fields in
        /// the order sConfigurar uses them, then nine reserved strings, for fourteen strings after
        /// the handle.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "sConfigurar_Impressora")]
        private static extern int _sConfigurar_Impressora(
            [In] IntPtr emissorPointer,
            [In] string tipoImpressora,
            [In] string qtdCaracteresLinhaImpressao,
            [In] string portaComunicacaoImpressao,
            [In] string imprimirLogoNFCe,
            [In] string caminhoLogoContribuinte,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5,
            [In] string reservado6,
            [In] string reservado7,
            [In] string reservado8,
            [In] string reservado9
        );

        /// <summary>
        /// Takes the cRegTribISSQN and indRatISSQN codes and five reserved strings. Nothing in this
        /// wrapper links it to the other configuration calls, so whether it must come before or
        /// after them is left to the native library.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "sConfigurarSAT")]
        private static extern int _sConfigurarSAT(
            [In] IntPtr emissorPointer,
            [In] string cRegTribISSQN,
            [In] string indRatISSQN,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );
        /// <summary>
        /// Reads a single named field into a caller buffer. Unlike the other output arrays in this
        /// class, this one is paired with maxSizeValor, which the public wrapper fills from the
        /// array's own length. cultureInfo is sent as plain text next to the field name.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rObterValor")]
        private static extern int _rObterValor(
            [In] IntPtr emissorPointer,
            [In] string campo,
            [In] string cultureInfo,
            [Out] byte[] valor,
            [In][MarshalAs(UnmanagedType.I4)] uint maxSizeValor
        );
        /// <summary>
        /// Sends an access key and two recipient strings, one labelled for the XML and one for the
        /// DANFE, followed by five reserved strings. Each recipient list is a single string, so any
        /// multi-address format is defined on the native side.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "cReenviarEmail")]
        private static extern int _cReenviarEmail(
            [In] IntPtr emissorPointer,
            [In] string chave,
            [In] string destinatariosXml,
            [In] string destinatariosDanfe,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        /// <summary>
        /// Fetches the outcome of an emission, looked up by the sale identifier, into eight
        /// caller-allocated byte arrays. The outputs run from operation situation and status
        /// through digest value, QR-code URL, key and protocol to the error code and description.
        /// Each array is pinned and passed by pointer without a length.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rObterResultadoEmissao")]
        private static extern int _rObterResultadoEmissao(
            [In] IntPtr emissorPointer,
            [In] string identificadorVenda,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] status,
            [In][Out] byte[] digVal,
            [In][Out] byte[] urlQrCode,
            [In][Out] byte[] chave,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] erroCodigo,
            [In][Out] byte[] erroDescricao
        );

        /// <summary>
        /// Returns the situation of a sale as the bare int result. It is the only query here that
        /// needs no output buffers, only the sale identifier string.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rObterSituacao")]
        private static extern int _rObterSituacao([In] IntPtr emissorPointer, [In] string identificadorVenda);

        /// <summary>
        /// Queries by access key with eight output arrays. Besides situation, status and protocol,
        /// it reports podeReutilizarNumero, which the caller reads from that array after the call
        /// returns. Five reserved input strings follow the outputs.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rVenda_ConsultarPorChave")]
        private static extern int _rVenda_ConsultarPorChave(
            [In] IntPtr emissorPointer,
            [In] string chave,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] status,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] digVal,
            [In][Out] byte[] urlConsulta,
            [In][Out] byte[] codigoErro,
            [In][Out] byte[] descricaoErro,
            [In][Out] byte[] podeReutilizarNumero,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        /// <summary>
        /// Queries by the caller's sale identifier. The access key is an extra first output array,
        /// followed by the same eight outputs, in the same order, as the by-key query. This
        /// declaration takes four reserved strings, one fewer than the by-key form.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rVenda_ConsultarPorIdentificador")]
        private static extern int _rVenda_ConsultarPorIdentificador(
            [In] IntPtr emissorPointer,
            [In] string identificador,
            [In][Out] byte[] chave,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] status,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] digVal,
            [In][Out] byte[] urlConsulta,
            [In][Out] byte[] codigoErro,
            [In][Out] byte[] descricaoErro,
            [In][Out] byte[] podeReutilizarNumero,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4
        );

        /// <summary>
        /// Reports on the most recent emission and takes no input key. It has nine output arrays,
        /// with the key first and then the same outputs as the other consultations, followed by
        /// five reserved strings.
        /// </summary>
        [DllImport("fennovo_agente.dll", EntryPoint = "rVenda_StatusUltimaEmissao")]
        private static extern int _rVenda_StatusUltimaEmissao(
            [In] IntPtr emissorPointer,
            [In][Out] byte[] chave,
            [In][Out] byte[] situacaoOperacao,
            [In][Out] byte[] status,
            [In][Out] byte[] protocolo,
            [In][Out] byte[] digval,
            [In][Out] byte[] urlConsulta,
            [In][Out] byte[] codigoErro,
            [In][Out] byte[] descricaoErro,
            [In][Out] byte[] podeReutilizarNumero,
            [In] string reservado1,
            [In] string reservado2,
            [In] string reservado3,
            [In] string reservado4,
            [In] string reservado5
        );

        ///<summary>
        /// Inicializador do wrapper C#
        ///</summary>
        public EmissorNFCe()
        {
            // The handle is read once here and stored in a readonly field, so a later change to
            // IntegracaoAgente.Instance.Ponteiro is not seen by this object. The constructor makes
            // no native call of its own. Every native call this instance makes uses the stored
            // value, and several EmissorNFCe objects each hold whatever the shared instance
            // reported when they were built.
            handleEmissor = IntegracaoAgente.Instance.Ponteiro;
        }

        /// <summary>
        /// Método utilizado para informar uma inutilização de intervalo de numeração que ainda não foi utilizada.
        /// Esta função é utilizada para informar inutilizações para a SEFAZ, quando não foram feitas pela NFC-e.
        /// </summary>
        public int nfce_nao_utilizada(long cnpj, int serie, int numero, string str)
        {
            // Passes the managed character count of str as len, after Convert.ToUInt32 widens the
            // non-negative int. For example, str = "motivo" sends len 6. A null str throws
            // NullReferenceException here, before any native call, because str.Length is evaluated
            // before the call is made. Unlike most methods here, the CNPJ, series and number are
            // typed numbers.
            return _nfce_nao_utilizada(handleEmissor, cnpj, serie, numero, str, Convert.ToUInt32(str.Length));
        }

        /// <summary>
        /// Função utilizada para abrir uma nova venda
        /// </summary>
        /// <param name="identificador">Identificador da venda a ser emitida. Este identificador será posteriormente utilizado pelos métodos relacionados à identificação do status da emissão.</param>
        public int eVenda_Abrir(
            string identificador,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = "",
            string reservado10 = ""
        )
        {
            // Replaces each null argument with an empty string, so the native side gets a pointer
            // to a terminated string rather than a null pointer. Most forwarders below repeat this
            // null-to-empty step. Because the reserved parameters default to empty, a caller
            // normally supplies only identificador.
            return _eVenda_Abrir(
                handleEmissor,
                identificador ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty,
                reservado10 ?? string.Empty
            );
        }

        /// <summary>
        /// Adiciona um item à venda aberta
        /// </summary>
        public int eVenda_Item(
            string codigo,
            string descricao,
            string cEAN,
            string unidadeMedida,
            string quantidade,
            string valorUnitario,
            string cEANTrib,
            string unidadeMedidaTributavel,
            string quantidadeTributavel,
            string valorUnitarioTributavel,
            string tipoDescontoAcrescimo,
            string valorAcrescimo,
            string valorDesconto,
            string arredondaTrunca,
            string ncm,
            string cfop,
            string informacaoAdicional,
            string cstIcms,
            string origemProduto,
            string csosn,
            string percentualReducBCICMS,
            string aliquotaICMS,
            string aliquotaCreditoICMSSN,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = "",
            string reservado10 = "",
            string reservado11 = "",
            string reservado12 = "",
            string reservado13 = "",
            string reservado14 = "",
            string reservado15 = "",
            string reservado16 = "",
            string reservado17 = "",
            string reservado18 = "",
            string reservado19 = "",
            string reservado20 = ""
        )
        {
            // This is the single-call form of item entry. Product, price, taxable-unit and ICMS
            // fields travel together here, the same values that the eVenda_ItemProduto,
            // eVenda_ItemPreco, eVenda_ItemTributavel and eVenda_ItemICMS or ICMSSN calls send
            // separately. Quantities and amounts are strings, so the wrapper neither parses nor
            // formats them, and the decimal separator the caller writes is what the native code
            // receives. Every field goes through the null-to-empty step.
            return _eVenda_Item(
                handleEmissor,
                codigo ?? string.Empty,
                descricao ?? string.Empty,
                cEAN ?? string.Empty,
                unidadeMedida ?? string.Empty,
                quantidade ?? string.Empty,
                valorUnitario ?? string.Empty,
                cEANTrib ?? string.Empty,
                unidadeMedidaTributavel ?? string.Empty,
                quantidadeTributavel ?? string.Empty,
                valorUnitarioTributavel ?? string.Empty,
                tipoDescontoAcrescimo ?? string.Empty,
                valorAcrescimo ?? string.Empty,
                valorDesconto ?? string.Empty,
                arredondaTrunca ?? string.Empty,
                ncm ?? string.Empty,
                cfop ?? string.Empty,
                informacaoAdicional ?? string.Empty,
                cstIcms ?? string.Empty,
                origemProduto ?? string.Empty,
                csosn ?? string.Empty,
                percentualReducBCICMS ?? string.Empty,
                aliquotaICMS ?? string.Empty,
                aliquotaCreditoICMSSN ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty,
                reservado10 ?? string.Empty,
                reservado11 ?? string.Empty,
                reservado12 ?? string.Empty,
                reservado13 ?? string.Empty,
                reservado14 ?? string.Empty,
                reservado15 ?? string.Empty,
                reservado16 ?? string.Empty,
                reservado17 ?? string.Empty,
                reservado18 ?? string.Empty,
                reservado19 ?? string.Empty,
                reservado20 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do produto sendo vendido
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemProduto(
            string codigo,
            string descricao,
            string cEAN,
            string ncm,
            string cfop,
            string informacaoAdicional,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = ""
        )
        {
            // This is the product part of the split item entry. It sends six of the fields
            // eVenda_Item takes, in the same relative order: code, description, EAN, NCM, CFOP and
            // additional info. Seven reserved strings with empty defaults follow, and all values
            // are null-substituted.
            return _eVenda_ItemProduto(
                handleEmissor,
                codigo ?? string.Empty,
                descricao ?? string.Empty,
                cEAN ?? string.Empty,
                ncm ?? string.Empty,
                cfop ?? string.Empty,
                informacaoAdicional ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do preço do produto sendo vendido
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPreco(
            string unidadeMedida,
            string quantidade,
            string valorUnitario,
            string tipoDescontoAcrescimo,
            string valorAcrescimo,
            string valorDesconto,
            string arredondaTrunca,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = ""
        )
        {
            // This is the price part of the split item entry. It sends the seven unit, quantity,
            // price and adjustment fields in eVenda_Item's relative order. tipoDescontoAcrescimo,
            // valorAcrescimo and valorDesconto go as the caller wrote them; this wrapper does not
            // choose between them or compare them.
            return _eVenda_ItemPreco(
                handleEmissor,
                unidadeMedida ?? string.Empty,
                quantidade ?? string.Empty,
                valorUnitario ?? string.Empty,
                tipoDescontoAcrescimo ?? string.Empty,
                valorAcrescimo ?? string.Empty,
                valorDesconto ?? string.Empty,
                arredondaTrunca ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados de ICMS
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemICMS(
            string cstIcms,
            string origemProduto,
            string percentualReducBCICMS,
            string aliquotaICMS,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = "",
            string reservado10 = ""
        )
        {
            // Sends the standard ICMS fields for the current item: four values plus ten reserved
            // strings. eVenda_ItemICMSSN sends the CSOSN variant instead, with an extra
            // credit-rate field. Nothing in this class keeps track of which of the two a caller
            // has used.
            return _eVenda_ItemICMS(
                handleEmissor,
                cstIcms ?? string.Empty,
                origemProduto ?? string.Empty,
                percentualReducBCICMS ?? string.Empty,
                aliquotaICMS ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty,
                reservado10 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados de ICMSSN
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemICMSSN(
            string csosn,
            string origemProduto,
            string percentualReducBCICMS,
            string aliquotaICMS,
            string aliquotaCreditoICMSSN,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = ""
        )
        {
            // Sends CSOSN-based ICMS for the current item. csosn takes the place of cstIcms and
            // aliquotaCreditoICMSSN is added, matching the corresponding eVenda_Item fields. Nine
            // reserved strings follow, and all values are null-substituted.
            return _eVenda_ItemICMSSN(
                handleEmissor,
                csosn ?? string.Empty,
                origemProduto ?? string.Empty,
                percentualReducBCICMS ?? string.Empty,
                aliquotaICMS ?? string.Empty,
                aliquotaCreditoICMSSN ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados de ICMSST
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemICMSST(
            string cst,
            string origemProduto,
            string modalizade_bc,
            string valor_bc_icmsst,
            string valor_icmsst,
            string percentual_icmsst,
            string percentual_mvast,
            string percentual_reduc_bc_st,
            string valor_bc_retido,
            string valor_icms_retido,
            string valor_bc_dest,
            string valor_icms_dest,
            string reservado1 = "",
            string reservado2 = ""
        )
        {
            // Sends ICMS-ST data as twelve strings covering the code, origin, base modality, base
            // and tax values, rates, and retained and destination amounts, followed by two
            // reserved slots. The parameter named modalizade_bc goes in the third position, and
            // the native function binds arguments by position only.
            return _eVenda_ItemICMSST(
                handleEmissor,
                cst ?? string.Empty,
                origemProduto ?? string.Empty,
                modalizade_bc ?? string.Empty,
                valor_bc_icmsst ?? string.Empty,
                valor_icmsst ?? string.Empty,
                percentual_icmsst ?? string.Empty,
                percentual_mvast ?? string.Empty,
                percentual_reduc_bc_st ?? string.Empty,
                valor_bc_retido ?? string.Empty,
                valor_icms_retido ?? string.Empty,
                valor_bc_dest ?? string.Empty,
                valor_icms_dest ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do PIS por alíquota
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPISAliq(
            string cst,
            string valor_pis,
            string percentual_pis,
            string valor_bc,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Sends PIS by rate for the current item. Unlike the forwarders above, this method has
            // no default values and no null-to-empty step. Every reserved string must be supplied,
            // and each argument reaches the marshaller exactly as the caller passed it, including
            // null.
            return _eVenda_ItemPISAliq(
                handleEmissor,
                cst,
                valor_pis,
                percentual_pis,
                valor_bc,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do PIS por quantidade
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPISQuantidade(
            string cst,
            string valor_pis,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Sends PIS by quantity. quantidade_bc_prod and valor_aliquota_prod take the place of
            // the percentage and base value used in the rate form. It uses the same pass-through
            // style as eVenda_ItemPISAliq, with all six reserved strings required.
            return _eVenda_ItemPISQuantidade(
                handleEmissor,
                cst,
                valor_pis,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do PIS NT
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPISNaoTributavel(
            string cst,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Non-taxed PIS carries only the CST code plus six reserved strings. All seven are
            // required and are forwarded without null substitution.
            return _eVenda_ItemPISNaoTributavel(
                handleEmissor,
                cst,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do PIS Outros
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPISOutros(
            string cst,
            string valor_pis,
            string percentual_pis,
            string valor_bc,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // PIS Outros carries the fields of both the rate form and the quantity form in one
            // call: percentage and base value, plus base quantity and unit value. The wrapper
            // sends all of them as given, with six required reserved strings.
            return _eVenda_ItemPISOutros(
                handleEmissor,
                cst,
                valor_pis,
                percentual_pis,
                valor_bc,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do PIS ST
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemPISST(
            string valor_pis,
            string percentual_pis,
            string valor_bc,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // PIS-ST has no CST parameter, unlike the other PIS calls. It starts with the PIS
            // amount, then both the rate and quantity bases, forwarded as given with six required
            // reserved strings.
            return _eVenda_ItemPISST(
                handleEmissor,
                valor_pis,
                percentual_pis,
                valor_bc,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do COFINS por alíquota
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemCOFINSAliq(
            string cst,
            string valor_cofins,
            string percentual_cofins,
            string valor_bc,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Sends COFINS by rate. It has the same four-field layout as eVenda_ItemPISAliq with
            // COFINS values in place of PIS ones, and the same pass-through with every reserved
            // argument required.
            return _eVenda_ItemCOFINSAliq(
                handleEmissor,
                cst,
                valor_cofins,
                percentual_cofins,
                valor_bc,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do COFINS por quantidade
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemCOFINSQuantidade(
            string cst,
            string valor_cofins,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Sends COFINS by quantity, mirroring eVenda_ItemPISQuantidade field for field. The
            // base quantity and unit value replace the percentage and base value, and there is no
            // null substitution.
            return _eVenda_ItemCOFINSQuantidade(
                handleEmissor,
                cst,
                valor_cofins,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do COFINS NT
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemCOFINSNaoTributavel(
            string cst,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // Non-taxed COFINS sends only the CST and six required reserved strings, as the PIS
            // counterpart does.
            return _eVenda_ItemCOFINSNaoTributavel(
                handleEmissor,
                cst,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do COFINS Outros
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemCOFINSOutros(
            string cst,
            string valor_cofins,
            string percentual_cofins,
            string valor_bc,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // COFINS Outros carries both the rate-form and quantity-form fields, like
            // eVenda_ItemPISOutros. All twelve strings are required and forwarded unchanged.
            return _eVenda_ItemCOFINSOutros(
                handleEmissor,
                cst,
                valor_cofins,
                percentual_cofins,
                valor_bc,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados do COFINS ST
        /// do item da venda aberta
        /// </summary>
        public int eVenda_ItemCOFINSST(
            string valor_cofins,
            string percentual_cofins,
            string valor_bc,
            string quantidade_bc_prod,
            string valor_aliquota_prod,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5,
            string reservado6
        )
        {
            // COFINS-ST has no CST parameter. It starts with the COFINS amount, then both bases,
            // and needs all six reserved strings.
            return _eVenda_ItemCOFINSST(
                handleEmissor,
                valor_cofins,
                percentual_cofins,
                valor_bc,
                quantidade_bc_prod,
                valor_aliquota_prod,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5,
                reservado6
            );
        }

        /// <summary>
        /// Função utilizada para definir os dados dos valores tributários
        /// do produto sendo vendido para o item da venda aberta
        /// </summary>
        public int eVenda_ItemTributavel(
            string cEANTrib,
            string unidadeMedidaTributavel,
            string quantidadeTributavel,
            string valorUnitarioTributavel,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = "",
            string reservado10 = ""
        )
        {
            // This is the taxable-unit part of the split item entry. It sends the four tributável
            // fields of eVenda_Item, then ten reserved strings, with nulls turned into empty
            // strings as in the product and price calls.
            return _eVenda_ItemTributavel(
                handleEmissor,
                cEANTrib ?? string.Empty,
                unidadeMedidaTributavel ?? string.Empty,
                quantidadeTributavel ?? string.Empty,
                valorUnitarioTributavel ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty,
                reservado10 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar as informações referentes ao pagamento
        /// realizado pelo cliente na venda sendo aberta. Não é obrigatória a utilização
        /// dessa função, ela depende da necessidade que o cliente tem de informar esses
        /// dados no XML da venda gerado.
        /// </para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_Pagamento( "01", "10,00", "", "", "", "", "", "", "", "" );
        /// </para>
        /// </summary>
        public int eVenda_Pagamento(
            string tipo_pagamento,
            string valor_pagamento,
            string card_cnpj,
            string card_tp_band,
            string card_cAut,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Sends the payment type and amount, then three card fields: card_cnpj, card_tp_band
            // and card_cAut. The sample in the summary passes empty strings for the card fields.
            // valor_pagamento is text, so the wrapper does no conversion, and the sample's "10,00"
            // reaches the native code exactly as typed.
            return _eVenda_Pagamento(
                handleEmissor,
                tipo_pagamento ?? string.Empty,
                valor_pagamento ?? string.Empty,
                card_cnpj ?? string.Empty,
                card_tp_band ?? string.Empty,
                card_cAut ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar as informações referentes ao
        /// consumidor para a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        ///</para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_Consumidor( "", "FENNOVO", "", "", "", "", "FORTALEZA", "CE", "",
        /// "1058","BRASIL", "", "2", "", "", "", "", "", "", "", "");
        /// </para>
        /// </summary>
        public int eVenda_Consumidor(
            string cpf_cnpj,
            string nome,
            string logradouro,
            string numero,
            string bairro,
            string codigoMunicipio,
            string municipio,
            string uf,
            string cep,
            string codigoPais,
            string pais,
            string fone,
            string indIEDest,
            string ie,
            string isuf,
            string im,
            string email,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Sends the consumer's identity and address fields together in one call, seventeen in
            // all. eVenda_ConsumidorIdentidade, with seven fields, and eVenda_ConsumidorEndereco,
            // with ten, send the same values split in two. Every argument, including the reserved
            // ones, goes through the null-to-empty step.
            return _eVenda_Consumidor(
                handleEmissor,
                cpf_cnpj ?? string.Empty,
                nome ?? string.Empty,
                logradouro ?? string.Empty,
                numero ?? string.Empty,
                bairro ?? string.Empty,
                codigoMunicipio ?? string.Empty,
                municipio ?? string.Empty,
                uf ?? string.Empty,
                cep ?? string.Empty,
                codigoPais ?? string.Empty,
                pais ?? string.Empty,
                fone ?? string.Empty,
                indIEDest ?? string.Empty,
                ie ?? string.Empty,
                isuf ?? string.Empty,
                im ?? string.Empty,
                email ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar as informações da identidade do consumidor
        /// referente a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        ///</para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_ConsumidorIdentidade( "", "FennoVo");
        /// </para>
        /// </summary>
        public int eVenda_ConsumidorIdentidade(
            string cpf_cnpj,
            string nome,
            string indIEDest,
            string ie,
            string isuf,
            string im,
            string email,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = ""
        )
        {
            // This is the identity half of eVenda_Consumidor: document, name, indIEDest, and the
            // registration and e-mail fields, in the order they take there. All seven are required
            // parameters, followed by seven reserved strings with empty defaults.
            return _eVenda_ConsumidorIdentidade(
                handleEmissor,
                cpf_cnpj ?? string.Empty,
                nome ?? string.Empty,
                indIEDest ?? string.Empty,
                ie ?? string.Empty,
                isuf ?? string.Empty,
                im ?? string.Empty,
                email ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar as informações do endereço do consumidor
        /// referente a venda que está sendo aberta.
        /// Não é obrigatória a inclusão dos dados do consumidor, ela depende
        /// da vontade que o cliente tem de informar esses dados no XML da venda gerado.
        ///</para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_ConsumidorEndereco( "", "", "", "", "FORTALEZA", "CE", "", "1058","BRASIL", ""
        /// );
        /// </para>
        /// </summary>
        public int eVenda_ConsumidorEndereco(
            string logradouro,
            string numero,
            string bairro,
            string codigoMunicipio,
            string municipio,
            string uf,
            string cep,
            string codigoPais,
            string pais,
            string fone,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = ""
        )
        {
            // This is the address half of eVenda_Consumidor. It sends the ten fields from street
            // through phone in the same order, then four reserved strings, with every value
            // null-substituted.
            return _eVenda_ConsumidorEndereco(
                handleEmissor,
                logradouro ?? string.Empty,
                numero ?? string.Empty,
                bairro ?? string.Empty,
                codigoMunicipio ?? string.Empty,
                municipio ?? string.Empty,
                uf ?? string.Empty,
                cep ?? string.Empty,
                codigoPais ?? string.Empty,
                pais ?? string.Empty,
                fone ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar um acréscimo de item da venda que está sendo aberta
        ///</para>
        /// <para>
        /// Não é obrigatória a inclusão dos dados do acréscimo, ela depende
        /// da vontade que o cliente tem.
        ///</para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_AcrescimoItem( "1", "2", "0.1" );
        /// </para>
        /// </summary>
        public int eVenda_AcrescimoItem(
            string numero_item,
            string tipo_acrescimo,
            string valor_acrescimo,
            string reservado1 = "",
            string reservado2 = ""
        )
        {
            // numero_item, tipo_acrescimo and valor_acrescimo are all text and reach the native
            // library as typed. In the sample, they are item "1", type "2" and value "0.1". The
            // wrapper does not check that the item number exists in the open sale.
            return _eVenda_AcrescimoItem(
                handleEmissor,
                numero_item ?? string.Empty,
                tipo_acrescimo ?? string.Empty,
                valor_acrescimo ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se adicionar um desconto de item ou do valor total da venda que está sendo aberta
        ///</para>
        /// <para>
        /// Não é obrigatória a inclusão dos dados do desconto, ela depende
        /// da vontade que o cliente tem.
        ///</para>
        /// <para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_DescontoItem( "1", "1", "0.05" );
        /// </para>
        /// </summary>
        public int eVenda_DescontoItem(
            string numero_item,
            string tipo_desconto,
            string valor_desconto,
            string reservado1 = "",
            string reservado2 = ""
        )
        {
            // Mirrors eVenda_AcrescimoItem parameter for parameter, with discount fields in place
            // of the surcharge fields. The sample sends item "1", type "1" and value "0.05"
            // unchanged.
            return _eVenda_DescontoItem(
                handleEmissor,
                numero_item ?? string.Empty,
                tipo_desconto ?? string.Empty,
                valor_desconto ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se cancelar o item referente a venda que está sendo aberta,
        /// efetuando um "check-in"
        ///</para>
        ///<para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_CancelarItem( "1" );
        /// </para>
        /// </summary>
        public int eVenda_CancelarItem(string numero_item, string reservado1 = "", string reservado2 = "")
        {
            // Cancels by item number only. A null numero_item is sent as an empty string rather
            // than a null pointer.
            return _eVenda_CancelarItem(
                handleEmissor,
                numero_item ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty
            );
        }

        /// <summary>
        /// <para>
        /// Com essa função, pode-se cancelar o item referente a venda que está sendo aberta
        /// parcialmente, de acordo com a quantidade informada, efetuando um "check-in" do restante
        /// </para>
        ///<para>
        /// Exemplo:
        ///</para>
        ///<para>
        /// emitente.eVenda_CancelarItemParcial( "1", "2" ) - Cancela 2 do item 1, efetua um "check-in" do restante;
        /// </para>
        /// </summary>
        public int eVenda_CancelarItemParcial(
            string numero_item,
            string quantidade,
            string reservado1 = "",
            string reservado2 = ""
        )
        {
            // Partial cancel adds a quantidade string. In the sample, the values "1" and "2"
            // target item 1 with quantity 2. Both values pass through unconverted, so any quantity
            // validation happens on the native side.
            return _eVenda_CancelarItemParcial(
                handleEmissor,
                numero_item ?? string.Empty,
                quantidade ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty
            );
        }

        /// <summary>
        /// Função utilizada para concluir uma venda aberta. Ao chamar esta função e os retornos forem 0 ou > 1,
        /// a venda é concluída com sucesso.
        /// </summary>
        public int eVenda_Fechar(
            string inf_complementar,
            string inf_adicionais_fisco,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Closes the sale with the complementary information and the tax-authority information
            // strings, replacing nulls with empty strings. The returned int is the only result of
            // this call; the key and protocol can be read afterwards through
            // rObterResultadoEmissao or the rVenda queries.
            return _eVenda_Fechar(
                handleEmissor,
                inf_complementar ?? string.Empty,
                inf_adicionais_fisco ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty
            );
        }

        /// <summary>
        /// This is the public form of the numbering void call. The Out attribute on these managed
        /// parameters is metadata only: byte arrays are reference types, so the native code fills
        /// the very arrays the caller passed. The caller must therefore allocate them beforehand.
        /// None of the strings here is null-substituted.
        /// </summary>
        public int eVenda_Inutilizar(
            string cnpj,
            string serie,
            string numero,
            string motivo,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] protocolo,
            [Out] byte[] descricao,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            string reservado1,
            string reservado2,
            string reservado3
        )
        {
            // Arguments pass straight through in declaration order. After the call returns, the
            // five arrays hold raw bytes, and turning them into text is left to the caller.
            return _eVenda_Inutilizar(
                handleEmissor,
                cnpj,
                serie,
                numero,
                motivo,
                situacaoOperacao,
                protocolo,
                descricao,
                codigoErro,
                descricaoErro,
                reservado1,
                reservado2,
                reservado3
            );
        }

        /// <summary>
        /// Cancels a sale by its key with a reason. Like eVenda_Inutilizar, it needs pre-allocated
        /// output arrays and all three reserved strings, which have no defaults.
        /// </summary>
        public int eVenda_Cancelar(
            string chave,
            string motivo,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] protocolo,
            [Out] byte[] descricao,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            string reservado1,
            string reservado2,
            string reservado3
        )
        {
            // Forwards every argument unchanged. A null chave or motivo reaches the marshaller as
            // null, because this forwarder skips the null-to-empty step.
            return _eVenda_Cancelar(
                handleEmissor,
                chave,
                motivo,
                situacaoOperacao,
                protocolo,
                descricao,
                codigoErro,
                descricaoErro,
                reservado1,
                reservado2,
                reservado3
            );
        }

        /// <summary>
        /// Cancela a última venda emitida/impressa.
        /// </summary>
        public int eVenda_CancelarUltimaVenda(string justificativa)
        {
            // Sends only the justification. The target sale is chosen on the native side, not by
            // anything this object stores.
            return _eVenda_CancelarUltimaVenda(handleEmissor, justificativa ?? string.Empty);
        }

        /// <summary>
        /// Imprime a última NFCe.
        /// </summary>
        public int iVenda_ImprimirUltimaVenda()
        {
            // Takes no arguments besides the handle. Which sale counts as the last one is tracked
            // outside this wrapper.
            return _iVenda_ImprimirUltimaVenda(handleEmissor);
        }

        /// <summary>
        /// Efetua a reimpressão de uma NFCe.
        ///
        /// <code>
        /// notafiscalDisplay.reimprimir(
        ///     "", //cpf ou cnpj do Emitente
        ///     "55", //Modelo
        ///     "1", //Série
        ///     "1", //Número da Nota
        ///     "Titulo=1x20:OBS:2x30:,," //Linhas Variáveis a serem impressas no topo do cupom
        /// );
        /// </code>
        /// </summary>
        public int iVenda_Reimprimir(string cnpj, string modelo, string serie, string numero, string paramentrosComando)
        {
            // Reprints by CNPJ, model, series and number, all sent as text, plus
            // paramentrosComando. The summary's sample shows that parameter as a colon- and
            // comma-separated string, which is forwarded without parsing. Each value is
            // null-substituted.
            return _iVenda_Reimprimir(
                handleEmissor,
                cnpj ?? string.Empty,
                modelo ?? string.Empty,
                serie ?? string.Empty,
                numero ?? string.Empty,
                paramentrosComando ?? string.Empty
            );
        }

        /// <summary>
        /// This is the public form of the full configuration. Its eleventh parameter, ordemEmissao,
        /// lands in the native slot the extern calls reservado1, because binding is by position:
        /// cnpj is first after the handle, caminhoLogoContribuinte tenth and ordemEmissao eleventh.
        /// The remaining reserved parameters are numbered from 2 so the total stays at 30.
        /// </summary>
        public int sConfigurar(
            string cnpj,
            string tipoAmbiente,
            string serie,
            string modelo,
            string naturezaOperacao,
            string tipoImpressora,
            string qtdCaracteresLinhaImpressao,
            string portaComunicacaoImpressao,
            string imprimirLogoNFCe,
            string caminhoLogoContribuinte,
            string ordemEmissao,
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = "",
            string reservado10 = "",
            string reservado11 = "",
            string reservado12 = "",
            string reservado13 = "",
            string reservado14 = "",
            string reservado15 = "",
            string reservado16 = "",
            string reservado17 = "",
            string reservado18 = "",
            string reservado19 = "",
            string reservado20 = ""
        )
        {
            // Applies the null-to-empty step to all thirty strings, so the unused reserved fields
            // reach the native code as empty strings rather than null pointers.
            return _sConfigurar(
                handleEmissor,
                cnpj ?? string.Empty,
                tipoAmbiente ?? string.Empty,
                serie ?? string.Empty,
                modelo ?? string.Empty,
                naturezaOperacao ?? string.Empty,
                tipoImpressora ?? string.Empty,
                qtdCaracteresLinhaImpressao ?? string.Empty,
                portaComunicacaoImpressao ?? string.Empty,
                imprimirLogoNFCe ?? string.Empty,
                caminhoLogoContribuinte ?? string.Empty,
                ordemEmissao ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty,
                reservado10 ?? string.Empty,
                reservado11 ?? string.Empty,
                reservado12 ?? string.Empty,
                reservado13 ?? string.Empty,
                reservado14 ?? string.Empty,
                reservado15 ?? string.Empty,
                reservado16 ?? string.Empty,
                reservado17 ?? string.Empty,
                reservado18 ?? string.Empty,
                reservado19 ?? string.Empty,
                reservado20 ?? string.Empty
            );
        }

        /// <summary>
        /// This is the emission-only configuration. As in sConfigurar, ordemEmissao sits in the
        /// sixth position, the slot the extern calls reservado1. The reserved numbering starts at 2
        /// to keep the count at fourteen strings.
        /// </summary>
        public int sConfigurar_Emissao(
            string cnpj,
            string tipoAmbiente,
            string serie,
            string modelo,
            string naturezaOperacao,
            string ordemEmissao,
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = ""
        )
        {
            // Each value is null-substituted and sent in order. The native function sees
            // ordemEmissao only through its position.
            return _sConfigurar_Emissao(
                handleEmissor,
                cnpj ?? string.Empty,
                tipoAmbiente ?? string.Empty,
                serie ?? string.Empty,
                modelo ?? string.Empty,
                naturezaOperacao ?? string.Empty,
                ordemEmissao ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty
            );
        }

        /// <summary>
        /// This is the printer-only configuration. Unlike the emission call it has no renamed slot,
        /// so reservado1 to reservado9 match the extern one to one.
        /// </summary>
        public int sConfigurar_Impressora(
            string tipoImpressora,
            string qtdCaracteresLinhaImpressao,
            string portaComunicacaoImpressao,
            string imprimirLogoNFCe,
            string caminhoLogoContribuinte,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = "",
            string reservado6 = "",
            string reservado7 = "",
            string reservado8 = "",
            string reservado9 = ""
        )
        {
            // Null-substitutes the five printer fields and the nine reserved strings before the
            // native call.
            return _sConfigurar_Impressora(
                handleEmissor,
                tipoImpressora ?? string.Empty,
                qtdCaracteresLinhaImpressao ?? string.Empty,
                portaComunicacaoImpressao ?? string.Empty,
                imprimirLogoNFCe ?? string.Empty,
                caminhoLogoContribuinte ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty,
                reservado6 ?? string.Empty,
                reservado7 ?? string.Empty,
                reservado8 ?? string.Empty,
                reservado9 ?? string.Empty
            );
        }

        /// <summary>
        /// Takes the two ISSQN codes and five optional reserved strings, which default to empty.
        /// </summary>
        public int sConfigurarSAT(
            string cRegTribISSQN,
            string indRatISSQN,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Each value is null-substituted and sent in declaration order after the handle.
            return _sConfigurarSAT(
                handleEmissor,
                cRegTribISSQN ?? string.Empty,
                indRatISSQN ?? string.Empty,
                reservado1 ?? string.Empty,
                reservado2 ?? string.Empty,
                reservado3 ?? string.Empty,
                reservado4 ?? string.Empty,
                reservado5 ?? string.Empty
            );
        }

        /// <summary>
        /// Marked Obsolete, so callers are warned at build time, but the method still forwards to
        /// the native call. It reads one field named by campo, with cultureInfo passed as text for
        /// the native side to interpret.
        /// </summary>
        [Obsolete]
        public int rObterValor(string campo, string cultureInfo, [Out] byte[] valor)
        {
            // The capacity sent is the managed array's length, so a 256-byte array yields
            // maxSizeValor 256. A null valor throws NullReferenceException on valor.Length before
            // the native call is made.
            return _rObterValor(handleEmissor, campo ?? string.Empty, cultureInfo ?? string.Empty, valor, Convert.ToUInt32(valor.Length));
        }

        public int rObterValor_ResultadoUltimaVenda(
            [Out] byte[] situacao,
            [Out] byte[] chave,
            [Out] byte[] protocolo,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            [Out] byte[] podeReutilizarNumero
        )
        {
            return -1;
        }

        /// <summary>
        /// The public name differs from the entry point: this method calls _cReenviarEmail.
        /// Reserved strings default to empty here, but none of the arguments is null-substituted.
        /// </summary>
        public int cNFCe_ReenviarEmail(
            string chave,
            string destinatariosXml,
            string destinatariosDanfe,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Forwards in declaration order, so destinatariosXml is the second string the native
            // side receives and destinatariosDanfe the third.
            return _cReenviarEmail(
                handleEmissor,
                chave,
                destinatariosXml,
                destinatariosDanfe,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5
            );
        }

        /// <summary>
        /// Returns the results for a sale through eight caller-allocated arrays. The parameter
        /// order here puts digVal and urlQrCode before chave, which differs from the rVenda
        /// queries, so argument positions cannot be copied between them.
        /// </summary>
        public int rObterResultadoEmissao(
            string identificadorVenda,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] status,
            [Out] byte[] digVal,
            [Out] byte[] urlQrCode,
            [Out] byte[] chave,
            [Out] byte[] protocolo,
            [Out] byte[] erroCodigo,
            [Out] byte[] erroDescricao
        )
        {
            // identificadorVenda is passed as given, without null substitution. The return value
            // is the native status and is separate from what lands in the arrays.
            return _rObterResultadoEmissao(
                handleEmissor,
                identificadorVenda,
                situacaoOperacao,
                status,
                digVal,
                urlQrCode,
                chave,
                protocolo,
                erroCodigo,
                erroDescricao
            );
        }

        /// <summary>
        /// Returns only the native int; no buffer or key comes back from this call.
        /// </summary>
        public int rObterSituacao(string identificadorVenda)
        {
            // identificadorVenda is forwarded without null substitution.
            return _rObterSituacao(handleEmissor, identificadorVenda);
        }

        /// <summary>
        /// Consults a sale by access key. The caller must allocate all eight arrays before the call
        /// and reads podeReutilizarNumero from its array afterwards.
        /// </summary>
        public int rVenda_ConsultarPorChave(
            string chave,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] status,
            [Out] byte[] protocolo,
            [Out] byte[] digVal,
            [Out] byte[] urlConsulta,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            [Out] byte[] podeReutilizarNumero,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // The five reserved strings default to empty and are forwarded with the rest, all
            // without null substitution.
            return _rVenda_ConsultarPorChave(
                handleEmissor,
                chave,
                situacaoOperacao,
                status,
                protocolo,
                digVal,
                urlConsulta,
                codigoErro,
                descricaoErro,
                podeReutilizarNumero,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5
            );
        }

        /// <summary>
        /// Returns the same outputs as the by-key query, with the key itself added as the first
        /// array, and looks the sale up by the caller's identifier.
        /// </summary>
        public int rVenda_ConsultarPorIdentificador(
            string identificador,
            [Out] byte[] chave,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] status,
            [Out] byte[] protocolo,
            [Out] byte[] digVal,
            [Out] byte[] urlConsulta,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            [Out] byte[] podeReutilizarNumero,
            string reservado1 = "",
            string reservado2 = "",
            string reservado3 = "",
            string reservado4 = "",
            string reservado5 = ""
        )
        {
            // Arguments pass in declaration order with no null substitution, and the key comes
            // back in the first array.
            return _rVenda_ConsultarPorIdentificador(
                handleEmissor,
                identificador,
                chave,
                situacaoOperacao,
                status,
                protocolo,
                digVal,
                urlConsulta,
                codigoErro,
                descricaoErro,
                podeReutilizarNumero,
                reservado1,
                reservado2,
                reservado3,
                reservado4
            );
        }

        /// <summary>
        /// Reports the status of the latest emission through nine output arrays, with no input key.
        /// The five reserved strings have no defaults here.
        /// </summary>
        public int rVenda_StatusUltimaEmissao(
            [Out] byte[] chave,
            [Out] byte[] situacaoOperacao,
            [Out] byte[] status,
            [Out] byte[] protocolo,
            [Out] byte[] digval,
            [Out] byte[] urlConsulta,
            [Out] byte[] codigoErro,
            [Out] byte[] descricaoErro,
            [Out] byte[] podeReutilizarNumero,
            string reservado1,
            string reservado2,
            string reservado3,
            string reservado4,
            string reservado5
        )
        {
            // Forwards every argument unchanged. The key of the latest emission comes back in the
            // first array.
            return _rVenda_StatusUltimaEmissao(
                handleEmissor,
                chave,
                situacaoOperacao,
                status,
                protocolo,
                digval,
                urlConsulta,
                codigoErro,
                descricaoErro,
                podeReutilizarNumero,
                reservado1,
                reservado2,
                reservado3,
                reservado4,
                reservado5
            );
        }
    }
}
