using System;

namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe {
    public interface IInterfIcmsNfev2
    {
        /// <summary>
        /// Read-only members expose rates and inputs, while set-only members receive computed
        /// amounts.
        /// </summary>
        Nullable<decimal> pICMS { get; }

        // Usar me casos onde é usado interface de impostos.
        Nullable<decimal> vBC { set; }

        Nullable<decimal> vICMS { set; }

        Nullable<decimal> pRedBC { get; }

        Nullable<decimal> pCredSN { get; }

        /// <summary>
        /// Valor percualto total do credito do ICMS que pode ser aproveitado no SN
        /// </summary>
        Nullable<decimal> vCredICMSSN { set; }

        Nullable<decimal> vICMSDeson { get; }
    }
}
