/*
 * Defines the IntegracaoPdvPeriodo domain table, whose rows are fixed in code. Just before values
 * are loaded, the handler replaces InicialValues with two entries: Mes labelled "Mês" and Dia
 * labelled "Dia". ServicoWelmeLorApi reads the chosen period to pick its query key.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class IntegracaoPdvPeriodo : TableAdapterDomain<IntegracaoPdvPeriodoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IntegracaoPdvPeriodo";
        }

        public IntegracaoPdvPeriodo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += SituacaoEcf_OnBeforeLoadValues;
        }

        private void SituacaoEcf_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new IntegracaoPdvPeriodo() { ID = IntegracaoPdvPeriodoEnum.Mes, Description = @"Mês" },
                new IntegracaoPdvPeriodo() { ID = IntegracaoPdvPeriodoEnum.Dia, Description = @"Dia" }
            };
        }

    }
}
