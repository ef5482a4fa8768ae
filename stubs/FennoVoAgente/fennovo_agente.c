/*
 * Stand-in for the native FennoVo agent `fennovo_agente.dll` (a vendor program that cannot be had), built
 * as libfennovo_agente.so for FennoVo.WrapperDotNet under Mono. It exports every function the wrapper's
 * [DllImport]s name, with the same parameters, and does the plainest working thing: the handle from
 * sInicializarEmissor holds the configuration, the open sale (its items, in memory) and the notes "emitted"
 * by eVenda_Fechar / eNFe_Fechar / nfce_emitir. No SEFAZ, printer or e-mail is reached: a note is authorized
 * locally (status 100, key built from the configuration, protocol and digest from counters), cancelling
 * gives 101, voiding a number 102, printing and e-mail only answer.
 * Return codes: 0 = done, -1 = refused (no open sale/item, unknown key or identifier, buffer too small).
 * Out buffers are written as NUL-terminated text: "0"/"-1" for the operation, the status as digits,
 * "0"/"1" for "may reuse the number". Buffers the wrapper passes without a size must hold 64 bytes
 * (URL: 513, descriptions: 256). Amounts are text with '.' or ','; discount/surcharge types are not read.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define S const char *
#define B char *
#define R2 S r1, S r2
#define R3 R2, S r3
#define R4 R3, S r4
#define R5 R4, S r5
#define R6 R5, S r6
#define R7 R6, S r7
#define R8 R7, S r8
#define R9 R8, S r9
#define R10 R9, S r10
#define R20 R10, S r11, S r12, S r13, S r14, S r15, S r16, S r17, S r18, S r19, S r20

#define MAX_ITENS 500
#define MAX_NOTAS 1000
#define CODIGO_UF "23"

typedef struct {
    int situacao_operacao;
    struct { int status; char protocolo_sefaz[16]; char url_consulta[513]; char dig_val[29]; char chave[45]; char det[513]; } dados;
    struct { int codigo; int pode_reutilizar_numero; char det[513]; } erro;
} EmissorRetorno;

typedef struct { char codigo[61]; char descricao[121]; double quantidade, valor_unitario, desconto, acrescimo; } Item;

typedef struct { char identificador[61]; char chave[45]; char protocolo[16]; char dig_val[29]; int status; double total; } Nota;

typedef struct {
    char porta[16], cnpj[15], tipo_ambiente[2], serie[4], modelo[3];
    int venda_aberta;                     /* 0, 65 (eVenda_Abrir) or 55 (eNFe_Abrir) */
    char identificador[61];
    Item itens[MAX_ITENS];
    int n_itens;
    Nota notas[MAX_NOTAS];
    int n_notas;
    unsigned numero, protocolos;
} Emissor;

static const char *txt(S s) { return s ? s : ""; }

static void copiar(char *destino, size_t tamanho, S origem)
{
    snprintf(destino, tamanho, "%s", txt(origem));
}

static void escrever(B buffer, S valor)
{
    if (buffer) strcpy(buffer, valor);
}

/* "12,50" or "12.50" -> 12.5, whatever the process locale */
static double valor(S texto)
{
    double v = 0, escala = 0;
    int negativo = 0;
    for (S p = txt(texto); *p; p++) {
        if (*p == '-') negativo = 1;
        else if (*p == ',' || *p == '.') escala = 1;
        else if (*p >= '0' && *p <= '9') {
            if (escala) { escala /= 10; v += (*p - '0') * escala; }
            else v = v * 10 + (*p - '0');
        }
    }
    return negativo ? -v : v;
}

static Item *item(Emissor *e, S numero_item)
{
    int n = atoi(txt(numero_item));
    return (e->venda_aberta && n >= 1 && n <= e->n_itens) ? &e->itens[n - 1] : NULL;
}

static int com_item(Emissor *e) { return e->venda_aberta && e->n_itens > 0 ? 0 : -1; }
static int com_venda(Emissor *e) { return e->venda_aberta ? 0 : -1; }

static int novo_item(Emissor *e, S codigo, S descricao)
{
    if (!e->venda_aberta || e->n_itens == MAX_ITENS) return -1;
    Item *i = &e->itens[e->n_itens++];
    memset(i, 0, sizeof *i);
    copiar(i->codigo, sizeof i->codigo, codigo);
    copiar(i->descricao, sizeof i->descricao, descricao);
    return 0;
}

