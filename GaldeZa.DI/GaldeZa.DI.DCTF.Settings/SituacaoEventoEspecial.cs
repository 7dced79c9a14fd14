/*
 * Supplies the fixed choices for the SituacaoEventoEspecialEnum domain table: a "not filled in"
 * placeholder followed by the six event kinds listed. Construction passes the table name to
 * TableAdapterDomain and subscribes a handler to OnBeforeLoadValues. Each time that event fires,
 * the handler sets InicialValues to a freshly built seven-entry list. Every description comes from
 * Definition, so the labels can be reused elsewhere without copying the text.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class SituacaoEventoEspecial : TableAdapterDomain<SituacaoEventoEspecialEnum>   
    {
        /// <summary>
        /// Incorporation appears twice, split by side: DescricaoIncorporacaoIncorporada is for the
        /// absorbed company and DescricaoIncorporacaoIncorporadora for the absorbing one, each
        /// mapped to its own enum member.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SituacaoEventoEspecialEnum";

            public static readonly string DescricaoNaoPreenchido = "Não preenchido";
            public static readonly string DescricaoExtincao = "Extinção";
            public static readonly string DescricaoFusao = "Fusão";
            public static readonly string DescricaoCisaoTotal = "Cisão Total";
            public static readonly string DescricaoCisaoParcial = "Cisão Parcial";
            public static readonly string DescricaoIncorporacaoIncorporada = "Incorporação (incorporada)";
            public static readonly string DescricaoIncorporacaoIncorporadora = "Incorporação (incorporadora)";
        }

        public SituacaoEventoEspecial()
            : base(Settings.SituacaoEventoEspecial.Definition.TableName)
        {
            this.OnBeforeLoadValues += SituacaoEvento_OnBeforeLoadValues;
        }

        void SituacaoEvento_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The entries follow the same order as Definition, starting with NãoPreenchido.
            base.InicialValues = new List<TableAdapter>()
            {
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.NãoPreenchido, Description = Definition.DescricaoNaoPreenchido},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.Extincao, Description = Definition.DescricaoExtincao},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.Fusao, Description = Definition.DescricaoFusao},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.CisaoTotal, Description = Definition.DescricaoCisaoTotal},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.CisaoParcial, Description = Definition.DescricaoCisaoParcial},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.IncorporacaoIncorporada, Description = Definition.DescricaoIncorporacaoIncorporada},
                new SituacaoEventoEspecial(){ ID = SituacaoEventoEspecialEnum.IncorporacaoIncorporadora, Description = Definition.DescricaoIncorporacaoIncorporadora}
            };
        }
    }
}
