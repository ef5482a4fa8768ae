/*
 * Requests the municipalities of one state. Estado is required, and EstadoEnum casts it unchecked,
 * so it stays null while Estado is null.
 */
using PontoDeVenda.Dominio.Consumidores.Enderecos;
using System.ComponentModel.DataAnnotations;

namespace PontoDeVenda.Executor.Models.Localizacao
{
    public class BuscarMunicipiosRequestModel
    {
        [Required(ErrorMessage = "É obrigatório informar o CodigoEstado.")]
        public int? Estado { get; set; }
        public Estado? EstadoEnum { get { return (Estado?)Estado; } }
    }
}
