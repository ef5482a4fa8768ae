/*
 * Sets up the process-wide static AutoMapper with same-type maps for Venda, Item and Pagamento, so
 * one object's values can be copied into another of the same type. Configurar must run before any
 * Mapper.Map call, and it checks the maps right after building them.
 */
using AutoMapper;
using AutoMapper.Internal;
using PontoDeVenda.Dominio.Vendas.Duplicadores;
using PontoDeVenda.Dominio.Vendas.Entidades;
using Belririx.Core.Dominio.Entidades;

namespace PontoDeVenda.Executor.Sistema
{
    public class ConfiguradorAutoMapper
    {
        public static void Configurar()
        {
            Mapper.Initialize(ConfigurarMapeamentosParaDuplicacaoVenda);

            // Throws if any destination member is neither mapped nor ignored, so a new property on
            // these types fails here at startup unless it is handled below.
            Mapper.AssertConfigurationIsValid();
        }

        private static void ConfigurarMapeamentosParaDuplicacaoVenda(IMapperConfigurationExpression cfg)
        {
            // The copy gets no Id, collections or contingency and automatic-retry flags from the
            // source, and its Nota comes from the DuplicadorDadosNota resolver instead of a plain
            // copy.
            cfg.CreateMap<Venda, Venda>()
                .ForMember(v => v.Id, opt => opt.Ignore())
                .ForMember(v => v.Nota, opt => opt.MapFrom<DuplicadorDadosNota>())
                .ForMember(v => v.Itens, opt => opt.Ignore())
                .ForMember(v => v.Pagamentos, opt => opt.Ignore())
                .ForMember(v => v.MotivosNaoAutorizacao, opt => opt.Ignore())
                .ForMember(v => v.Cancelamentos, opt => opt.Ignore())
                .ForMember(v => v.EmissaoEmContingencia, opt => opt.Ignore())
                .ForMember(v => v.ReemitirAutomaticamente, opt => opt.Ignore())
                .ForMember(v => v.TentarCancelarOuInutilizarAutomaticamente, opt => opt.Ignore());

            // Ignoring Venda keeps a copied item or payment from pointing back to the source sale.
            cfg.CreateMap<Item, Item>()
                .ForMember(v => v.Id, opt => opt.Ignore())
                .ForMember(v => v.Venda, opt => opt.Ignore());

            cfg.CreateMap<Pagamento, Pagamento>()
                .ForMember(p => p.Id, opt => opt.Ignore())
                .ForMember(p => p.Venda, opt => opt.Ignore());
        }
    }
}