static int preco(Emissor *e, S quantidade, S valor_unitario, S acrescimo, S desconto)
{
    if (com_item(e)) return -1;
    Item *i = &e->itens[e->n_itens - 1];
    i->quantidade = valor(quantidade);
    i->valor_unitario = valor(valor_unitario);
    i->acrescimo = valor(acrescimo);
    i->desconto = valor(desconto);
    return 0;
}

static int abrir(Emissor *e, int modelo, S identificador)
{
    e->venda_aberta = modelo;
    e->n_itens = 0;
    copiar(e->identificador, sizeof e->identificador, identificador);
    return 0;
}

static void novo_protocolo(Emissor *e, char *saida)
{
    char texto[64];
    time_t agora = time(NULL);
    snprintf(texto, sizeof texto, "1%s%02u%010u", CODIGO_UF, (unsigned)localtime(&agora)->tm_year % 100, ++e->protocolos);
    memcpy(saida, texto, 16);
}

/* base64 of 20 bytes drawn from the key: 28 characters, the size of a SHA-1 DigestValue */
static void digest(const char *chave, char *saida)
{
    static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    unsigned char bytes[21] = { 0 };
    uint64_t h = 1469598103934665603ULL;
    for (int i = 0; i < 20; i++) {
        for (const char *p = chave; *p; p++) h = (h ^ (unsigned char)*p) * 1099511628211ULL;
        bytes[i] = (unsigned char)(h >> 24);
    }
    for (int i = 0, j = 0; i < 21; i += 3) {
        unsigned v = (bytes[i] << 16) | (bytes[i + 1] << 8) | bytes[i + 2];
        saida[j++] = b64[(v >> 18) & 63];
        saida[j++] = b64[(v >> 12) & 63];
        saida[j++] = i + 1 < 20 ? b64[(v >> 6) & 63] : '=';
        saida[j++] = i + 2 < 20 ? b64[v & 63] : '=';
    }
    saida[28] = '\0';
}

static Nota *emitir(Emissor *e, int modelo, S identificador, double total)
{
    if (e->n_notas == MAX_NOTAS) return NULL;
    Nota *n = &e->notas[e->n_notas++];
    time_t agora = time(NULL);
    struct tm *t = localtime(&agora);
    char texto[128];
    unsigned numero = ++e->numero % 100000000;
    int soma = 0, peso = 2;

    memset(n, 0, sizeof *n);
    copiar(n->identificador, sizeof n->identificador, identificador);
    /* cUF AAMM CNPJ mod serie nNF tpEmis cNF, then the mod-11 check digit */
    snprintf(texto, sizeof texto, "%s%02u%02u%014llu%02u%03u%09u1%08u", CODIGO_UF, (unsigned)t->tm_year % 100,
             (unsigned)t->tm_mon + 1, strtoull(e->cnpj, NULL, 10) % 100000000000000ULL, (unsigned)modelo % 100,
             (unsigned)atoi(e->serie) % 1000, numero, numero);
    memcpy(n->chave, texto, 43);
    for (int i = 42; i >= 0; i--) {
        soma += (n->chave[i] - '0') * peso;
        peso = peso == 9 ? 2 : peso + 1;
    }
    n->chave[43] = (char)('0' + (soma % 11 < 2 ? 0 : 11 - soma % 11));
    n->chave[44] = '\0';
    novo_protocolo(e, n->protocolo);
    digest(n->chave, n->dig_val);
    n->status = 100;
    n->total = total;
    return n;
}

static int fechar(Emissor *e)
{
    double total = 0;
    if (com_item(e)) return -1;
    for (int i = 0; i < e->n_itens; i++) {
        Item *it = &e->itens[i];
        total += it->quantidade * it->valor_unitario + it->acrescimo - it->desconto;
    }
    Nota *n = emitir(e, e->venda_aberta, e->identificador, total);
    e->venda_aberta = 0;
    return n ? 0 : -1;
}

static Nota *por_chave(Emissor *e, S chave)
{
    for (int i = e->n_notas - 1; i >= 0; i--)
        if (strcmp(e->notas[i].chave, txt(chave)) == 0) return &e->notas[i];
    return NULL;
}

