using System;
using System.Collections.Generic;
using System.Linq;
using static Belririx.Core.Dominio.Funcoes;

namespace NotaConsumidor.ComunicacaoSefaz.Comunicacao
{
    public static class CodigosRespostaSefaz
    {
        /// <summary>
        /// Text that is empty, null or not an integer counts as false, so the text overloads never
        /// throw on a bad code.
        /// </summary>
        private static bool VerificarCodigo(string codigo, Funcao<bool, int> metodoVerificarCodigo)
        {
            int cStat;
            return int.TryParse(codigo, out cStat) && metodoVerificarCodigo(cStat);
        }

        public static class Lote
        {
            /// <summary>
            /// These delegates let the text overloads reuse the int? checks through
            /// VerificarCodigo.
            /// </summary>
            private static readonly Funcao<bool, int> _processadoComSucesso = codigo => ProcessadoComSucesso(codigo);

            private static readonly Funcao<bool, int> _emProcessamento = codigo => EmProcessamento(codigo);

            private static readonly Funcao<bool, int> _naoLocalizado = codigo => NaoLocalizado(codigo);

            private static readonly Funcao<bool, int> _sefazParalizada = codigo => SefazParalizada(codigo);

            private static readonly Funcao<bool, int> _cnpjRequisitanteComProblemas = codigo => CnpjRequisitanteComProblemas(codigo);

            private static readonly Funcao<bool, int> _erroNaoCatalogado = codigo => ErroNaoCatalogado(codigo);

            /// <summary>
            /// Exibi a mensagem de sucesso de processamento do lote
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de sucesso</returns>
            public static bool ProcessadoComSucesso(int? codigo)
            {
                return codigo == 104;
            }

            /// <summary>
            /// Verifica se o código corresponde a um sucesso em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde a um sucesso ou não do metodo</returns>
            public static bool ProcessadoComSucesso(string codigo)
            {
                return VerificarCodigo(codigo, _processadoComSucesso);
            }

            /// <summary>
            /// Exibi a mensagem de sucesso de processamento em andamento do lote
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de processamento em andamento</returns>
            public static bool EmProcessamento(int? codigo)
            {
                return codigo == 105;
            }

            /// <summary>
            /// Verifica se o código corresponde a um processamento de lote em andamento em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde a um sucesso ou não do metodo</returns>
            public static bool EmProcessamento(string codigo)
            {
                return VerificarCodigo(codigo, _emProcessamento);
            }

            /// <summary>
            /// Exibi a mensagem de Lote não localizado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de Lote não localizado</returns>
            public static bool NaoLocalizado(int? codigo)
            {
                return codigo == 106;
            }

            /// <summary>
            /// Verifica se o código corresponde a um Lote não localizado em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool NaoLocalizado(string codigo)
            {
                return VerificarCodigo(codigo, _naoLocalizado);
            }

            /// <summary>
            /// Exibi a mensagem de Sefaz está temporariamente paralizada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de parelização do envio</returns>
            public static bool SefazParalizada(int? codigo)
            {
                // Both 108 and 109 count as a paused service, so callers treat them the same.
                return codigo == 108 || codigo == 109;
            }

            /// <summary>
            /// Verifica o código paralização em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool SefazParalizada(string codigo)
            {
                return VerificarCodigo(codigo, _sefazParalizada);
            }

            /// <summary>
            /// Exibi a mensagem caso o CNPJ do requisitante tenha problemas
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de algum problema com o cnpj na mensagem enviada</returns>
            public static bool CnpjRequisitanteComProblemas(int? codigo)
            {
                // Either of the two codes means a problem with the requester's CNPJ.
                return codigo == 223 || codigo == 248;
            }

