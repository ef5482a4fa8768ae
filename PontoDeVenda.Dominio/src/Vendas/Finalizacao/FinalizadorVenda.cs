/*
 * Finalizes a point-of-sale sale by emitting its consumer note and recording the outcome on the
 * sale. Finalizar opens one unit of work and loads the sale. It then either resends a note that
 * was emitted in contingency or runs a fresh emission: validate, prepare and save, number,
 * consolidate, emit. On success the XML is stored, the sale is authorized, the coupon is printed
 * and an email is queued. On failure the reason is recorded, and in online-with-contingency mode a
 * duplicate sale is emitted offline. Results reach the caller only through the command object;
 * AtualizarAutorizacao separately applies authorization data received elsewhere.
 */
using System;
using System.Linq;
using System.Reflection;
using Belririx.Repositorios;
using log4net;
using PontoDeVenda.Dominio.CupomFiscal;
using PontoDeVenda.Dominio.CupomFiscal.Termico;
using PontoDeVenda.Dominio.EmissaoNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe.ArmazenamentoNFCe;
using PontoDeVenda.Dominio.EmissaoNFCe.ControleNumeracao;
using PontoDeVenda.Dominio.EmissaoNFCe.Email;
using PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades;
using PontoDeVenda.Dominio.EmissaoNFCe.ModoEmissaoNFCe;
using PontoDeVenda.Dominio.NotaNaoUtilizada;
using PontoDeVenda.Dominio.Vendas.Consolidadores;
using PontoDeVenda.Dominio.Vendas.Duplicadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using PontoDeVenda.Dominio.Vendas.Entidades.Repositorios;
using Varejo.Core.Comandos;
using Varejo.Core.Excecoes;
using Varejo.Horario;

namespace PontoDeVenda.Dominio.Vendas.Finalizacao
{
  /// <summary>
  /// Holds only injected collaborators, so all per-call state lives in the Venda being processed
  /// and in the ComandoFinalizarVenda, which carries the outcome back to the caller.
  /// </summary>
  internal class FinalizadorVenda : IFinalizadorVenda, IAtualizadorVenda
  {
    /// <summary>
    /// The logger is keyed by the declaring type found through reflection, so entries are grouped
    /// under FinalizadorVenda.
    /// </summary>
    private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IRepositorioVendas repositorioVendas;
    private readonly IEmissorNotaConsumidor emissorNotaConsumidor;
    private readonly IGeradorNumeracaoNota geradorNumeracaoNota;
    private readonly IUnitOfWorkFactory unitOfWorkFactory;
    private readonly IRateio rateio;
    private readonly IDuplicadorVenda duplicadorVenda;
    private readonly IArmazenadorNFCe armazenadorNFCe;
    private readonly IFilaEmailAgendadoNFCe filaEmailAgendadoNFCe;
    private readonly IProvedorDataHora provedorDataHora;
    private readonly IConsolidadorItem consolidadorItem;
    private readonly IConsolidadorConsumidor consolidadorConsumidor;
    private readonly IRepositorioMotivoNaoAutorizacao repositorioMotivoNaoAutorizacao;
    private readonly IGeradorCupomFiscalTermico geradorCupomFiscal;
    private readonly IGerenciadorModoEmissao gerenciadorModoEmissao;

