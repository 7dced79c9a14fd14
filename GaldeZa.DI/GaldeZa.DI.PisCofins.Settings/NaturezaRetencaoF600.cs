/*
 * Domain table NaturezaRetencaoF600 listing six withholding natures, each pairing a
 * NaturezaRetencaoF600Enum member with a Portuguese description constant. The constructor
 * subscribes to OnBeforeLoadValues, and the handler sets InicialValues to those six rows. The
 * handler names each pair explicitly, so adding a nature needs a new enum member, a new constant
 * and a new entry in the handler list.
 */
using Obberel.DI;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class NaturezaRetencaoF600 : TableAdapterDomain<NaturezaRetencaoF600Enum>
    {
        /// <summary>
        /// Description texts. The handler pairs each one with the enum member of the same name, so
        /// renaming one means renaming both.
        /// </summary>
        public const string RetencaoOrgaosAutarquiasFundacoesFederais = "Retenção por Órgãos, Autarquias e Fundações Federais";
        public const string RetencaoOutrasEntidadesAdministracaoPublicaFederal = "Retenção por outras Entidades da Administração Pública Federal";
        public const string RetencaoPessoasJuridicasDireitoPrivado = "Retenção por Pessoas Jurídicas de Direito Privado";
        public const string RecolhimentoSociedadeCooperativa = "Recolhimento por Sociedade Cooperativa";
        public const string RetencaoFabricanteMaquinasVeiculos = "Retenção por Fabricante de Máquinas e Veículos";
        public const string OutrasRetencoes = "Outras Retenções";

        public NaturezaRetencaoF600() : base(Definition.TableName)
        {
            OnBeforeLoadValues += NaturezaRetencaoF600Enum_OnBeforeLoadValues;            
        }

        /// <summary>
        /// Creates the six rows in declaration order, ending with OutrasRetencoes, and replaces any
        /// earlier list. Each new instance also attaches its own handler in its constructor, but
        /// that handler only runs if the instance's own event is raised.
        /// </summary>
        private void NaturezaRetencaoF600Enum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.RetencaoOrgaosAutarquiasFundacoesFederais,
                    Description = RetencaoOrgaosAutarquiasFundacoesFederais
                },
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.RetencaoOutrasEntidadesAdministracaoPublicaFederal,
                    Description = RetencaoOutrasEntidadesAdministracaoPublicaFederal
                },
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.RetencaoPessoasJuridicasDireitoPrivado,
                    Description = RetencaoPessoasJuridicasDireitoPrivado
                },
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.RecolhimentoSociedadeCooperativa,
                    Description = RecolhimentoSociedadeCooperativa
                },
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.RetencaoFabricanteMaquinasVeiculos,
                    Description = RetencaoFabricanteMaquinasVeiculos
                },
                new NaturezaRetencaoF600()
                {
                    ID = NaturezaRetencaoF600Enum.OutrasRetencoes,
                    Description = OutrasRetencoes
                }
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "NaturezaRetencaoF600";
        }
    }
}