            /// <summary>
            /// Exibi a mensagem caso o CPF/CNPJ do requisitante tenha problemas em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool CnpjRequisitanteComProblemas(string codigo)
            {
                return VerificarCodigo(codigo, _cnpjRequisitanteComProblemas);
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(int? codigo)
            {
                return codigo == 999;
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(string codigo)
            {
                return VerificarCodigo(codigo, _erroNaoCatalogado);
            }
        }

        public static class LoteEventoFiscal
        {
            /// <summary>
            /// Event batches use a different success code from note batches (128 here, against 104
            /// in Lote).
            /// </summary>
            private static readonly Funcao<bool, int> _processadoComSucessso = codigo => ProcessadoComSucesso(codigo);

            /// <summary>
            /// Exibi a mensagem de sucesso de processamento do lote
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de sucesso</returns>
            public static bool ProcessadoComSucesso(int? codigo)
            {
                return codigo == 128;
            }

            /// <summary>
            /// Exibi a mensagem de sucesso de processamento do lote
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz em Texto</param>
            /// <returns>True caso o codigo seja o de sucesso</returns>
            public static bool ProcessadoComSucesso(string codigo)
            {
                return VerificarCodigo(codigo, _processadoComSucessso);
            }
        }

        public static class Nota
        {
            private static readonly Funcao<bool, int> _rejeitadaDuplicidade = codigo => RejeitadaDuplicidade(codigo);

            private static readonly Funcao<bool, int> _rejeitadaDuplicidadeMesmaChave = codigo => RejeitadaDuplicidadeMesmaChaveAcesso(codigo);

            private static readonly Funcao<bool, int> _rejeitadaDuplicidadeDiferencaChave = codigo => RejeitadaDuplicidadeDiferencaChaveAcesso(codigo);

            private static readonly Funcao<bool, int> _autorizada = codigo => Autorizada(codigo);

            private static readonly Funcao<bool, int> _denegada = codigo => Denegada(codigo);

            private static readonly Funcao<bool, int> _rejeitadaChaveAcesso = codigo => RejeitadaChaveAcesso(codigo);

            private static readonly Funcao<bool, int> _rejeitadaCancelada = codigo => EstaCancelada(codigo);

            private static readonly Funcao<bool, int> _erroNaoCatalogado = codigo => ErroNaoCatalogado(codigo);

            private static readonly Funcao<bool, int> _falhaReconhecimentoDoCertificado = codigo => FalhaReconhecimentoDoCertificado(codigo);

            private static readonly Funcao<bool, int> _naoLocalizada = codigo => NaoLocalizada(codigo);

            private static readonly Funcao<bool, int> _sefazParalizada = codigo => SefazParalizada(codigo);

            /// <summary>
            /// Exibi a mensagem de duplicidade da nota enviada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de duplicidade de nf-e</returns>
            public static bool RejeitadaDuplicidade(int? codigo)
            {
                // True for both duplicate codes, with the same access key (204) or a different one
                // (539); use the specific methods to tell them apart.
                return RejeitadaDuplicidadeMesmaChaveAcesso(codigo) || RejeitadaDuplicidadeDiferencaChaveAcesso(codigo);
            }

            /// <summary>
            /// Verifica se o código corresponde à duplicidade do NFe em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool RejeitadaDuplicidade(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadaDuplicidade);
            }

            /// <summary>
            /// Exibi a mensagem de duplicidade da nota enviada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de duplicidade de nf-e</returns>
            public static bool RejeitadaDuplicidadeMesmaChaveAcesso(int? codigo)
            {
                return codigo == 204;
            }

            /// <summary>
            /// Verifica se o código corresponde à duplicidade da chave de acesso em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool RejeitadaDuplicidadeMesmaChaveAcesso(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadaDuplicidadeMesmaChave);
            }

            /// <summary>
            /// Exibi a mensagem de duplicidade da nota enviada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de duplicidade de nf-e</returns>
            public static bool RejeitadaDuplicidadeDiferencaChaveAcesso(int? codigo)
            {
                return codigo == 539;
            }

            /// <summary>
            /// Verifica se o código corresponde à duplicidade mas com a chave de acesso diferen te em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool RejeitadaDuplicidadeDiferencaChaveAcesso(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadaDuplicidadeDiferencaChave);
            }

            /// <summary>
            /// Exibi a mensagem de nota autorizada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de nota autorizada</returns>
            public static bool Autorizada(int? codigo)
            {
                // 100 and 150 both count as authorised.
                return codigo == 100 || codigo == 150;
            }