    /// <summary>
    /// Dependencies are stored without null checks, so a missing one fails only when the step that
    /// uses it is reached.
    /// </summary>
    public FinalizadorVenda(
      IRepositorioVendas repositorioVendas,
      IEmissorNotaConsumidor emissorNotaConsumidor,
      IGeradorNumeracaoNota geradorNumeracaoNota,
      IUnitOfWorkFactory unitOfWorkFactory,
      IRateio rateio,
      IDuplicadorVenda duplicadorVenda,
      IArmazenadorNFCe armazenadorNFCe,
      IFilaEmailAgendadoNFCe filaEmailAgendadoNFCe,
      IProvedorDataHora provedorDataHora,
      IConsolidadorItem consolidadorItem,
      IConsolidadorConsumidor consolidadorConsumidor,
      IRepositorioMotivoNaoAutorizacao repositorioMotivoNaoAutorizacao,
      IGeradorCupomFiscalTermico geradorCupomFiscal,
      IGerenciadorModoEmissao gerenciadorModoEmissao)
    {
      this.repositorioVendas = repositorioVendas;
      this.emissorNotaConsumidor = emissorNotaConsumidor;
      this.geradorNumeracaoNota = geradorNumeracaoNota;
      this.unitOfWorkFactory = unitOfWorkFactory;
      this.rateio = rateio;
      this.duplicadorVenda = duplicadorVenda;
      this.armazenadorNFCe = armazenadorNFCe;
      this.filaEmailAgendadoNFCe = filaEmailAgendadoNFCe;
      this.provedorDataHora = provedorDataHora;
      this.consolidadorItem = consolidadorItem;
      this.consolidadorConsumidor = consolidadorConsumidor;
      this.repositorioMotivoNaoAutorizacao = repositorioMotivoNaoAutorizacao;
      this.geradorCupomFiscal = geradorCupomFiscal;
      this.gerenciadorModoEmissao = gerenciadorModoEmissao;
    }

    /// <summary>
    /// Every step shares the unit of work created here, but each step makes its own
    /// ExecutarEmTransacao call rather than wrapping the whole method in one transaction.
    /// </summary>
    public void Finalizar(ComandoFinalizarVenda comando)
    {
      using (IUnitOfWork unitOfWork = this.unitOfWorkFactory.Criar())
      {
        Venda venda = this.repositorioVendas.Obter(comando.IdVenda);
        // The resend path needs both the sale's own flag and the current mode being
        // OnlineComContingencia; if the mode has changed, the sale falls through to the normal
        // path and its validation.
        if (venda.DeveReemitirNotaEmitidaEmContingencia() && this.ModoEmissaoComContingencia())
        {
          logger.InfoFormat("Iniciando processo de reenvio de nota emitida em contingência para a venda {0}", (object)venda);
          // Only a sale the user corrected is reconsolidated and re-saved before the resend; here
          // consolidation runs before preparation, the reverse of the normal path.
          if (venda.HouveCorrecaoUsuario())
          {
            ConsolidarInformacoesVenda(venda, comando);
            PrepararVendaParaReenvio(venda, comando.InformacoesAdicionais, unitOfWork);
          }
          ReenviarNotaEmitidaEmContingencia(comando, venda, unitOfWork);
        }
        else
        {
          // Validation runs before anything is written, so a rejected sale leaves no change
          // behind.
          VerificarSeVendaPodeSerFinalizada(venda);
          logger.InfoFormat("Iniciando processo de emissão para a venda {0}", (object)venda);
          PrepararVendaParaEnvioDaNota(venda, comando.InformacoesAdicionais, unitOfWork);

          // In contingency mode the numbering is refreshed on every emission; in plain online mode
          // a note that already has a number keeps it, so a retry reuses the same series and
          // number.
          if (ModoEmissaoComContingencia() || !venda.Nota.Numero.HasValue)
            AtualizarNumeracao(venda, unitOfWork);

          // Consolidation comes after the preparation transaction has saved, so its changes reach
          // the repository only when an outcome handler later saves the sale.
          ConsolidarInformacoesVenda(venda, comando);
          EmitirNotaConsumidor(comando, venda, unitOfWork);
        }
      }
    }

    private void AtualizarNumeracao(Venda venda, IUnitOfWork unitOfWork)
    {
      this.geradorNumeracaoNota.AtualizarNumeracao(venda, unitOfWork);
    }

