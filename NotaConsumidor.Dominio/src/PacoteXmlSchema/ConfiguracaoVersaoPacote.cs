/*
 * Maps each configured XML schema package to its NFe layout version, its schema version per
 * message and two flags, as a fixed set of instances built once in the static constructor. Lookups
 * by enum, integer or name scan one ordered list and reject the NAO_CONFIGURADO placeholder first.
 * ObterUltimoPara and Ultimo rely on that list's order to pick the newest entry. ObterVersaoNFe
 * turns a version string into the VersaoNFe these lookups use. The packages cannot be changed
 * through this class, but the ConfiguracaoVersaoSchema objects they share have public setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NotaConsumidor.Dominio.EstruturaParaXml.TNFe.Enum;

namespace NotaConsumidor.Dominio.PacoteXmlSchema
{
    public class ConfiguracaoVersaoPacote
    {
        static ConfiguracaoVersaoPacote()
        {
            listaTodasConfiguracoes = new List<ConfiguracaoVersaoPacote>();

            // Schema versions for layout 3 packages. One instance is shared by NAO_CONFIGURADO and
            // every PL_008 entry, so setting a property on it changes what all of them report.
            // Event sending stays at "1.00" and consCad at "2.00".
            var vSchema3 = new ConfiguracaoVersaoSchema
            (
                atuCadEmiDFe: "3.10"
                , cabecMsg: "3.10"
                , cadEmiDFe: "3.10"
                , consReciNFe: "3.10"
                , consSitNFe: "3.10"
                , consStatServ: "3.10"
                , enviNFe: "3.10"
                , nFe: "3.10"
                , inutNFe: "3.10"
                , cancNFe: "3.10"
                , enviEvento: "1.00"
                , procCancNFe: "3.10"
                , consCad: "2.00"
            );

            // Same message set for layout 4, shared by every PL_009 entry; only enviEvento and
            // consCad differ from "4.00".
            var vSchema4 = new ConfiguracaoVersaoSchema
            (
                atuCadEmiDFe: "4.00"
                , cabecMsg: "4.00"
                , cadEmiDFe: "4.00"
                , consReciNFe: "4.00"
                , consSitNFe: "4.00"
                , consStatServ: "4.00"
                , enviNFe: "4.00"
                , nFe: "4.00"
                , inutNFe: "4.00"
                , cancNFe: "4.00"
                , enviEvento: "1.00"
                , procCancNFe: "4.00"
                , consCad: "2.00"
            );

            // The placeholder stays in the list so that its ValorEnum, ValorInteiro and
            // ValorString exist for each Obter overload to compare against and reject. It reports
            // Versao1 and no tax values.
            NAO_CONFIGURADO = new ConfiguracaoVersaoPacote(VersaoPacote.NAO_CONFIGURADO, "NAO_CONFIGURADO", VersaoNFe.Versao1, false, false, vSchema3); // valor para inicializar como valor padrão configurado

            // Every PL_008 entry before PL_008h is flagged obsolete. All packages here except
            // NAO_CONFIGURADO allow tax values.
            PL_008a = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008a, "PL_008a", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008b = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008b, "PL_008b", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008c = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008c, "PL_008c", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008d = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008d, "PL_008d", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008e = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008e, "PL_008e", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008g = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008g, "PL_008g", VersaoNFe.Versao3, true, true, vSchema3);
            PL_008h = new ConfiguracaoVersaoPacote(VersaoPacote.PL_008h, "PL_008h", VersaoNFe.Versao3, true, false, vSchema3);
            // From PL_009 onward the layout is version 4 with the 4.00 schema set.
            PL_009 = new ConfiguracaoVersaoPacote(VersaoPacote.PL_009, "PL_009", VersaoNFe.Versao4, true, false, vSchema4);
            PL_009_1_10 = new ConfiguracaoVersaoPacote(VersaoPacote.PL_009_1_10, "PL_009_1_10", VersaoNFe.Versao4, true, false, vSchema4);
            PL_009_1_50 = new ConfiguracaoVersaoPacote(VersaoPacote.PL_009_1_50, "PL_009_1_50", VersaoNFe.Versao4, true, false, vSchema4);
            PL_009_1_60 = new ConfiguracaoVersaoPacote(VersaoPacote.PL_009_1_60, "PL_009_1_60", VersaoNFe.Versao4, true, false, vSchema4);
            PL_009_2018_5 = new ConfiguracaoVersaoPacote(VersaoPacote.PL_009_2018_5, "PL_009_2018_5", VersaoNFe.Versao4, true, false, vSchema4);

            // Order matters: Ultimo returns the last element and ObterUltimoPara returns the last
            // one of a layout, so a newer package must be appended at the end. Enum members with
            // no entry here, such as PL_005c through PL_007b, make Obter throw
            // InvalidEnumArgumentException.
            listaTodasConfiguracoes = new List<ConfiguracaoVersaoPacote> {
                NAO_CONFIGURADO
                , PL_008a
                , PL_008b
                , PL_008c
                , PL_008d
                , PL_008e
                , PL_008g
                , PL_008h
                , PL_009
                , PL_009_1_10
                , PL_009_1_50
                , PL_009_1_60
                , PL_009_2018_5
            };
        }

        /// <summary>
        /// Private, so the static properties are the only instances. ValorInteiro is the enum's
        /// numeric value; for example, PL_009 gives 20.
        /// </summary>
        private ConfiguracaoVersaoPacote(VersaoPacote valorEnum, String valorString, VersaoNFe versaoNFe, Boolean permiteValorDeTributos, Boolean obsoleto, ConfiguracaoVersaoSchema versaoSchema)
        {
            this.ValorEnum = valorEnum;
            this.ValorInteiro = (int)valorEnum;
            this.ValorString = valorString;
            this.VersaoNFe = versaoNFe;
            this.PermiteValorDeTributos = permiteValorDeTributos;
            this.Obsoleto = obsoleto;
            this.VersaoSchema = versaoSchema;
        }

        public static ConfiguracaoVersaoPacote NAO_CONFIGURADO { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008a { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008b { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008c { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008d { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008e { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008g { get; private set; }
        public static ConfiguracaoVersaoPacote PL_008h { get; private set; }
        public static ConfiguracaoVersaoPacote PL_009 { get; private set; }
        public static ConfiguracaoVersaoPacote PL_009_1_10 { get; private set; }
        public static ConfiguracaoVersaoPacote PL_009_1_50 { get; private set; }
        public static ConfiguracaoVersaoPacote PL_009_1_60 { get; private set; }
        public static ConfiguracaoVersaoPacote PL_009_2018_5 { get; private set; }
        public Int32 ValorInteiro { get; private set; }
        public VersaoPacote ValorEnum { get; private set; }
        public VersaoNFe VersaoNFe { get; private set; }
        public ConfiguracaoVersaoSchema VersaoSchema { get; private set; }
        public String ValorString { get; private set; }

        /// <summary>
        /// Indica se o pacote permite informar o valor de tributos
        /// </summary>
        public Boolean PermiteValorDeTributos { get; private set; }

        /// <summary>
        /// Indica se a versão do pacote é obsoleta
        /// </summary>
        public Boolean Obsoleto { get; private set; }

        /// <summary>
        /// True only for NAO_CONFIGURADO among the entries built here.
        /// </summary>
        public Boolean EhParaVersao1 { get { return VersaoNFe == VersaoNFe.Versao1; } }

        private static readonly IList<ConfiguracaoVersaoPacote> listaTodasConfiguracoes;

        /// <summary>
        /// Retorna a configuração do layout do XML
        /// </summary>
        /// <param name="valorEnum">Valor para a obtenção do enum específico</param>
        /// <returns>Configuração da versão do pacote</returns>
        public static ConfiguracaoVersaoPacote Obter(VersaoPacote valorEnum)
        {
            // Rejected before the search because the placeholder is in the list and would
            // otherwise be returned.
            if (valorEnum == NAO_CONFIGURADO.ValorEnum)
            {
                throw new ArgumentException("Não é possível obter a versão do pacote schema XML, pois não foi passado um valor de VersaoPacote válido. Valor passado:" + (int)valorEnum);
            }

            ConfiguracaoVersaoPacote versao = null;
            // Linear scan over the thirteen entries. The first match wins, and no two entries
            // share a value.
            foreach (var item in listaTodasConfiguracoes)
            {
                if (item.ValorEnum == valorEnum)
                {
                    versao = item;
                    break;
                }
            }

            if (versao == null)
                throw new InvalidEnumArgumentException(string.Format("O valor {0} não é um valor válido para as configuracoes de versão de pacote", valorEnum));

            return versao;
        }

        /// <summary>
        /// Works like the enum overload but compares ValorInteiro. 20 returns PL_009, 0 throws
        /// ArgumentException, and 5 or 99 throw InvalidEnumArgumentException.
        /// </summary>
        public static ConfiguracaoVersaoPacote Obter(Int32 valorInteiro)
        {
            if (valorInteiro == NAO_CONFIGURADO.ValorInteiro)
            {
                throw new ArgumentException("Não é possível obter a versão do pacote schema XML, pois não foi passado um valor de VersaoPacote válido. Valor passado:" + valorInteiro);
            }

            ConfiguracaoVersaoPacote versao = null;
            foreach (var item in listaTodasConfiguracoes)
            {
                if (item.ValorInteiro == valorInteiro)
                {
                    versao = item;
                    break;
                }
            }

            if (versao == null)
                throw new InvalidEnumArgumentException(string.Format("O valor {0} não é um valor válido para as configuracoes de versão de pacote", (int)valorInteiro));

            return versao;
        }

        /// <summary>
        /// Matches ValorString with ordinal, case-sensitive equality, so "pl_009" is not found. A
        /// null argument passes the placeholder check and then throws InvalidEnumArgumentException.
        /// </summary>
        public static ConfiguracaoVersaoPacote Obter(String valorString)
        {
            if (valorString == NAO_CONFIGURADO.ValorString)
            {
                throw new ArgumentException("Não é possível obter a versão do pacote schema XML, pois não foi passado um valor de VersaoPacote válido. Valor passado:" + valorString);
            }

            ConfiguracaoVersaoPacote versao = null;
            foreach (var item in listaTodasConfiguracoes)
            {
                if (item.ValorString == valorString)
                {
                    versao = item;
                    break;
                }
            }

            if (versao == null)
                throw new InvalidEnumArgumentException(string.Format("O valor {0} não é um valor válido para as configuracoes de versão de pacote", valorString));

            return versao;
        }

        /// <summary>
        /// Maps the version string, then takes the last entry with that layout: "4.00" gives
        /// PL_009_2018_5 and "3.10" gives PL_008h. "2.00" maps to Versao2, which no entry has, so
        /// Last throws InvalidOperationException.
        /// </summary>
        public static ConfiguracaoVersaoPacote ObterUltimoPara(String versao)
        {
            VersaoNFe versaoNFe = ObterVersaoNFe(versao);

            return listaTodasConfiguracoes.Last(x => x.VersaoNFe == versaoNFe);
        }

        /// <summary>
        /// Only the listed strings are accepted. Anything else, including "4.0" or null, reaches
        /// default and throws a plain Exception.
        /// </summary>
        public static VersaoNFe ObterVersaoNFe(String versao)
        {
            switch (versao)
            {
                case "1.00":
                case "1.10":
                    return VersaoNFe.Versao1;
                case "2.00":
                    return VersaoNFe.Versao2;
                case "3.00":
                case "3.10":
                    return VersaoNFe.Versao3;
                case "4.00":
                    return VersaoNFe.Versao4;
                default:
                    throw new Exception("Versão da NFe não suportada");
            }
        }

        /// <summary>
        /// Returns the list itself, placeholder included, so adding or removing items through it
        /// changes what Obter, ObterUltimoPara and Ultimo see.
        /// </summary>
        public static IList<ConfiguracaoVersaoPacote> ObterTodasConfiguracoes()
        {
            return listaTodasConfiguracoes;
        }

        /// <summary>
        /// Picks the newest package by list position, not by comparing values; with the list built
        /// above it is PL_009_2018_5.
        /// </summary>
        public static ConfiguracaoVersaoPacote Ultimo
        {
            get
            {
                var lastItem = listaTodasConfiguracoes.Last();

                return lastItem;
            }
        }
    }
}
