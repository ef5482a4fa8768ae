/*
 * Builds IErroSistemaBelririx values, each pairing a fixed numeric code with a Portuguese
 * description and, where given, a correction hint or the causing exception. Every method is a
 * static factory that formats its arguments into the text with string.Format and passes the result
 * to one of the ErroSistemaBelririx constructors. The constructor chosen decides whether Correcao
 * or Excecao is filled. Exception classes such as RemetenteEmailNaoInformadoException call these
 * methods and pass the result to their base constructor. The methods from 30048 on return the
 * concrete ErroSistemaBelririx type.
 */
using System;
using System.Data.Common;

namespace Belririx.Core.Erro
{
    /// <summary>
    /// Builds the numbered Belririx Commons errors. Codes must stay inside 30001 to 30999, the
    /// BelririxCommons range, and each code belongs to one method, so a new error takes the next
    /// unused number rather than reusing one.
    /// </summary>
    public class ErroBelririxCommonsFactory
    {
        /// <summary>
        /// Error 30001 takes no arguments; its correction tells the caller to make De smaller than
        /// Ate.
        /// </summary>
        public static IErroSistemaBelririx DefinicaoFaixaErro()
        {
            return new ErroSistemaBelririx(30001, "A definição de faixa de erro está incorreta",
                "Defina o valor do campo 'De' menor do que o valor do campo 'Ate'");
        }

        /// <summary>
        /// Error 30002; the argument is the range text produced by
        /// FaixaErroSistemaBelririx.ToString, for example "de 30001 até 30999 para o Belririx
        /// Commons".
        /// </summary>
        public static IErroSistemaBelririx CodigoErroForaDaFaixa(string faixaCodigoErro)
        {
            // The range text lands after "faixa " in the correction, giving "Informe o código de
            // erro entre a faixa de 30001 até 30999 para o Belririx Commons".
            return new ErroSistemaBelririx(30002, "O código de erro informado está fora da faixa",
                string.Format("Informe o código de erro entre a faixa {0}", faixaCodigoErro));
        }

        public static IErroSistemaBelririx ErroNaSerializacao(Exception exception, string typeName)
        {
            // With typeName "Pedido" the description reads "Ocorreu um erro ao serializar o objeto
            // do tipo Pedido"; a null or empty typeName ends the text at "objeto".
            var descricao = string.Format("Ocorreu um erro ao serializar o objeto{0}",
                (!string.IsNullOrEmpty(typeName) ? " do tipo " + typeName : string.Empty));
            // The four-argument constructor keeps both the fixed correction and the exception, so
            // ToString prints all four parts.
            return new ErroSistemaBelririx(30003, descricao,
                "Verifique o InnerException para mais detalhes de como corrigir o problema", exception);
        }

        public static IErroSistemaBelririx Deserializacao(string tipoObjeto, Exception excecao)
        {
            // Uses the (code, description, exception) constructor, so this error has no correction
            // text; the exception fills Excecao and ExcecaoString.
            return new ErroSistemaBelririx(30004, string.Format("Não é possível converter o XML para um tipo {0}", tipoObjeto), excecao);
        }

        public static IErroSistemaBelririx ConteudoParaDeserializacaoInvalido(string conteudo, string mensagemDeErroExcecao)
        {
            // Index {0} appears twice, so Environment.NewLine separates the description, the error
            // message and the rejected content, which is embedded in full.
            return new ErroSistemaBelririx(30005,
              string.Format("O conteúdo para deserialização, não corresponde a uma estrutura de XML.{0}Erro: {1}{0}Conteúdo: {2}", Environment.NewLine, mensagemDeErroExcecao, conteudo),
              "Verifique o conteúdo informado, e certifique-se que corresponde a uma estrutura de XML válida.");
        }

        public static IErroSistemaBelririx XmlInvalido(string conteudo)
        {
            // Embeds the whole rejected content in the description and adds a fixed correction.
            return new ErroSistemaBelririx(30006, string.Format("O conteúdo não corresponde a uma estrutura de XML. Conteúdo: {0}", conteudo),
                "Informe uma estrutura de um XML válido");
        }

