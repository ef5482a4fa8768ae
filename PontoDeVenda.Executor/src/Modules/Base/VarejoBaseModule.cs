using System;
using Nancy;

namespace PontoDeVenda.Executor.Modules.Base
{
    /// <summary>
    /// Base of the executor's modules: Get, Post, Put and Delete hand each route to
    /// ConstrutorDeRotas, which binds and validates the model, serializes the request when asked
    /// and runs it in a unit of work according to Transacao (Padrao when none is given).
    /// </summary>
    public abstract class VarejoBaseModule : NancyModule
    {
        protected VarejoBaseModule(string modulePath) : base(modulePath)
        {
        }

        public new RotasVarejo Get => new RotasVarejo(new ConstrutorDeRotas(this, base.Get));
        public new RotasVarejo Post => new RotasVarejo(new ConstrutorDeRotas(this, base.Post));
        public new RotasVarejo Put => new RotasVarejo(new ConstrutorDeRotas(this, base.Put));
        public new RotasVarejo Delete => new RotasVarejo(new ConstrutorDeRotas(this, base.Delete));

        public class RotasVarejo
        {
            private readonly ConstrutorDeRotas construtorDeRotas;

            public RotasVarejo(ConstrutorDeRotas construtorDeRotas)
            {
                this.construtorDeRotas = construtorDeRotas;
            }

            public Func<dynamic, dynamic> this[string rota, Type validando]
            {
                set { construtorDeRotas[rota, Transacao.Padrao, validando] = value; }
            }

            /// <summary>
            /// habilitarSeguranca is accepted as the modules pass it; no route check reads it.
            /// </summary>
            public Func<dynamic, dynamic> this[string rota, Transacao? transacao = null, Type validando = null, bool bloquearAteRetorno = false, bool habilitarSeguranca = true]
            {
                set { construtorDeRotas[rota, transacao ?? Transacao.Padrao, validando, bloquearAteRetorno] = value; }
            }
        }
    }
}