            /// <summary>
            /// Verifica o código de autorizado em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde a uma autorização ou não</returns>
            public static bool Autorizada(string codigo)
            {
                return VerificarCodigo(codigo, _autorizada);
            }

            /// <summary>
            /// Exibi a mensagem caso a nota ou a inscrição esteja interduta
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de algum problema com a inscrição no sefaz</returns>
            public static bool Denegada(int? codigo)
            {
                // Any of the three codes counts as a denial.
                return codigo == 110 || codigo == 301 || codigo == 302;
            }

            /// <summary>
            /// Verificar o código de denegada em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool Denegada(string codigo)
            {
                return VerificarCodigo(codigo, _denegada);
            }

            /// <summary>
            /// Exibi a mensagem caso a nota tenha sido rejeitada por erro na chave de acesso
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de rejeição pela chave de acesso</returns>
            public static bool RejeitadaChaveAcesso(int? codigo)
            {
                return codigo == 502;
            }

            /// <summary>
            /// Verificar se o código indica rejeição pela chave de acesso em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool RejeitadaChaveAcesso(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadaChaveAcesso);
            }

            /// <summary>
            /// Takes a plain int and has no text overload, unlike the other checks; 218 is a
            /// different code from EstaCancelada's 101.
            /// </summary>
            public static bool JaEstaCancelada(int codigo)
            {
                return codigo == 218;
            }

            /// <summary>
            /// Exibi a mensagem de nota cancelada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de nota cancelada</returns>
            public static bool EstaCancelada(int? codigo)
            {
                return codigo == 101;
            }

            /// <summary>
            /// Verificar se o código indica nota cancelada em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool EstaCancelada(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadaCancelada);
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(int? codigo)
            {
                return codigo == 999;
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado em Texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(string codigo)
            {
                return VerificarCodigo(codigo, _erroNaoCatalogado);
            }

            /// <summary>
            /// Exibi a mensagem caso tenha dado falha no reconhecimento do certificado digital
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de falha no reconhecimento do certificado</returns>
            public static bool FalhaReconhecimentoDoCertificado(int? codigo)
            {
                // A null code is not in the list, so it returns false.
                return new List<int?> { 202, 213, 290 }.Contains(codigo);
            }

            /// <summary>
            /// Verifica se o código indica falha no reconhecimento de certificado em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool FalhaReconhecimentoDoCertificado(string codigo)
            {
                return VerificarCodigo(codigo, _falhaReconhecimentoDoCertificado);
            }

            /// <summary>
            /// Exibi a mensagem quando não encontra a nota na sefaz
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de nota não localizada</returns>
            public static bool NaoLocalizada(int? codigo)
            {
                return codigo == 217;
            }

            /// <summary>
            /// Verifica se o código indica que a nota não foi localizada em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool NaoLocalizada(string codigo)
            {
                return VerificarCodigo(codigo, _naoLocalizada);
            }

            /// <summary>
            /// Exibi a mensagem de que o SEFAZ está paralizado momentaneamente
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de bloqueio momentaneo</returns>
            public static bool SefazParalizada(int? codigo)
            {
                return codigo == 108 || codigo == 109;
            }

            /// <summary>
            /// Verifica se o código indica a paralização momentânea em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool SefazParalizada(string codigo)
            {
                return VerificarCodigo(codigo, _sefazParalizada);
            }
        }

        /// <summary>
        /// Results of number-range voiding requests.
        /// </summary>
        public static class Inutilizacao
        {
            private static readonly Funcao<bool, int> _homologada = codigo => Homologada(codigo);

            private static readonly Funcao<bool, int> _numeroJaInutilizado = codigo => NumeroJaInutilizado(codigo);

            /// <summary>
            /// Exibi a mensagem de sucesso de numeração inutilizada
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de sucesso Homologado</returns>
            public static bool Homologada(int? codigo)
            {
                return codigo == 102;
            }