        public static IErroSistemaBelririx AssemblyNaoEncontrado(string caminhoCompletoAssembly)
        {
            // The assembly path is placed in the description; the correction is fixed text.
            return new ErroSistemaBelririx(30007, string.Format("O assembly {0} não foi encontrado.", caminhoCompletoAssembly),
                "Informe um caminho válido para o assembly.");
        }

        public static IErroSistemaBelririx RemetenteEmailNaoInformado()
        {
            // string.Format has no placeholders here, so it returns its literal text unchanged.
            return new ErroSistemaBelririx(30008, string.Format("O email do remente não foi informado."), "Informe um email de remetente.");
        }

        public static IErroSistemaBelririx AssinaturaDigitalInvalida(string xml)
        {
            // Description-only error: the two-argument constructor leaves Correcao and Excecao
            // unset, so ToString prints just the code and description, here with the whole XML.
            return new ErroSistemaBelririx(30009, string.Format("Assinatura digital inválida do XML: {0}", xml));
        }

        public static IErroSistemaBelririx ArquivoDllDeConexaoBancoNaoEncontradoException(string arquivoDll)
        {
            // Another description-only error, with the requested DLL name appended at the end of
            // the message.
            return new ErroSistemaBelririx(30010,
                string.Format("O arquivo DLL de conexão com o banco de dados não foi encontrado no diretório raiz da instalação do serviço. Arquivo DLL solicitado: {0}", arquivoDll));
        }

        public static IErroSistemaBelririx NoXmlNaoEncontradoException(string xPathDoNo)
        {
            // The XPath of the missing node is embedded, and no correction is set.
            return new ErroSistemaBelririx(30011,
                string.Format("O nó especificado no caminho {0} não foi encontrado no xml.", xPathDoNo));
        }

        public static IErroSistemaBelririx PrintServiceNomeImpressoraNaoInformada(string identificacaoDocumentoSendoImpresso)
        {
            // The document identifier goes in the description, while the correction offers two
            // remedies: a printer name in the document or a default printer in PrintService.
            return new ErroSistemaBelririx(30012,
              string.Format("Nome da impressora não informada para a solicitação de impressão do documento ID: {0}", identificacaoDocumentoSendoImpresso),
              "Informe o nome da impressora no corpo do documento solicitado ou configure uma impressora padrão no PrintService");
        }

        public static IErroSistemaBelririx ImpressoraInexistenteInvalida(string nomeImpressora)
        {
            // The printer name is wrapped in single quotes in the description.
            return new ErroSistemaBelririx(30013,
              string.Format("A impressora informada '{0}' não esta acessível ou não é válida", nomeImpressora),
              "Informe o nome de uma impressora válida e verifique se a impressora esta acessível");
        }

        public static IErroSistemaBelririx PrintServicePortaImpressoraSerial()
        {
            // Takes no argument; string.Format only returns its literal text here.
            return new ErroSistemaBelririx(30014,
              string.Format("Não foi informado a porta de comunicação com a impressora serial"),
              "Informe a porta de comunicação com a impressora");
        }

        public static IErroSistemaBelririx FalhaNaExecucaoDeUmSQLNativo(string comando, DbException dbException)
        {
            // Keeps the DbException as Excecao, so its text also lands in ExcecaoString; the
            // failed SQL command is quoted in the description.
            return new ErroSistemaBelririx(30015,
                string.Format("Houve um problema ao executar o comando SQL '{0}' nativamente", comando),
                "Corrija o comando SQL e execute novamente.", dbException);
        }

        public static IErroSistemaBelririx ResponsavelPorExecucaoSQLNativoInvalidoOuInexistente(string responsavelExecucao)
        {
            // The requested executor name is quoted in the description, and the correction
            // suggests reinstalling it.
            return new ErroSistemaBelririx(30016,
                string.Format("Não foi possível localizar o responsável pela execução de comandos SQL Nativos solicitado: '{0}'. Talvez ele não esteja instalado", responsavelExecucao),
                "Talvez a reinstalação do responsável pela execução resolva o problema");
        }