static Nota *por_identificador(Emissor *e, S identificador)
{
    for (int i = e->n_notas - 1; i >= 0; i--)
        if (strcmp(e->notas[i].identificador, txt(identificador)) == 0) return &e->notas[i];
    return NULL;
}

static void url(Emissor *e, Nota *n, char *saida, size_t tamanho)
{
    snprintf(saida, tamanho, "http://127.0.0.1:%s/nfce/consulta?p=%s|2|%s", e->porta, n->chave, e->tipo_ambiente);
}

/* Fills whichever result buffers a query passes (NULL = not asked); a note not found gives -1. */
static int resultado(Emissor *e, Nota *n, B chave, B situacao, B status, B protocolo, B dig_val, B url_consulta,
                     B codigo_erro, B descricao_erro, B pode_reutilizar)
{
    char texto[513];
    if (!n) {
        escrever(situacao, "-1");
        escrever(status, "0");
        escrever(codigo_erro, "217");
        escrever(descricao_erro, "Nota nao encontrada");
        escrever(pode_reutilizar, "1");
        return -1;
    }
    escrever(chave, n->chave);
    escrever(situacao, "0");
    snprintf(texto, sizeof texto, "%d", n->status);
    escrever(status, texto);
    escrever(protocolo, n->protocolo);
    escrever(dig_val, n->dig_val);
    url(e, n, texto, sizeof texto);
    escrever(url_consulta, texto);
    escrever(codigo_erro, "0");
    escrever(descricao_erro, "");
    escrever(pode_reutilizar, "0");
    return 0;
}

static int cancelar(Emissor *e, Nota *n, B situacao, B protocolo, B descricao, B codigo_erro, B descricao_erro)
{
    if (!n || n->status != 100) {
        escrever(situacao, "-1");
        escrever(codigo_erro, n ? "218" : "217");
        escrever(descricao_erro, n ? "Nota ja cancelada" : "Nota nao encontrada");
        return -1;
    }
    n->status = 101;
    novo_protocolo(e, n->protocolo);
    escrever(situacao, "0");
    escrever(protocolo, n->protocolo);
    escrever(descricao, "Cancelamento de NF-e homologado");
    escrever(codigo_erro, "0");
    escrever(descricao_erro, "");
    return 0;
}

static int inutilizar(Emissor *e, B situacao, B protocolo, B descricao, B codigo_erro, B descricao_erro)
{
    char texto[16];
    novo_protocolo(e, texto);
    escrever(situacao, "0");
    escrever(protocolo, texto);
    escrever(descricao, "Inutilizacao de numero homologado");
    escrever(codigo_erro, "0");
    escrever(descricao_erro, "");
    return 0;
}

/* Agent */

void *sInicializarEmissor(S porta, R3)
{
    Emissor *e = calloc(1, sizeof(Emissor));
    if (!e) return NULL;
    copiar(e->porta, sizeof e->porta, porta);
    strcpy(e->cnpj, "0");
    strcpy(e->tipo_ambiente, "2");
    strcpy(e->serie, "1");
    strcpy(e->modelo, "65");
    return e;
}

int sFinalizarEmissor(Emissor *e) { free(e); return 0; }

int sConfigurar_Emissao(Emissor *e, S cnpj, S tipoAmbiente, S serie, S modelo, S naturezaOperacao, R9)
{
    if (*txt(cnpj)) copiar(e->cnpj, sizeof e->cnpj, cnpj);
    if (*txt(tipoAmbiente)) copiar(e->tipo_ambiente, sizeof e->tipo_ambiente, tipoAmbiente);
    if (*txt(serie)) copiar(e->serie, sizeof e->serie, serie);
    if (*txt(modelo)) copiar(e->modelo, sizeof e->modelo, modelo);
    return 0;
}

int sConfigurar(Emissor *e, S cnpj, S tipoAmbiente, S serie, S modelo, S naturezaOperacao, S tipoImpressora,
                S qtdCaracteresLinhaImpressao, S portaComunicacaoImpressao, S imprimirLogoNFCe, S caminhoLogoContribuinte, R20)
{
    return sConfigurar_Emissao(e, cnpj, tipoAmbiente, serie, modelo, naturezaOperacao, r1, r2, r3, r4, r5, r6, r7, r8, r9);
}