            /// <summary>
            /// Verifica se o código do retorno da inutilização indica homologação em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool Homologada(string codigo)
            {
                return VerificarCodigo(codigo, _homologada);
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(int? codigo)
            {
                // No text overload exists for this check in this class.
                return codigo == 999;
            }

            /// <summary>
            /// Exibi a mensagem caso o número da NFC-e já tenha sido inutilizado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de número já inutilizado</returns>
            public static bool NumeroJaInutilizado(int? codigo)
            {
                return codigo == 563;
            }

            /// <summary>
            /// Verifica se o código indica que o número já foi inutilizado em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool NumeroJaInutilizado(string codigo)
            {
                return VerificarCodigo(codigo, _numeroJaInutilizado);
            }
        }

        /// <summary>
        /// Results of fiscal events.
        /// </summary>
        public static class EventoFiscal
        {
            private static readonly Funcao<bool, int> _homogolado = codigo => Homologado(codigo);

            private static readonly Funcao<bool, int> _duplicidadeDeEvento = codigo => DuplicidadeDeEvento(codigo);

            private static readonly Funcao<bool, int> _rejeitadoForaDoPrazo = codigo => RejeitadoForaDoPrazo(codigo);

            /// <summary>
            /// Exibi a mensagem de Evento registrado, vinculado ou não a NFC-e
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de evento homologado</returns>
            public static bool Homologado(int? codigo)
            {
                // An event counts as registered for codes 135, 155 or 136, whether it was linked
                // to the note or not and whether or not it was late.
                return VinculadoANFe(codigo) || VinculadoForaDoPrazo(codigo) || NaoVinculadoANFe(codigo);
            }

            /// <summary>
            /// Verifica se o código indica que o evento foi homologado em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool Homologado(string codigo)
            {
                return VerificarCodigo(codigo, _homogolado);
            }

            /// <summary>
            /// Exibi a mensagem de que EPEC já havia sido autorizado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de EPEC já autorizado</returns>
            public static bool EPECAutorizado(int? codigo)
            {
                // 124 is not among the codes counted by Homologado, and no text overload exists.
                return codigo == 124;
            }

            /// <summary>
            /// Exibi a mensagem de Evento registrado e vinculado a NFC-e
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de evento vinculado a NFC-e</returns>
            public static bool VinculadoANFe(int? codigo)
            {
                return codigo == 135;
            }

            /// <summary>
            /// Exibi a mensagem de Evento registrado, mas não vinculado a NFC-e por algum motivo
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de evento não vinculado a NFC-e</returns>
            public static bool NaoVinculadoANFe(int? codigo)
            {
                return codigo == 136;
            }

            /// <summary>
            /// Exibi a mensagem de Evento registrado e vinculado a NFC-e, porém fora do prazo
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de evento vinculado a NFC-e por prazo perdido</returns>
            public static bool VinculadoForaDoPrazo(int? codigo)
            {
                return codigo == 155;
            }

            /// <summary>
            /// Exibi a mensagem caso dê algum erro não catalogado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool ErroNaoCatalogado(int? codigo)
            {
                return codigo == 999;
            }

            /// <summary>
            /// Exibi a mensagem de duplicidade do evento enviado
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True se o evento já havia sido enviado e existe duplicidade</returns>
            public static bool DuplicidadeDeEvento(int? codigo)
            {
                return codigo == 573;
            }

            /// <summary>
            /// Verifica se o código do retorno indica duplicdade de evento em texto
            /// </summary>
            /// <param name="codigo">O código do retorno da Sefaz em Texto</param>
            /// <returns>Bool se o código corresponde ou não</returns>
            public static bool DuplicidadeDeEvento(string codigo)
            {
                return VerificarCodigo(codigo, _duplicidadeDeEvento);
            }

            /// <summary>
            /// Exibi a mensagem quando o evento foi rejeitado por estar fora do prazo
            /// </summary>
            /// <param name="codigo">Código do retorno da sefaz</param>
            /// <returns>True caso o codigo seja o de evento rejeitado por estar fora do prazo</returns>
            public static bool RejeitadoForaDoPrazo(int? codigo)
            {
                return codigo == 501;
            }

            /// <summary>
            /// Text form of the 501 check; unparsable text returns false.
            /// </summary>
            public static bool RejeitadoForaDoPrazo(string codigo)
            {
                return VerificarCodigo(codigo, _rejeitadoForaDoPrazo);
            }
        }
    }
}