        public static IErroSistemaBelririx StringConexaoDoSQLNativoInvalida(string stringConexao)
        {
            // The full connection string is placed between quotes in the description.
            return new ErroSistemaBelririx(30017,
                string.Format("A string de conexão '{0}' é inválida.", stringConexao),
                "Corrija a string de conexão e tente novamente.");
        }

        public static IErroSistemaBelririx BancoDeDadosParaSQLNativosInexistenteOuIndisponivel(string responsavelExecucao, string stringDeConexao)
        {
            // {0} takes stringDeConexao and {1} takes responsavelExecucao, so the connection
            // string is quoted first and the executor follows in parentheses.
            return new ErroSistemaBelririx(30018,
                string.Format("O banco de dados indicado por '{0}' ('{1}') é inexistente ou está indisponível", stringDeConexao, responsavelExecucao),
                "Verifique os parâmetros configurados e se o banco de dados está ativo.");
        }

        public static IErroSistemaBelririx ModoExecucaoInvalido(string modoExecucaoString)
        {
            // Quotes the unrecognized execution-mode text for the Native SQL Runner transaction;
            // the correction asks the user to contact support.
            return new ErroSistemaBelririx(30019,
                string.Format("O modo de execução '{0}' para a transação do Native SQL Runner é inválido/desconhecido", modoExecucaoString),
                "Anote esta mensagem e entre em contato com o suporte");
        }

        public static IErroSistemaBelririx TipoDadoParametroStoredProcedureDesconhecido(string tipoDadoInformado, string tiposDadoSuportados)
        {
            // The second argument, the list of supported types, is appended as passed after the
            // rejected type.
            return new ErroSistemaBelririx(30020,
                string.Format("'{0}' desconhecido. Os tipos dos parâmetros são: {1}", tipoDadoInformado, tiposDadoSuportados));
        }

        public static IErroSistemaBelririx ParametroStoredProcedureEsperado(string stringDeProximidade)
        {
            // stringDeProximidade marks where in the procedure text a parameter starting with '@'
            // was expected.
            return new ErroSistemaBelririx(30021, string.Format("Era esperado um parâmetro iniciado com '@' próximo a '{0}'", stringDeProximidade));
        }

        public static IErroSistemaBelririx StoredProcedureVazia()
        {
            // No arguments and no correction, so only code 30022 and the fixed description are
            // set.
            return new ErroSistemaBelririx(30022, string.Format("A stored procedure informada está vazia"));
        }

        public static IErroSistemaBelririx DiretorioNaoEncontrado(string caminhoDiretorio, string descricaoOperacao)
        {
            // The message holds both the directory path and a description of the operation
            // attempted, followed by a fixed correction.
            return new ErroSistemaBelririx(30023, string.Format("O diretório '{0}' não foi encontrado. Operação: {1}", caminhoDiretorio, descricaoOperacao),
                "Informe o caminho de um diretório existente e que possa ser encontrado");
        }

        public static IErroSistemaBelririx FuncionalidadeIndisponivel(string sistema, string nomeDaFuncionalidade)
        {
            // Placeholder {1} appears twice, so the system name shows up in both sentences, while
            // {0} carries the feature name.
            return new ErroSistemaBelririx(30024, string.Format("A funcionalidade '{0}' não está disponível para o '{1}'. Esta funcionalidade está planejada para uma versão futura do '{1}'", nomeDaFuncionalidade, sistema));
        }

        public static IErroSistemaBelririx ConexaoPrintServiceInexistente(string identificadorPrintService)
        {
            // The identifier is formatted into both the description and the correction, and the
            // correction also states a minimum Print Service version.
            return new ErroSistemaBelririx(30025,
                string.Format("Não há conexão pelo Print Service com o Identificador '{0}'", identificadorPrintService),
                string.Format("Verifique se há um Print Service ativo e configurado com o identificador '{0}' e com versão >= 1.0.19", identificadorPrintService));
        }

        public static IErroSistemaBelririx MultiplosRange(string range)
        {
            // The range text is inserted as passed; string.Format prints a null argument as empty
            // text.
            return new ErroSistemaBelririx(30026, string.Format("O valor de intervalo '{0}' informado corresponde a mais de um range.", range));
        }

