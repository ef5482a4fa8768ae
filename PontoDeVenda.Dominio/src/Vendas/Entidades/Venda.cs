using Belririx.Core.Atributos;

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	/// <summary>
	/// Lifecycle of a sale; the values are stored.
	/// </summary>
	public enum StatusVenda
	{
		[StringValue("Aberta")]
		Aberta = 1,

		[StringValue("Aguardando Integração NFC-e")]
		AguardandoIntegracaoNFCe = 2,

		[StringValue("Encerrada")]
		Encerrada = 3,

		[StringValue("Abandonada")]
		Abandonada = 4,

		// nunca mais utilizar esse valor. Utilizar o pendente de correção.
		PendenteCorrecao = 5
	}

	/// <summary>
	/// State of the consumer invoice, kept apart from the sale status.
	/// </summary>
	public enum StatusNotaConsumidor
	{
		NaoEmitida = 0,
		Autorizada = 1,
		ErroEmissao = 2,
		EmitidaEmContingencia = 3,
		NumeracaoNaoUtilizada = 4,
		PendenteAcaoUsuario = 5,
		Cancelada = 6,
		Inutilizada = 7,
		AutorizadaQueDeveriaSerCancelada = 8,

		// Names the integration uses for the notes it sends: the authorized ones and the ones issued
		// in contingency.
		Emitida = Autorizada,
		Processando = EmitidaEmContingencia
	}
}