    /// <summary>
    /// The first check turns a second finalization of a sale already awaiting integration into a
    /// specific business error, before the generic "already finalized" check.
    /// </summary>
    private void VerificarSeVendaPodeSerFinalizada(Venda venda)
    {
      if (venda.Status == StatusVenda.AguardandoIntegracaoNFCe)
        throw new ErroVarejoException(ErrosVarejo.Nota.EmissaoNota.FinalizandoVendaPelaSegundaVez());

      if (!venda.PodeFinalizarNovamente())
        throw new InvalidOperationException(string.Format("A venda com o id {0} já está finalizada.", (object)venda.Id));

      if (venda.Itens.Count == 0)
      {
        throw new ErroVarejoException(ErrosVarejo.Nota.EmissaoNota.FinalizacaoDeVendaSemItens());
      }

      if (venda.Pagamentos.Count == 0)
      {
        throw new ErroVarejoException(ErrosVarejo.Nota.EmissaoNota.FinalizacaoDeVendaSemPagamentos());
      }

      // Payments must cover the total minus any discount, and overpayment is accepted. For
      // example, total 100 with discount 10 passes with payments of 95 and fails with 85.
      decimal valorTotalPagamentos = venda.CalcularValorTotalPagamentos();
      decimal valorTotal = venda.ValorTotal - (venda.ValorDescontoAplicado ?? 0);

      if (valorTotalPagamentos < valorTotal)
      {
        throw new ErroVarejoException(ErrosVarejo.Nota.EmissaoNota.ValorTotalDaVendaDifereDoValorTotalDePagamentos());
      }
    }

    /// <summary>
    /// Each item is reconsolidated, then the consumer. The document and email from the command fill
    /// only empty fields: a sale that already holds a CPF keeps it even if the command brings
    /// another.
    /// </summary>
    private void ConsolidarInformacoesVenda(Venda venda, ComandoFinalizarVenda comando)
    {
      foreach (Item item in venda.Itens)
      {
        this.consolidadorItem.ReconsolidarItem(venda, item);
      }

      this.consolidadorConsumidor.ConsolidarConsumidorNaVenda(venda);

      venda.DocumentoDestacadoNota = venda.DocumentoDestacadoNota ?? comando.CpfCnpj;
      venda.EmailDestacadoNota = venda.EmailDestacadoNota ?? comando.Email;
    }

    /// <summary>
    /// Status change (timestamped with Brasília time), additional information, change value,
    /// discount split and save all happen in one transaction. The change value is re-read from the
    /// repository's payment totals.
    /// </summary>
    private void PrepararVendaParaEnvioDaNota(Venda venda, string informacoesAdicionais, IUnitOfWork unitOfWork)
    {
      unitOfWork.ExecutarEmTransacao((Action)(() =>
      {
        DateTime horarioBrasilia = this.provedorDataHora.HorarioBrasilia;

        venda.AguardarIntegracaoNFCe(horarioBrasilia);
        venda.AtualizarInformacoesAdicionais(informacoesAdicionais);
        venda.ValorTroco = this.repositorioVendas.ObterValoresPagamentosVenda(venda.Id).ValorTroco;

        RatearDescontoEntreOsItens(venda);

        this.repositorioVendas.Salvar(venda);
      }));
    }

    /// <summary>
    /// Same steps as the normal preparation, but without changing status or timestamp, because the
    /// resend keeps the note already issued.
    /// </summary>
    private void PrepararVendaParaReenvio(Venda venda, string informacoesAdicionais, IUnitOfWork unitOfWork)
    {
      unitOfWork.ExecutarEmTransacao((Action)(() =>
      {
        venda.AtualizarInformacoesAdicionais(informacoesAdicionais);
        venda.ValorTroco = this.repositorioVendas.ObterValoresPagamentosVenda(venda.Id).ValorTroco;

        RatearDescontoEntreOsItens(venda);

        this.repositorioVendas.Salvar(venda);
      }));
    }