        public static IErroSistemaBelririx RangeInvalido(string range)
        {
            // Through the ?? fallback, a null range is printed as the word "null", unlike in
            // MultiplosRange.
            return new ErroSistemaBelririx(30027, string.Format("O valor de intervalo '{0}' informado corresponde a um range.", range ?? "null"));
        }

        public static IErroSistemaBelririx Descompactar(Exception exception)
        {
            // Pairs code 30028 with the exception raised during decompression; with no correction,
            // ToString uses the code, description and exception layout.
            return new ErroSistemaBelririx(30028, "Falha ao descompactar o conteúdo", exception);
        }

        public static IErroSistemaBelririx TipoImpressoraNaoSuportada(string tipoImpressora)
        {
            // The printer type is wrapped in parentheses inside the description.
            return new ErroSistemaBelririx(30029, string.Format("Tipo de Impressora ({0}) não suportada", tipoImpressora));
        }

        public static IErroSistemaBelririx PrintServiceEnderecoNaoInformado()
        {
            // Takes no argument; both the description and the correction are fixed strings.
            return new ErroSistemaBelririx(30030, "Não foi informado o endereço do Print Service", "Informe o endereço do PrintService");
        }

        public static IErroSistemaBelririx ArquivoNaoExisteAzure(string uriArquivo)
        {
            // The file URI is quoted in the description, and no correction is given.
            return new ErroSistemaBelririx(30031, string.Format("O arquivo '{0}' não foi localizado no Azure.", uriArquivo));
        }

        public static IErroSistemaBelririx TipoArmazenamentoXmlNaoIdentificado(string descricao)
        {
            // The storage details are appended after the fixed description.
            return new ErroSistemaBelririx(30032,
              string.Format("Tipo de armazenamento de XML não identificado. Informações do armazenamento: {0}", descricao));
        }

        public static IErroSistemaBelririx TipoArmazenamentoNaoConfigurado(string descricaoArmazenamento)
        {
            // The correction says that this storage must be configured when the system starts.
            return new ErroSistemaBelririx(30033, string.Format("O armazenamento '{0}' não está configurado", descricaoArmazenamento),
                "Deve ser configurado na inicialização do sistema");
        }

        public static IErroSistemaBelririx TipoArmazenamentoNaoInicializado(string descricaoArmazenamento)
        {
            // Description only, quoting the storage description.
            return new ErroSistemaBelririx(30034, string.Format("O tipo de armazenamento '{0}' não foi configurado/inicializado", descricaoArmazenamento));
        }

        public static IErroSistemaBelririx ArquivoNaoEncontrado(string caminhoArquivo)
        {
            // Code 30036, with the file path quoted and no correction.
            return new ErroSistemaBelririx(30036, string.Format("O arquivo '{0}' não foi encontrado", caminhoArquivo));
        }

        public static IErroSistemaBelririx TipoArmazenamentoNaoInformado()
        {
            // No arguments; the correction points to configuring the storage type when the service
            // starts.
            return new ErroSistemaBelririx(30037,
                "Não foi informado o tipo de armazenamento de documentos eletrônico a ser utilizado",
                "Configure o tipo de armazenamento na inicialização do serviço");
        }

        public static IErroSistemaBelririx FormatoDeDataHoraInvalida(string dataInformada, string campo)
        {
            // After quoting the value and the field name, the message lists the two accepted
            // date-time patterns, one with an offset ("zzz") and one without.
            return new ErroSistemaBelririx(30038,
                string.Format(
                    "O valor '{0}' para o campo '{1}' não corresponde aos formatos suportados. Os formatos são: 'yyyy-MM-ddTHH:mm:sszzz', 'yyyy-MM-ddTHH:mm:ss'.",
                    dataInformada, campo));
        }

        public static IErroSistemaBelririx XPathInvalido(string xPath, string xml)
        {
            // Quotes both the XPath and the whole XML it was applied to.
            return new ErroSistemaBelririx(30039,
                       string.Format("XPath: '{0}' inválido para o xml: '{1}'.", xPath, xml));
        }