int sConfigurar_Impressora(Emissor *e, S tipoImpressora, S qtdCaracteresLinhaImpressao, S portaComunicacaoImpressao, S imprimirLogoNFCe, S caminhoLogoContribuinte, R9) { return 0; }
int sConfigurarSAT(Emissor *e, S cRegTribISSQN, S indRatISSQN, R5) { return 0; }

/* NFC-e as whole text */

void *nfce_alocar_retorno(void) { return calloc(1, sizeof(EmissorRetorno)); }
int nfce_liberar_retorno(EmissorRetorno *retorno) { free(retorno); return 0; }

int nfce_emitir(Emissor *e, S nfce, uint32_t len, EmissorRetorno *emissorRetorno)
{
    Nota *n = len > 0 && *txt(nfce) ? emitir(e, atoi(e->modelo), "", 0) : NULL;
    memset(emissorRetorno, 0, sizeof *emissorRetorno);
    if (!n) {
        emissorRetorno->situacao_operacao = -1;
        emissorRetorno->erro.codigo = 1;
        emissorRetorno->erro.pode_reutilizar_numero = 1;
        copiar(emissorRetorno->erro.det, sizeof emissorRetorno->erro.det, "NFC-e vazia");
        return -1;
    }
    emissorRetorno->dados.status = n->status;
    copiar(emissorRetorno->dados.protocolo_sefaz, sizeof emissorRetorno->dados.protocolo_sefaz, n->protocolo);
    url(e, n, emissorRetorno->dados.url_consulta, sizeof emissorRetorno->dados.url_consulta);
    copiar(emissorRetorno->dados.dig_val, sizeof emissorRetorno->dados.dig_val, n->dig_val);
    copiar(emissorRetorno->dados.chave, sizeof emissorRetorno->dados.chave, n->chave);
    copiar(emissorRetorno->dados.det, sizeof emissorRetorno->dados.det, "Autorizado o uso da NF-e");
    return 0;
}

int nfce_nao_utilizada(Emissor *e, int64_t cnpj, int serie, int numero, S str, uint32_t len) { return 0; }

/* NFC-e sale, field by field */

int eVenda_Abrir(Emissor *e, S identificador, R10) { return abrir(e, 65, identificador); }

int eVenda_Item(Emissor *e, S codigo, S descricao, S cEAN, S unidadeMedida, S quantidade, S valorUnitario, S cEANTrib,
                S unidadeMedidaTributavel, S quantidadeTributavel, S valorUnitarioTributavel, S tipoDescontoAcrescimo,
                S valorAcrescimo, S valorDesconto, S arredondaTrunca, S ncm, S cfop, S informacaoAdicional, S cstIcms,
                S origemProduto, S csosn, S percentualReducBCICMS, S aliquotaICMS, S aliquotaCreditoICMSSN, R20)
{
    return novo_item(e, codigo, descricao) ? -1 : preco(e, quantidade, valorUnitario, valorAcrescimo, valorDesconto);
}

int eVenda_ItemProduto(Emissor *e, S codigo, S descricao, S cEAN, S ncm, S cfop, S informacaoAdicional, R7) { return novo_item(e, codigo, descricao); }

int eVenda_ItemPreco(Emissor *e, S unidadeMedida, S quantidade, S valorUnitario, S tipoDescontoAcrescimo, S valorAcrescimo, S valorDesconto, S arredondaTrunca, R7)
{
    return preco(e, quantidade, valorUnitario, valorAcrescimo, valorDesconto);
}

int eVenda_ItemICMS(Emissor *e, S cstIcms, S origemProduto, S percentualReducBCICMS, S aliquotaICMS, R10) { return com_item(e); }
int eVenda_ItemICMSSN(Emissor *e, S csosn, S origemProduto, S percentualReducBCICMS, S aliquotaICMS, S aliquotaCreditoICMSSN, R9) { return com_item(e); }
int eVenda_ItemICMSST(Emissor *e, S cst, S origemProduto, S modalizade_bc, S valor_bc_icmsst, S valor_icmsst, S percentual_icmsst, S percentual_mvast,
                      S percentual_reduc_bc_st, S valor_bc_retido, S valor_icms_retido, S valor_bc_dest, S valor_icms_dest, R2) { return com_item(e); }
