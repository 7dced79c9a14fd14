/*
 * Lookup domain for DiapMotivoEnum. Each time values are about to load, it supplies six fixed
 * reason codes, each with an uppercase Portuguese description.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DIAP.Settings
{
    public class DiapMotivo : TableAdapterDomain<DiapMotivoEnum>
    {
        public DiapMotivo() : base(Definition.TableName)
        {
            // The handler runs on every OnBeforeLoadValues event, so the seed values are rebuilt
            // each time a load starts.
            OnBeforeLoadValues += DiapMotivo_OnBeforeLoadValues;
        }

        private void DiapMotivo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigning a new list replaces any earlier initial values instead of adding to them.
            // Each entry is built with this same constructor.
            InicialValues = new List<TableAdapter>
            {
                new DiapMotivo{ ID = DiapMotivoEnum.Padrao, Description = "PADRÃO"},
                new DiapMotivo{ ID = DiapMotivoEnum.Baixa, Description = "PARALISAÇÃO PARA CONCLUSÃO DE BAIXA"},
                new DiapMotivo{ ID = DiapMotivoEnum.Temporaria, Description = "PARALISAÇÃO TEMPORÁRIA"},
                new DiapMotivo{ ID = DiapMotivoEnum.Atividades, Description = "REATIVAÇÃO DE ATIVIDADES"},
                new DiapMotivo{ ID = DiapMotivoEnum.Fiscal, Description = "MUDANÇA DE DOMICÍLIO FISCAL"},
                new DiapMotivo{ ID = DiapMotivoEnum.Regime, Description = "MUDANÇA DE REGIME"}
            };
        }

        public struct Definition
        {
            /// <summary>
            /// nameof yields the literal "DiapMotivoEnum", so the table name follows any rename of
            /// the enum.
            /// </summary>
            public static readonly string TableName = nameof(DiapMotivoEnum);
        }
    }
}