    /// <summary>
    /// With no discount, item discounts are left untouched. Otherwise each item's undiscounted
    /// total is passed to rateio, and the i-th returned share goes to the i-th item, so the result
    /// must follow the order of Itens.
    /// </summary>
    private void RatearDescontoEntreOsItens(Venda venda)
    {
      if (venda.ValorDescontoAplicado.HasValue)
      {
        var valores = venda.Itens.Select(i => i.CalcularValorTotalSemDesconto()).ToList();
        var descontosRateados = this.rateio.RatearValor(venda.ValorDescontoAplicado.Value, valores);

        for (var i = 0; i < venda.Itens.Count; i++)
        {
          venda.Itens[i].ValorDesconto = descontosRateados[i];
        }
      }
    }

    /// <summary>
    /// Emission runs outside any transaction. Encerrar changes the sale only in memory; the outcome
    /// handlers are what save it.
    /// </summary>
    private void EmitirNotaConsumidor(ComandoFinalizarVenda comando, Venda venda, IUnitOfWork unitOfWork)
    {
      IResultadoEmissaoNota resultadoEmissao =
        this.emissorNotaConsumidor.Emitir(venda);

      venda.Encerrar();

      this.logger.DebugFormat(@"Atualizando Status venda para ResultadoEmissao - {0}", resultadoEmissao);

      if (resultadoEmissao.NotaEmitidaComSucesso)
        AtualizarResultadoEmissaoComSucesso(comando, venda, unitOfWork, resultadoEmissao);
      else
        AtualizarResultadoEmissaoComFalha(comando, venda, unitOfWork, resultadoEmissao);
    }

    /// <summary>
    /// The failure reason is persisted first. The command then receives the original result with
    /// the original series and number, which the numbering step must already have set for the Value
    /// reads to succeed.
    /// </summary>
    private void AtualizarResultadoEmissaoComFalha(ComandoFinalizarVenda comando, Venda venda, IUnitOfWork unitOfWork, IResultadoEmissaoNota resultadoEmissao)
    {
      unitOfWork.ExecutarEmTransacao((Action)(() =>
      {
        MotivoNaoAutorizacao motivoNaoAutorizacao = MotivoNaoAutorizacao.Criar(resultadoEmissao.Motivo, venda);
        this.repositorioMotivoNaoAutorizacao.Salvar(motivoNaoAutorizacao);
      }));

      comando.DefinirResultadoParaEmissao(resultadoEmissao, venda.Nota.Serie.Value, venda.Nota.Numero.Value);

      if (!this.ModoEmissaoComContingencia())
      {
        // In plain online mode the sale is left pending user action and saved, with no automatic
        // retry.
        unitOfWork.ExecutarEmTransacao((Action)(() => venda.MarcarNotaComoPendenteDeAcaoDoUsuario()));
        unitOfWork.ExecutarEmTransacao((Action)(() => this.repositorioVendas.Salvar(venda)));

        this.logger.InfoFormat("Ocorreu um erro ao emitir a nota para a venda {0}. Motivo: {1}", venda, resultadoEmissao.Motivo);
      }
      else
      {
        // In contingency mode the original numbering is marked unused and saved before a duplicate
        // sale is created for offline emission.
        unitOfWork.ExecutarEmTransacao((Action)(() => venda.NumeracaoNaoUtilizada()));
        unitOfWork.ExecutarEmTransacao((Action)(() => this.repositorioVendas.Salvar(venda)));

        this.logger.InfoFormat("Ocorreu um erro ao emitir a nota para a venda {0}. Motivo: {1}", venda, resultadoEmissao.Motivo);

        Venda vendaParaEmissaoOffLine = unitOfWork.ExecutarEmTransacao(() => duplicadorVenda.DuplicarVendaParaEmissaoOffline(venda));
        // The duplicate keeps the original sale's finalization date as its integration time, is
        // flagged for contingency and receives its own numbering before emission.
        vendaParaEmissaoOffLine.AguardarIntegracaoNFCe(venda.DataFinalizacao.Value);
        vendaParaEmissaoOffLine.MarcarParaEmissaoEmContingencia();

        this.geradorNumeracaoNota.AtualizarNumeracao(vendaParaEmissaoOffLine, unitOfWork);

        IResultadoEmissaoNota resultadoEmissaoOffline = this.emissorNotaConsumidor.Emitir(vendaParaEmissaoOffLine);

        // The offline result is applied and saved in one transaction whether it succeeded or not.
        unitOfWork.ExecutarEmTransacao((Action)(() => AtualizarVendaComResultadoEmissao(resultadoEmissaoOffline, vendaParaEmissaoOffLine)));
        if (resultadoEmissaoOffline.NotaEmitidaComSucesso)
        {
          // Only a successful contingency emission prints the coupon with two copies.
          ImprimirCupomFiscal(comando, vendaParaEmissaoOffLine, true);
          this.logger.InfoFormat("Nota emitida em contingência automática para a venda {0}", venda);
        }
        else
        {
          this.logger.InfoFormat("Ocorreu um erro ao emitir a nota para a venda {0} em modo off-line. Motivo: {1}", venda, resultadoEmissaoOffline.Motivo);
        }

        // This replaces the result set earlier on the command, so the caller sees the duplicate's
        // result, series and number instead of the failed original's.
        comando.DefinirResultadoParaEmissao(resultadoEmissaoOffline, vendaParaEmissaoOffLine.Nota.Serie.Value, vendaParaEmissaoOffLine.Nota.Numero.Value);
      }
    }