        public static IErroSistemaBelririx CertificadoChavePrivadaInvalida()
        {
            // Fixed description only, with no argument and no correction.
            return new ErroSistemaBelririx(30040, "A chave privada do certificado está inválida");
        }

        public static IErroSistemaBelririx CertificadoNaoLiberadoParaUso(DateTime dataLiberadoParaUso, DateTime dataVencimento)
        {
            // Both dates use the pattern dd/MM/yyyy HH:mm:ss with the pt-BR culture from
            // Constantes, so the text does not depend on the thread's current culture.
            return new ErroSistemaBelririx(30041,
                 string.Format("O certificado não foi liberado para uso. Validade {0} até {1}", dataLiberadoParaUso.ToString("dd/MM/yyyy HH:mm:ss", Constante.Constantes.CulturePtBR),
                   dataVencimento.ToString("dd/MM/yyyy HH:mm:ss", Constante.Constantes.CulturePtBR)),
                   "Informe um certificado válido");
        }

        public static IErroSistemaBelririx CertificadoExpirado(DateTime dataLiberadoParaUso, DateTime dataVencimento)
        {
            // Formats the dates the same way as CertificadoNaoLiberadoParaUso, but with code 30042
            // and a description for an expired certificate.
            return new ErroSistemaBelririx(30042,
                string.Format("O certificado está expirado. Validade {0} até {1}", dataLiberadoParaUso.ToString("dd/MM/yyyy HH:mm:ss", Constante.Constantes.CulturePtBR),
                   dataVencimento.ToString("dd/MM/yyyy HH:mm:ss", Constante.Constantes.CulturePtBR)),
                   "Informe um certificado válido");
        }

        public static IErroSistemaBelririx ComunicadorImpressoraNaoDefinido(string tipoImpressora)
        {
            // The printer type is quoted, and no correction is set.
            return new ErroSistemaBelririx(30043,
                string.Format("Não foi definido o comunicador para o tipo de impressora '{0}'", tipoImpressora));
        }

        public static IErroSistemaBelririx InformacoesAcessoABancoAusenteParaInicializacaoDoNHibernate()
        {
            // Fixed description naming NHibernateSessionBuilder and IInformacoesAcessoABanco;
            // takes no argument and sets no correction.
            return new ErroSistemaBelririx(30044,
                "O NHibernateSessionBuilder precisa de uma instância de IInformacoesAcessoABanco para iniciar o NHibernate");
        }

        /// <summary>
        /// Error 30045; the correction points to Belririx.Config.
        /// </summary>
        public static IErroSistemaBelririx BelririxConfigNaoConfiguradoParaOSistema()
        {
            return new ErroSistemaBelririx(30045,
                "O sistema não teve a configuração de acesso ao banco de dados realizada.",
                "Configure as informações para conexão ao banco de dados no Belririx.Config");
        }

        public static IErroSistemaBelririx AssembliesParaMapeamentoNaoInformado()
        {
            // Fixed description stating that NHibernateSessionBuilder received no assemblies for
            // mapping; no correction is set.
            return new ErroSistemaBelririx(30046,
                "O NHibernateSessionBuilder não teve Assemblies informados para realizar o mapeamento");
        }

        public static IErroSistemaBelririx FactoryKeyNaoConstruidaComNHibernateSessionBuilder(string factoryKey)
        {
            // factoryKey goes through the (code, description, correction) constructor, so it is
            // stored as Correcao and printed after "Correção:" by ToString.
            return new ErroSistemaBelririx(30047,
                "Uma factoryKey (%0) está sendo solicitada, mas não foi inicializada com o NHibernateSessionBuilder",
                factoryKey);
        }