int eVenda_ItemPISAliq(Emissor *e, S cst, S valor_pis, S percentual_pis, S valor_bc, R6) { return com_item(e); }
int eVenda_ItemPISQuantidade(Emissor *e, S cst, S valor_pis, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemPISNaoTributavel(Emissor *e, S cst, R6) { return com_item(e); }
int eVenda_ItemPISOutros(Emissor *e, S cst, S valor_pis, S percentual_pis, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemPISST(Emissor *e, S valor_pis, S percentual_pis, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemCOFINSAliq(Emissor *e, S cst, S valor_cofins, S percentual_cofins, S valor_bc, R6) { return com_item(e); }
int eVenda_ItemCOFINSQuantidade(Emissor *e, S cst, S valor_cofins, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemCOFINSNaoTributavel(Emissor *e, S cst, R6) { return com_item(e); }
int eVenda_ItemCOFINSOutros(Emissor *e, S cst, S valor_cofins, S percentual_cofins, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemCOFINSST(Emissor *e, S valor_cofins, S percentual_cofins, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eVenda_ItemTributavel(Emissor *e, S cEANTrib, S unidadeMedidaTributavel, S quantidadeTributavel, S valorUnitarioTributavel, R10) { return com_item(e); }

int eVenda_Pagamento(Emissor *e, S tipo_pagamento, S valor_pagamento, S card_cnpj, S card_tp_band, S card_cAut, R5) { return com_venda(e); }
int eVenda_Consumidor(Emissor *e, S cpf_cnpj, S nome, S logradouro, S numero, S bairro, S codigoMunicipio, S municipio, S uf, S cep,
                      S codigoPais, S pais, S fone, S indIEDest, S ie, S isuf, S im, S email, R5) { return com_venda(e); }
int eVenda_ConsumidorIdentidade(Emissor *e, S cpf_cnpj, S nome, S indIEDest, S ie, S isuf, S im, S email, R7) { return com_venda(e); }
int eVenda_ConsumidorEndereco(Emissor *e, S logradouro, S numero, S bairro, S codigoMunicipio, S municipio, S uf, S cep, S codigoPais, S pais, S fone, R4) { return com_venda(e); }

int eVenda_AcrescimoItem(Emissor *e, S numero_item, S tipo_acrescimo, S valor_acrescimo, R2)
{
    Item *i = item(e, numero_item);
    if (!i) return -1;
    i->acrescimo = valor(valor_acrescimo);
    return 0;
}

int eVenda_DescontoItem(Emissor *e, S numero_item, S tipo_desconto, S valor_desconto, R2)
{
    Item *i = item(e, numero_item);
    if (!i) return -1;
    i->desconto = valor(valor_desconto);
    return 0;
}

int eVenda_CancelarItem(Emissor *e, S numero_item, R2)
{
    Item *i = item(e, numero_item);
    if (!i) return -1;
    i->quantidade = 0;
    i->acrescimo = i->desconto = 0;
    return 0;
}

int eVenda_CancelarItemParcial(Emissor *e, S numero_item, S quantidade, R2)
{
    Item *i = item(e, numero_item);
    if (!i || valor(quantidade) > i->quantidade) return -1;
    i->quantidade -= valor(quantidade);
    return 0;
}

int eVenda_Fechar(Emissor *e, S inf_complementar, S inf_adicionais_fisco, R5) { return fechar(e); }

int eVenda_Inutilizar(Emissor *e, S cnpj, S serie, S numero, S motivo, B situacaoOperacao, B protocolo, B descricao, B codigoErro, B descricaoErro, R3)
{
    return inutilizar(e, situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro);
}

int eVenda_Cancelar(Emissor *e, S chave, S motivo, B situacaoOperacao, B protocolo, B descricao, B codigoErro, B descricaoErro, R3)
{
    return cancelar(e, por_chave(e, chave), situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro);
}

int eVenda_CancelarUltimaVenda(Emissor *e, S justificativa)
{
    return cancelar(e, e->n_notas ? &e->notas[e->n_notas - 1] : NULL, NULL, NULL, NULL, NULL, NULL);
}

/* Printing and e-mail: no printer or mail server behind the stand-in */

int iVenda_ImprimirUltimaVenda(Emissor *e) { return e->n_notas ? 0 : -1; }
int iVenda_Reimprimir(Emissor *e, S cnpj, S modelo, S serie, S numero, S paramentrosComando) { return 0; }
int cReenviarEmail(Emissor *e, S chave, S destinatariosXml, S destinatariosDanfe, R5) { return por_chave(e, chave) ? 0 : -1; }
int cNFe_ReenviarEmail(Emissor *e, S chave, S destinatariosXml, S destinatariosDanfe, R5) { return por_chave(e, chave) ? 0 : -1; }

/* Queries */

int rObterValor(Emissor *e, S campo, S cultureInfo, B valor, uint32_t maxSizeValor)
{
    char texto[64];
    Nota *n = e->n_notas ? &e->notas[e->n_notas - 1] : NULL;
    if (!n) return -1;
    if (strcmp(txt(campo), "chave") == 0) copiar(texto, sizeof texto, n->chave);
    else if (strcmp(txt(campo), "protocolo") == 0) copiar(texto, sizeof texto, n->protocolo);
    else if (strcmp(txt(campo), "status") == 0) snprintf(texto, sizeof texto, "%d", n->status);
    else if (strcmp(txt(campo), "valor_total") == 0) {
        long long centavos = (long long)(n->total * 100 + (n->total < 0 ? -0.5 : 0.5));
        snprintf(texto, sizeof texto, "%lld%c%02lld", centavos / 100, strncmp(txt(cultureInfo), "pt", 2) == 0 ? ',' : '.', llabs(centavos % 100));
    }
    else return -1;
    if (!valor || strlen(texto) + 1 > maxSizeValor) return -1;
    strcpy(valor, texto);
    return 0;
}

int rObterResultadoEmissao(Emissor *e, S identificadorVenda, B situacaoOperacao, B status, B digVal, B urlQrCode, B chave, B protocolo, B erroCodigo, B erroDescricao)
{
    return resultado(e, por_identificador(e, identificadorVenda), chave, situacaoOperacao, status, protocolo, digVal, urlQrCode, erroCodigo, erroDescricao, NULL);
}

int rObterSituacao(Emissor *e, S identificadorVenda)
{
    Nota *n = por_identificador(e, identificadorVenda);
    return n ? n->status : -1;
}

int rVenda_ConsultarPorChave(Emissor *e, S chave, B situacaoOperacao, B status, B protocolo, B digVal, B urlConsulta, B codigoErro, B descricaoErro, B podeReutilizarNumero, R5)
{
    return resultado(e, por_chave(e, chave), NULL, situacaoOperacao, status, protocolo, digVal, urlConsulta, codigoErro, descricaoErro, podeReutilizarNumero);
}

int rVenda_ConsultarPorIdentificador(Emissor *e, S identificador, B chave, B situacaoOperacao, B status, B protocolo, B digVal, B urlConsulta, B codigoErro, B descricaoErro, B podeReutilizarNumero, R4)
{
    return resultado(e, por_identificador(e, identificador), chave, situacaoOperacao, status, protocolo, digVal, urlConsulta, codigoErro, descricaoErro, podeReutilizarNumero);
}

int rVenda_StatusUltimaEmissao(Emissor *e, B chave, B situacaoOperacao, B status, B protocolo, B digval, B urlConsulta, B codigoErro, B descricaoErro, B podeReutilizarNumero, R5)
{
    return resultado(e, e->n_notas ? &e->notas[e->n_notas - 1] : NULL, chave, situacaoOperacao, status, protocolo, digval, urlConsulta, codigoErro, descricaoErro, podeReutilizarNumero);
}

/* NF-e (model 55), field by field */

int eNFe_Abrir(Emissor *e, S identificador, S idDest, S tpEmis, S finNFe, S indFinal, S indPres, S naturezaOperacao, S indPag, S tpNFe, R5) { return abrir(e, 55, identificador); }
int eNFe_DataHora(Emissor *e, S data_emissao, S data_entrada_saida, R3) { return com_venda(e); }
int eNFe_Consumidor(Emissor *e, S cpf_cnpj, S idEstrangeiro, S nome, S logradouro, S numero, S bairro, S codigoMunicipio, S municipio, S uf, S cep,
                    S codigoPais, S pais, S fone, S indIEDest, S ie, S isuf, S im, S email, R5) { return com_venda(e); }
int eNFe_ConsumidorIdentidade(Emissor *e, S cpf_cnpj, S idEstrangeiro, S nome, S indIEDest, S ie, S isuf, S im, S email, R6) { return com_venda(e); }
int eNFe_ConsumidorEndereco(Emissor *e, S logradouro, S numero, S bairro, S codigoMunicipio, S municipio, S uf, S cep, S codigoPais, S pais, S fone, R4) { return com_venda(e); }
int eNFe_Transportador(Emissor *e, S modFrete, S transporta_cpf_cnpj, S transporta_nome, S transporta_ie, S transporta_endereco, S transporta_municipio,
                       S transporta_uf, S retTransp_vServ, S retTransp_vBCRet, S retTransp_pICMSRet, S retTransp_vICMSRet, S retTransp_cfop,
                       S retTransp_cMunFG, S veicTransp_placa, S veicTransp_uf, S veicTransp_rntc, S vagao, S balsa, R10) { return com_venda(e); }
int eNFe_TransportadorIdentidade(Emissor *e, S modFrete, S transporta_cpf_cnpj, S transporta_nome, S transporta_ie, S vagao, S balsa, R8) { return com_venda(e); }
int eNFe_TransportadorEndereco(Emissor *e, S transporta_endereco, S transporta_municipio, S transporta_uf, R10) { return com_venda(e); }
int eNFe_TransportadorRetTransp(Emissor *e, S retTransp_vServ, S retTransp_vBCRet, S retTransp_pICMSRet, S retTransp_vICMSRet, S retTransp_cfop, S retTransp_cMunFG, R8) { return com_venda(e); }
int eNFe_TransportadorVeicTransp(Emissor *e, S veicTransp_placa, S veicTransp_uf, S veicTransp_rntc, R5) { return com_venda(e); }

int eNFe_ItemProduto(Emissor *e, S codigo, S descricao, S cEAN, S ncm, S cfop, S informacaoAdicional, S ex_TIPI, R6) { return novo_item(e, codigo, descricao); }

int eNFe_ItemPreco(Emissor *e, S unidadeMedida, S quantidade, S valorUnitario, S tipoDescontoAcrescimo, S valorAcrescimo, S valorDesconto, S arredondaTrunca, S valorFrete, S valorSeguro, R5)
{
    return preco(e, quantidade, valorUnitario, valorAcrescimo, valorDesconto);
}

int eNFe_ItemTributavel(Emissor *e, S cEANTrib, S unidadeMedidaTributavel, S quantidadeTributavel, S valorUnitarioTributavel, R10) { return com_item(e); }
int eNFe_ItemICMSNormal(Emissor *e, S cst, S origem_produto, S modalizade_bc, S valor_bc_icms, S valor_icms, S percentual_icms, S percentual_reducao_bc, R7) { return com_item(e); }
int eNFe_ItemICMSST(Emissor *e, S cst, S origem_produto, S modalizade_bc, S valor_bc_icmsst, S valor_icmsst, S percentual_icmsst, S percentual_mvast,
                    S percentual_reduc_bc_st, S valor_bc_retido, S valor_icms_retido, S valor_bc_dest, S valor_icms_dest, R2) { return com_item(e); }
int eNFe_ItemICMSSN(Emissor *e, S csosn, S origem_produto, S percentual_credito_sn, S valor_credito_icms_sn, S valor_icms, S percentual_icms, S percentual_reducao_bc, R7) { return com_item(e); }
int eNFe_ItemICMSDif(Emissor *e, S percentual_dif, S valor_icms_dif, S valor_icms_operacao, R7) { return com_item(e); }
int eNFe_ItemPISAliq(Emissor *e, S cst, S valor_pis, S percentual_pis, S valor_bc, R6) { return com_item(e); }
int eNFe_ItemPISQuantidade(Emissor *e, S cst, S valor_pis, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eNFe_ItemPISNaoTributavel(Emissor *e, S cst, R6) { return com_item(e); }
int eNFe_ItemPISOutros(Emissor *e, S cst, S valor_pis, S percentual_pis, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eNFe_ItemPISST(Emissor *e, S valor_pis, S percentual_pis, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eNFe_ItemCOFINSAliq(Emissor *e, S cst, S valor_cofins, S percentual_cofins, S valor_bc, R6) { return com_item(e); }
int eNFe_ItemCOFINSQuantidade(Emissor *e, S cst, S valor_cofins, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eNFe_ItemCOFINSNaoTributavel(Emissor *e, S cst, R6) { return com_item(e); }
int eNFe_ItemCOFINSOutros(Emissor *e, S cst, S valor_cofins, S percentual_cofins, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }
int eNFe_ItemCOFINSST(Emissor *e, S valor_cofins, S percentual_cofins, S valor_bc, S quantidade_bc_prod, S valor_aliquota_prod, R6) { return com_item(e); }

int eNFe_Volume(Emissor *e, S esp, S marca, S qVol, S nVol, S pesoBruto, S pesoLiquito, R5) { return com_venda(e); }
int eNFe_Entrega(Emissor *e, S cpf_cnpj, S logradouro, S numero, S complemento, S bairro, S codigoMunicipio, S municipio, S uf, R5) { return com_venda(e); }
int eNFe_Retirada(Emissor *e, S cpf_cnpj, S logradouro, S numero, S complemento, S bairro, S codigoMunicipio, S municipio, S uf, R5) { return com_venda(e); }
int eNFe_ReferenciarNFe(Emissor *e, S chave, R3) { return com_venda(e); }
int eNFe_ReferenciarCTe(Emissor *e, S chave, R3) { return com_venda(e); }
int eNFe_ReferenciarNF(Emissor *e, S aamm, S cnpj, S cUF, S mod, S nNF, S serie, R3) { return com_venda(e); }
int eNFe_ReferenciarNFP(Emissor *e, S aamm, S cpf_cnpj, S cUF, S mod, S nNF, S serie, S inscricaoEstadual, R3) { return com_venda(e); }
int eNFe_ReferenciarECF(Emissor *e, S mod, S numeroECF, S numeroCOO, R3) { return com_venda(e); }
int eNFe_Duplicata(Emissor *e, S numero_duplitaca, S valor_duplitata, S data_vencimento, R6) { return com_venda(e); }
int eNFe_Fatura(Emissor *e, S numero_fatura, S valor_original, S valor_desconto, S valor_liquido, R6) { return com_venda(e); }

int eNFe_Fechar(Emissor *e, S inf_complementar, S inf_adicionais_fisco, R5) { return fechar(e); }

int eNFe_Inutilizar(Emissor *e, S cnpj, S serie, S numero, S motivo, B situacaoOperacao, B protocolo, B descricao, B codigoErro, B descricaoErro, R3)
{
    return inutilizar(e, situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro);
}

int eNFe_Cancelar(Emissor *e, S chave, S motivo, B situacaoOperacao, B protocolo, B descricao, B codigoErro, B descricaoErro, R3)
{
    return cancelar(e, por_chave(e, chave), situacaoOperacao, protocolo, descricao, codigoErro, descricaoErro);
}

int rNFe_ConsultarPorChave(Emissor *e, S chave, B situacaoOperacao, B status, B protocolo, B digVal, B codigoErro, B descricaoErro, B podeReabrirVenda, R5)
{
    return resultado(e, por_chave(e, chave), NULL, situacaoOperacao, status, protocolo, digVal, NULL, codigoErro, descricaoErro, podeReabrirVenda);
}

int rNFe_ConsultarPorIdentificador(Emissor *e, S identificador, B chave, B situacaoOperacao, B status, B protocolo, B digVal, B codigoErro, B descricaoErro, B podeReabrirVenda, R5)
{
    return resultado(e, por_identificador(e, identificador), chave, situacaoOperacao, status, protocolo, digVal, NULL, codigoErro, descricaoErro, podeReabrirVenda);
}

int rNFe_StatusUltimaEmissao(Emissor *e, B chave, B situacaoOperacao, B status, B protocolo, B digval, B codigoErro, B descricaoErro, B podeReabrirVenda, R5)
{
    return resultado(e, e->n_notas ? &e->notas[e->n_notas - 1] : NULL, chave, situacaoOperacao, status, protocolo, digval, NULL, codigoErro, descricaoErro, podeReabrirVenda);
}