    /// <summary>
    /// Authorization and XML storage share one transaction. Printing and filling the command result
    /// happen between transactions. The final save and the email scheduling share another
    /// transaction.
    /// </summary>
    private void AtualizarResultadoEmissaoComSucesso(ComandoFinalizarVenda comando, Venda venda, IUnitOfWork unitOfWork, IResultadoEmissaoNota resultadoEmissao)
    {
      unitOfWork.ExecutarEmTransacao((Action)(() => AtualizarInformacoesDaEmissao(venda, resultadoEmissao)));
      // A printing failure does not stop the flow; it only adds an observation to the command.
      ImprimirCupomFiscal(comando, venda, false);
      comando.DefinirResultadoParaEmissao(resultadoEmissao, venda.Nota.Serie.Value, venda.Nota.Numero.Value);

      this.logger.InfoFormat("Nota emitida com sucesso para a venda {0}", venda);

      unitOfWork.ExecutarEmTransacao((Action)(() =>
      {
        this.repositorioVendas.Salvar(venda);
        AgendarEnvioEmailAutorizacao(venda);
      }));
    }

    /// <summary>
    /// The XML is stored in both branches. FoiEmContingencia decides between contingency marking,
    /// which carries no protocol or authorization time, and full authorization, which includes the
    /// final message.
    /// </summary>
    private void AtualizarInformacoesDaEmissao(Venda venda, IResultadoEmissaoNota resultadoEmissao)
    {
      this.armazenadorNFCe.ArmazenarXmlAutorizado(resultadoEmissao.DadosNota.XmlNota, venda);

      if (resultadoEmissao.FoiEmContingencia)
      {
        venda.MarcarNotaComoEmitidaEmContingencia(
          resultadoEmissao.DadosNota.Chave,
          resultadoEmissao.DadosNota.TotalTributos,
          resultadoEmissao.DadosNota.UrlConsultaSefaz,
          resultadoEmissao.DadosNota.UrlConsultaNFCe);
      }
      else
      {
        venda.Autorizar(
          resultadoEmissao.DadosNota.Chave,
          resultadoEmissao.DadosNota.ProtocoloAutorizacao,
          resultadoEmissao.DadosNota.DataHoraAutorizacao,
          resultadoEmissao.DadosNota.TotalTributos,
          resultadoEmissao.DadosNota.UrlConsultaSefaz,
          resultadoEmissao.DadosNota.UrlConsultaNFCe,
          resultadoEmissao.MensagemFinal);
      }
    }