        /// <summary>
        /// Methods 30048 to 30064 cover printer integration. They return the concrete
        /// ErroSistemaBelririx type, and each message starts with the command name.
        /// </summary>
        public static ErroSistemaBelririx IntegracaoImpressoraParametrosInvalidos(string comando, string parametro)
        {
            // Names both the command and the invalid parameter in the description.
            return new ErroSistemaBelririx(30048,
                                           string.Format("Comando {0} - Parâmetro inválido {1}", comando, parametro));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroDeExecucaoDaOperacao(string comando, string parametro)
        {
            // Same layout as 30048: the command first, then the parameter in use when the
            // operation failed.
            return new ErroSistemaBelririx(30049,
                                           string.Format("Comando {0} - Erro na execução da operação - Parâmetro {1}", comando, parametro));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroNaoEsperado(string comando, string parametro)
        {
            // Command and parameter of an unexpected failure, with no correction.
            return new ErroSistemaBelririx(30050, string.Format("Comando {0} - Erro não esperado - Parâmetro {1}", comando, parametro));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroDeComunicacao(string comando)
        {
            // Names only the command whose communication failed.
            return new ErroSistemaBelririx(30051, string.Format("Comando {0} - Erro de comunicação", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroAbrirPortaDeComunicacaoImpressora(string comando)
        {
            // Names only the command that could not open the communication port.
            return new ErroSistemaBelririx(30052, string.Format("Comando {0} - Erro ao abrir a porta de comunicação", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroArquivoInexistente(string comando, string caminho)
        {
            // The missing file's path follows the command text.
            return new ErroSistemaBelririx(30053, string.Format("Comando {0} - Arquivo inexistente {1}", comando, caminho));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroNaLeituraDoArquivo(string comando, string caminho)
        {
            // The path of the file that could not be read follows the command text.
            return new ErroSistemaBelririx(30054, string.Format("Comando {0} - Erro na leitura do arquivo {1}", comando, caminho));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraFabricanteNaoSuportado(string fabricante)
        {
            // The text names the unsupported manufacturer and has no command part.
            return new ErroSistemaBelririx(30055, string.Format("Tipo fabricante {0} não é suportado", fabricante));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraFuncaoNaoEncontradaNaDll(string nomeDaFuncao, string caminhoDll)
        {
            // Names the missing function and the DLL path where it was looked up.
            return new ErroSistemaBelririx(30056, string.Format("Função {0} não foi encontrada na dll {1}", nomeDaFuncao, caminhoDll));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraDllNaoExiste(string caminhoDll)
        {
            // Names only the DLL path.
            return new ErroSistemaBelririx(30057, string.Format("Dll {0} não existe", caminhoDll));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroAoChamarMetodo(string nomeMetodo)
        {
            // Names the method whose call failed.
            return new ErroSistemaBelririx(30058, string.Format("Erro na chamada do método {0}", nomeMetodo));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraIdentificadorInvalido(string comando)
        {
            // Command-only message for an invalid identifier.
            return new ErroSistemaBelririx(30059, string.Format("Comando {0} - Identificador inválido", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraNaoSuportaFuncao(string comando)
        {
            // Command-only message for a function the printer does not support.
            return new ErroSistemaBelririx(30060, string.Format("Comando {0} - Impressora não da suporte a função chamada", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraMemoriaInsuficiente(string comando)
        {
            // Command-only message for insufficient memory on the computer.
            return new ErroSistemaBelririx(30061, string.Format("Comando {0} - Memória insuficiente no computador", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraModeloInvalido(string comando)
        {
            // Command-only message for an invalid printer model name.
            return new ErroSistemaBelririx(30062, string.Format("Comando {0} - Nome modelo da impressora é inválido", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraPortaComunicacaoEstaFechada(string comando)
        {
            // Command-only message for a communication port that is not open.
            return new ErroSistemaBelririx(30063, string.Format("Comando {0} - Porta de comunicação não está aberta", comando));
        }

        public static ErroSistemaBelririx IntegracaoImpressoraErroTamanhoDaImagem(string comando)
        {
            // Command-only message for an invalid image size.
            return new ErroSistemaBelririx(30064, string.Format("Comando {0} - Erro no tamanho da imagem", comando));
        }

        public static ErroSistemaBelririx CertificadoNaoInformadoException()
        {
            // Code 30065 also returns the concrete type, with a correction saying a certificate is
            // needed to sign an XML file.
            return new ErroSistemaBelririx(30065, "Certificado digital não informado",
                "É necessário informar um certificado digital para assinar um arquivo XML");
        }
    }
}