namespace PontoDeVenda.Dominio.Vendas.Entidades
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Belririx.Core.Dominio.Entidades;
	using PontoDeVenda.Dominio.Cancelamentos.Entidades;
	using PontoDeVenda.Dominio.EmissaoNFCe.Email.Entidades;
	using Varejo.Core.Ambiente;

	/// <summary>
	/// A sale with its items, payments, consumer and note. It starts open, waits for the NFC-e once
	/// finalized and is closed (Encerrada) after the emission attempt; StatusNFCe follows the note.
	/// </summary>
	public class Venda : Entidade, IEntidadeIntegracao
	{
		private Nota nota;

		/// <summary>
		/// Public so a copy can be made of a sale (see the duplication of sales).
		/// </summary>
		public Venda()
		{
			Itens = new List<Item>();
			Pagamentos = new List<Pagamento>();
			MotivosNaoAutorizacao = new List<MotivoNaoAutorizacao>();
			Cancelamentos = new List<Cancelamento>();
		}

		public Venda(AmbienteEmissao ambienteEmissao) : this()
		{
			Status = StatusVenda.Aberta;
			StatusNFCe = StatusNotaConsumidor.NaoEmitida;
			AmbienteEmissao = ambienteEmissao;
		}

		public virtual StatusVenda Status { get; set; }

		public virtual StatusNotaConsumidor StatusNFCe { get; set; }

		public virtual AmbienteEmissao AmbienteEmissao { get; set; }

		public virtual bool EmissaoEmContingencia { get; set; }

		/// <summary>
		/// Brasília time at which the sale was finalized; the note is issued with this time.
		/// </summary>
		public virtual DateTime? DataFinalizacao { get; set; }

		public virtual DateTime? DataAutorizacao { get; set; }

		/// <summary>
		/// Sum of the item totals, each net of its own discount.
		/// </summary>
		public virtual decimal ValorTotal { get; set; }

		/// <summary>
		/// Discount given on the whole sale at payment time; null when there is none.
		/// </summary>
		public virtual decimal? ValorDescontoAplicado { get; set; }

		public virtual decimal? ValorTroco { get; set; }

		/// <summary>
		/// CPF/CNPJ printed on the note when no consumer was chosen.
		/// </summary>
		public virtual long? DocumentoDestacadoNota { get; set; }

		public virtual string EmailDestacadoNota { get; set; }

		public virtual string InformacoesAdicionais { get; set; }

		public virtual bool ReemitirAutomaticamente { get; set; }

		public virtual bool TentarCancelarOuInutilizarAutomaticamente { get; set; }

		public virtual bool Integrada { get; set; }

		/// <summary>
		/// For a sale issued in contingency, the sale whose number went unused.
		/// </summary>
		public virtual Venda VendaOrigem { get; set; }

		public virtual CompConsumidor Consumidor { get; set; }

		/// <summary>
		/// Never null: a sale without note data (all columns empty) gets an empty note.
		/// </summary>
		public virtual Nota Nota
		{
			get { return nota ?? (nota = new Nota()); }
			set { nota = value; }
		}

		public virtual IList<Item> Itens { get; set; }

		public virtual IList<Pagamento> Pagamentos { get; set; }

		public virtual IList<MotivoNaoAutorizacao> MotivosNaoAutorizacao { get; set; }

		public virtual IList<Cancelamento> Cancelamentos { get; set; }

		public virtual bool PossuiNumeracao => Nota.Serie.HasValue && Nota.Numero.HasValue;

		public virtual SituacaoVenda Situacao
		{
			get
			{
				if (Status == StatusVenda.Aberta || Status == StatusVenda.Abandonada)
					return SituacaoVenda.VendaNaoFinalizada;

				switch (StatusNFCe)
				{
					case StatusNotaConsumidor.Autorizada:
						return SituacaoVenda.Autorizada;
					case StatusNotaConsumidor.EmitidaEmContingencia:
						return SituacaoVenda.EmContingencia;
					case StatusNotaConsumidor.ErroEmissao:
					case StatusNotaConsumidor.PendenteAcaoUsuario:
						return SituacaoVenda.PendenteCorrecao;
					case StatusNotaConsumidor.NumeracaoNaoUtilizada:
						return SituacaoVenda.EmProcessamento;
					case StatusNotaConsumidor.Cancelada:
						return SituacaoVenda.Cancelada;
					case StatusNotaConsumidor.Inutilizada:
						return SituacaoVenda.Inutilizada;
					case StatusNotaConsumidor.AutorizadaQueDeveriaSerCancelada:
						return SituacaoVenda.AutorizadaQueDeveriaSerCancelada;
					default:
						return SituacaoVenda.VendaNaoFinalizada;
				}
			}
		}

		/// <summary>
		/// Read from the DeveMostrarAvisoNaoAutorizacao attribute of the current situation.
		/// </summary>
		public virtual bool DeveMostrarMotivoNaoAutorizacao
		{
			get
			{
				var campo = typeof(SituacaoVenda).GetField(Situacao.ToString());
				var atributo = (DeveMostrarAvisoNaoAutorizacaoAttribute)Attribute.GetCustomAttribute(campo, typeof(DeveMostrarAvisoNaoAutorizacaoAttribute));
				return atributo != null && atributo.DeveMostrar;
			}
		}

		/// <summary>
		/// Items, payments, consumer and discount may change while the sale is open or while it
		/// waits for the user to correct it.
		/// </summary>
		public virtual bool PodeSerAlterada()
		{
			return PodeFinalizarNovamente();
		}

		public virtual bool PodeFinalizarNovamente()
		{
			return Status == StatusVenda.Aberta
			       || (Status == StatusVenda.Encerrada
			           && (StatusNFCe == StatusNotaConsumidor.PendenteAcaoUsuario || StatusNFCe == StatusNotaConsumidor.ErroEmissao));
		}

		public virtual void AdicionarItem(Item item)
		{
			Itens.Add(item);
			AtualizarValorTotal();
		}

		public virtual void RemoverItem(Item item)
		{
			Itens.Remove(item);
			AtualizarValorTotal();
		}

		public virtual void AtualizarValorTotal()
		{
			ValorTotal = Itens.Sum(i => i.CalcularValorTotal());
			AtualizarValorTroco();
		}

		public virtual void AdicionarPagamento(Pagamento pagamento)
		{
			Pagamentos.Add(pagamento);
			AtualizarValorTroco();
		}

		public virtual void RemoverPagamento(Pagamento pagamento)
		{
			Pagamentos.Remove(pagamento);
			AtualizarValorTroco();
		}

		public virtual decimal CalcularValorTotalPagamentos()
		{
			return Pagamentos.Sum(p => p.Valor);
		}

		/// <summary>
		/// What the consumer has to pay: the total less the sale discount.
		/// </summary>
		public virtual decimal CalcularValorAPagar()
		{
			return ValorTotal - (ValorDescontoAplicado ?? 0);
		}

		/// <summary>
		/// What is still missing, never below zero.
		/// </summary>
		public virtual decimal CalcularValorRestante()
		{
			return Math.Max(CalcularValorAPagar() - CalcularValorTotalPagamentos(), 0);
		}

		/// <summary>
		/// What was paid beyond the amount due, never below zero.
		/// </summary>
		public virtual decimal CalcularValorTroco()
		{
			return Math.Max(CalcularValorTotalPagamentos() - CalcularValorAPagar(), 0);
		}

		public virtual void AplicarDesconto(decimal valorDesconto)
		{
			ValorDescontoAplicado = valorDesconto;
			AtualizarValorTroco();
		}

		public virtual void RemoverDesconto()
		{
			ValorDescontoAplicado = null;
			AtualizarValorTroco();
		}

		/// <summary>
		/// Change is kept only while something was overpaid.
		/// </summary>
		private void AtualizarValorTroco()
		{
			var troco = CalcularValorTroco();
			ValorTroco = troco > 0 ? troco : (decimal?)null;
		}

		public virtual void Abandonar()
		{
			Status = StatusVenda.Abandonada;
		}

		/// <summary>
		/// The sale waits for its note; the note is issued with the given (Brasília) time.
		/// </summary>
		public virtual void AguardarIntegracaoNFCe(DateTime dataHora)
		{
			Status = StatusVenda.AguardandoIntegracaoNFCe;
			DataFinalizacao = dataHora;
			Nota.DataHoraEmissao = dataHora;
		}

		public virtual void AtualizarInformacoesAdicionais(string informacoesAdicionais)
		{
			InformacoesAdicionais = informacoesAdicionais;
		}

		public virtual void Autorizar(string chave, string protocolo, string dataHoraAutorizacao, decimal totalTributos,
			string urlConsultaSefaz, string urlConsultaNFCe, string mensagemFinal)
		{
			AtualizarDadosNota(chave, totalTributos, urlConsultaSefaz, urlConsultaNFCe);
			Nota.MensagemFinal = mensagemFinal;
			Nota.AtualizarProtocoloAutorizacao(protocolo, dataHoraAutorizacao);
			StatusNFCe = StatusNotaConsumidor.Autorizada;

			// The time comes as the authority wrote it (e.g. 2019-05-10T10:00:00-03:00); its local
			// clock time is kept.
			DateTimeOffset dataHora;
			DataAutorizacao = DateTimeOffset.TryParse(dataHoraAutorizacao, CultureInfo.InvariantCulture, DateTimeStyles.None, out dataHora)
				? dataHora.DateTime
				: DateTime.Now;
		}

		/// <summary>
		/// The note was issued offline; it is scheduled to be sent again automatically.
		/// </summary>
		public virtual void MarcarNotaComoEmitidaEmContingencia(string chave, decimal totalTributos, string urlConsultaSefaz, string urlConsultaNFCe)
		{
			AtualizarDadosNota(chave, totalTributos, urlConsultaSefaz, urlConsultaNFCe);
			EmissaoEmContingencia = true;
			StatusNFCe = StatusNotaConsumidor.EmitidaEmContingencia;
			AgendarReenvioAutomatico();
		}

		private void AtualizarDadosNota(string chave, decimal totalTributos, string urlConsultaSefaz, string urlConsultaNFCe)
		{
			Nota.Chave = chave;
			Nota.TotalTributos = totalTributos;
			Nota.UrlConsultaSefaz = urlConsultaSefaz;
			Nota.UrlConsultaNFCe = urlConsultaNFCe;
		}

		public virtual void MarcarNotaComoPendenteDeAcaoDoUsuario()
		{
			StatusNFCe = StatusNotaConsumidor.PendenteAcaoUsuario;
		}

		public virtual void MarcarParaEmissaoEmContingencia()
		{
			EmissaoEmContingencia = true;
		}

		/// <summary>
		/// The number given to this sale was not used by an authorized note.
		/// </summary>
		public virtual void NumeracaoNaoUtilizada()
		{
			StatusNFCe = StatusNotaConsumidor.NumeracaoNaoUtilizada;
		}

		public virtual void Encerrar()
		{
			Status = StatusVenda.Encerrada;
		}

		public virtual void AgendarReenvioAutomatico()
		{
			ReemitirAutomaticamente = true;
		}

		public virtual void RemoverAgendamentoReenvioAutomatico()
		{
			ReemitirAutomaticamente = false;
		}

		public virtual void AgendarCancelamentoOuInutilizacaoAutomaticos()
		{
			TentarCancelarOuInutilizarAutomaticamente = true;
		}

		public virtual void Cancelar()
		{
			StatusNFCe = StatusNotaConsumidor.Cancelada;
			TentarCancelarOuInutilizarAutomaticamente = false;
			ReemitirAutomaticamente = false;
		}

		public virtual void Inutilizar()
		{
			StatusNFCe = StatusNotaConsumidor.Inutilizada;
			TentarCancelarOuInutilizarAutomaticamente = false;
			ReemitirAutomaticamente = false;
		}

		/// <summary>
		/// A note issued offline must still be sent while it is not authorized.
		/// </summary>
		public virtual bool DeveReemitirNotaEmitidaEmContingencia()
		{
			return EmissaoEmContingencia
			       && (StatusNFCe == StatusNotaConsumidor.EmitidaEmContingencia || StatusNFCe == StatusNotaConsumidor.PendenteAcaoUsuario);
		}

		/// <summary>
		/// A sale the user sends again after a rejection counts as corrected by the user.
		/// </summary>
		public virtual bool HouveCorrecaoUsuario()
		{
			return StatusNFCe == StatusNotaConsumidor.PendenteAcaoUsuario;
		}

		/// <summary>
		/// Null when there is no address to send the authorized note to.
		/// </summary>
		public virtual AgendamentoEmailNFCe CriarAgendamentoEmailNFCeAutorizada()
		{
			var email = !string.IsNullOrWhiteSpace(EmailDestacadoNota)
				? EmailDestacadoNota
				: Consumidor?.Email;

			if (string.IsNullOrWhiteSpace(email))
				return null;

			return new AgendamentoEmailNFCe(this, email);
		}

		public override string ToString()
		{
			return string.Format("Venda {0} ({1}/{2})", Id, Status, StatusNFCe);
		}
	}
}