    /// <summary>
    /// The command gets its result before the sale is updated. The update and, on success, the
    /// email scheduling are then persisted in a single transaction.
    /// </summary>
    private void ReenviarNotaEmitidaEmContingencia(ComandoFinalizarVenda comando, Venda venda, IUnitOfWork unitOfWork)
    {
      var resultadoReenvioNotaEmitidaEmContingencia = this.emissorNotaConsumidor.ReenviarNotaEmitidaEmContingencia(venda);
      comando.DefinirResultadoParaReenvioNotaEmitidaEmContingencia(resultadoReenvioNotaEmitidaEmContingencia, venda.Nota.Serie.Value, venda.Nota.Numero.Value);
      unitOfWork.ExecutarEmTransacao((Action)(() =>
      {
        this.AtualizarVendaComResultadoReenvioNotaEmitidaEmContingencia(resultadoReenvioNotaEmitidaEmContingencia, venda);
        if (resultadoReenvioNotaEmitidaEmContingencia.Sucesso)
        {
          AgendarEnvioEmailAutorizacao(venda);
        }
      }));

      if (resultadoReenvioNotaEmitidaEmContingencia.Sucesso)
        this.logger.InfoFormat("Nota reemitida com sucesso para a venda {0}", venda);
      else
        this.logger.InfoFormat("Erro ao reemitir a nota para a venda {0}. Motivo: {1}", venda, resultadoReenvioNotaEmitidaEmContingencia.Motivo);
    }

    /// <summary>
    /// Applies the offline duplicate's result. Success mirrors AtualizarInformacoesDaEmissao;
    /// failure marks the numbering unused and records the reason. The sale is closed and saved in
    /// both cases.
    /// </summary>
    private void AtualizarVendaComResultadoEmissao(IResultadoEmissaoNota resultadoEmissao, Venda venda)
    {
      if (resultadoEmissao.NotaEmitidaComSucesso)
      {
        this.armazenadorNFCe.ArmazenarXmlAutorizado(resultadoEmissao.DadosNota.XmlNota, venda);
        if (resultadoEmissao.FoiEmContingencia)
        {
          venda.MarcarNotaComoEmitidaEmContingencia(
            resultadoEmissao.DadosNota.Chave,
            resultadoEmissao.DadosNota.TotalTributos,
            resultadoEmissao.DadosNota.UrlConsultaSefaz,
            resultadoEmissao.DadosNota.UrlConsultaNFCe);
        }
        else
        {
          venda.Autorizar(
            resultadoEmissao.DadosNota.Chave,
            resultadoEmissao.DadosNota.ProtocoloAutorizacao,
            resultadoEmissao.DadosNota.DataHoraAutorizacao,
            resultadoEmissao.DadosNota.TotalTributos,
            resultadoEmissao.DadosNota.UrlConsultaSefaz,
            resultadoEmissao.DadosNota.UrlConsultaNFCe,
            resultadoEmissao.MensagemFinal);
        }
      }
      else
      {
        venda.NumeracaoNaoUtilizada();
        MotivoNaoAutorizacao motivoNaoAutorizacao = MotivoNaoAutorizacao.Criar(resultadoEmissao.Motivo, venda);
        repositorioMotivoNaoAutorizacao.Salvar(motivoNaoAutorizacao);
      }

      venda.Encerrar();
      this.repositorioVendas.Salvar(venda);
    }

    /// <summary>
    /// The mode is fetched again on every call, so checks in Finalizar and in the failure handler
    /// can differ if the mode changes between them.
    /// </summary>
    private bool ModoEmissaoComContingencia()
    {
      return this.gerenciadorModoEmissao.ObterModoEmissao() == ModoEmissao.OnlineComContingencia;
    }

