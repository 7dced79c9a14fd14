/*
 * Defines the domain table of social-contribution calculation types, keyed by
 * ContribuicaoSocialApuradaEnum. Fourteen description constants cover non-cumulative, cumulative,
 * tax-substitution, SCP and payroll cases. The constructor attaches a handler to
 * OnBeforeLoadValues. When the event fires, the handler assigns InicialValues a new list of
 * fourteen rows, one per constant, each pairing an enum member with its text, so nothing is seeded
 * before then.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using static GaldeZa.DI.PisCofins.Settings.ContribuicaoSocialApurada;

    /// <summary>
    /// The base TableAdapterDomain is closed over the enum type, so each seed row's ID is set from
    /// an enum member rather than a raw integer.
    /// </summary>
    public class ContribuicaoSocialApurada : TableAdapterDomain<ContribuicaoSocialApuradaEnum>
    {
        /// <summary>
        /// The non-cumulative group of four constants is followed by the substitution, cumulative,
        /// SCP and payroll groups, and the handler's list keeps this same order.
        /// </summary>
        public const String None = "";
        public const String NaoCumulativaAliquotaBasica = "Contribuição não-cumulativa apurada a alíquota básica";
        public const String NaoCumulativaAliquotaDiferenciada = "Contribuição não-cumulativa apurada a alíquotas diferenciadas";
        public const String NaoCumulativaUnidadeMedida = "Contribuição não-cumulativa apurada a alíquota por unidade de medida de produto";
        public const String NaoCumulativaAtivididadeImobiliaria = "Contribuição não-cumulativa apurada a alíquota básica – Atividade Imobiliária";
        public const String SubstituicaoTributaria = "Contribuição apurada por substituição tributária";
        public const String SubstituicaoTributariaZonaFranca = "Contribuição apurada por substituição tributária – Vendas à Zona Franca de Manaus";
        public const String CumulativaAliquotaBasica = "Contribuição cumulativa apurada a alíquota básica";
        public const String CumulativaAliquotaDiferenciada = "Contribuição cumulativa apurada a alíquotas diferenciadas";
        public const String CumulativaUnidadeMedida = "Contribuição cumulativa apurada a alíquota por unidade de medida de produto";
        public const String CumulativaAtividadeImobiliaria = "Contribuição cumulativa apurada a alíquota básica – Atividade Imobiliária";
        public const String IncidenciaNaoCumulativa = "Contribuição apurada de SCP – Incidência Não Cumulativa";
        public const String IncidenciaCumulativa = "Contribuição apurada de SCP – Incidência Cumulativa";
        public const String FolhaSalarios = "Contribuição para o PIS/Pasep – Folha de Salários";

        /// <summary>
        /// Read by the base constructor call below; the table name is kept as a static readonly
        /// field inside a nested struct, matching the other settings classes in this namespace.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ContribuicaoSocialApurada";
        }

        public ContribuicaoSocialApurada() : base(ContribuicaoSocialApurada.Definition.TableName)
        {
            // Subscribing here, rather than seeding in the constructor, means the list is only
            // built when the base raises OnBeforeLoadValues.
            this.OnBeforeLoadValues += ContribuicaoSocialApurada_OnBeforeLoadValues;
        }

        /// <summary>
        /// Rebuilds the list on every firing, so repeated events replace the seeds rather than
        /// append to them; the sender and event arguments are not read. Each row is itself a new
        /// ContribuicaoSocialApurada whose constructor subscribes another handler, but creating it
        /// does not raise the event.
        /// </summary>
        private void ContribuicaoSocialApurada_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.None, Description = None },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.NaoCumulativaAliquotaBasica, Description = NaoCumulativaAliquotaBasica },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.NaoCumulativaAliquotaDiferenciada, Description = NaoCumulativaAliquotaDiferenciada },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.NaoCumulativaUnidadeMedida, Description = NaoCumulativaUnidadeMedida },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.NaoCumulativaAtivididadeImobiliaria, Description = NaoCumulativaAtivididadeImobiliaria },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.SubstituicaoTributaria, Description = SubstituicaoTributaria },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.SubstituicaoTributariaZonaFranca, Description = SubstituicaoTributariaZonaFranca },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.CumulativaAliquotaBasica, Description = CumulativaAliquotaBasica },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.CumulativaAliquotaDiferenciada, Description = CumulativaAliquotaDiferenciada },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.CumulativaUnidadeMedida, Description = CumulativaUnidadeMedida },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.CumulativaAtividadeImobiliaria, Description = CumulativaAtividadeImobiliaria },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.IncidenciaNaoCumulativa, Description = IncidenciaNaoCumulativa },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.IncidenciaCumulativa, Description = IncidenciaCumulativa },
                new ContribuicaoSocialApurada() { ID = ContribuicaoSocialApuradaEnum.FolhaSalarios, Description = FolhaSalarios }
            };
        }
    }
}