    /// <summary>
    /// On success the automatic-resend schedule is cleared and the sale is authorized with an empty
    /// final message. On failure the reason is recorded, and DeveReenviar chooses between
    /// scheduling another automatic resend and leaving the sale pending user action with no
    /// schedule.
    /// </summary>
    private void AtualizarVendaComResultadoReenvioNotaEmitidaEmContingencia(IResultadoReenvioNotaEmitidaEmContingencia resultadoEmissao, Venda venda)
    {
      if (resultadoEmissao.Sucesso)
      {
        this.armazenadorNFCe.ArmazenarXmlAutorizado(resultadoEmissao.DadosNota.XmlNota, venda);
        venda.RemoverAgendamentoReenvioAutomatico();
        venda.Autorizar(
          resultadoEmissao.DadosNota.Chave,
          resultadoEmissao.DadosNota.ProtocoloAutorizacao,
          resultadoEmissao.DadosNota.DataHoraAutorizacao,
          resultadoEmissao.DadosNota.TotalTributos,
          resultadoEmissao.DadosNota.UrlConsultaSefaz,
          resultadoEmissao.DadosNota.UrlConsultaNFCe,
          string.Empty);
      }
      else
      {
        this.repositorioMotivoNaoAutorizacao.Salvar(MotivoNaoAutorizacao.Criar(resultadoEmissao.Motivo, venda));
        if (resultadoEmissao.DeveReenviar)
          venda.AgendarReenvioAutomatico();
        else
        {
          venda.MarcarNotaComoPendenteDeAcaoDoUsuario();
          venda.RemoverAgendamentoReenvioAutomatico();
        }
      }

      venda.Encerrar();
      this.repositorioVendas.Salvar(venda);
    }

    /// <summary>
    /// The sale may return no schedule, for example when there is nothing to send; in that case
    /// nothing is queued or logged.
    /// </summary>
    private void AgendarEnvioEmailAutorizacao(Venda venda)
    {
      AgendamentoEmailNFCe agendamento = venda.CriarAgendamentoEmailNFCeAutorizada();

      if (agendamento != null)
      {
        filaEmailAgendadoNFCe.Adicionar(agendamento);
        logger.InfoFormat("Envio de email de autorização da nota agendado com sucesso para a venda {0}", venda);
      }
    }

    /// <summary>
    /// The print outcome is read from the command object after execution. A failure is turned into
    /// an observation on the finalization command instead of an exception.
    /// </summary>
    private void ImprimirCupomFiscal(ComandoFinalizarVenda comando, Venda venda, bool imprimirDuasVias)
    {
      var comandoCupomFiscal = ComandoImprimirCupomFiscal.Novo(venda, imprimirDuasVias);
      this.geradorCupomFiscal.ImprimirCupomFiscalTermico(comandoCupomFiscal);
      ResultadoComando resultado = comandoCupomFiscal.Resultado;
      if (!resultado.ExecutadoComSucesso)
      {
        comando.AdicionarObservacao(resultado.MotivoFalha);
      }
    }

    /// <summary>
    /// The note fields and stored XML are updated before any transaction, and this method creates
    /// its own unit of work just for the save. The sale's status is not changed here.
    /// </summary>
    public void AtualizarAutorizacao(Venda venda, IResultadoVenda dadosAutorizacao)
    {
      venda.Nota.AtualizarProtocoloAutorizacao(dadosAutorizacao.Protocolo, dadosAutorizacao.DataHoraAutorizacao);

      venda.Nota.Chave = dadosAutorizacao.Chave;
      armazenadorNFCe.ArmazenarXmlAutorizado(dadosAutorizacao.Xml, venda);

      using (var unitOfWork = this.unitOfWorkFactory.Criar())
        unitOfWork.ExecutarEmTransacao((Action)(() => repositorioVendas.Salvar(venda)));
    }
  }
}
