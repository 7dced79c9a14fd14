/*
 * Provides the four consolidation types as a lookup table keyed by DesIfTipoConsolidacaoEnum,
 * following the same pattern as the other DES-IF lookup classes. The constructor names the table
 * for the base and subscribes a handler that, on OnBeforeLoadValues, replaces InicialValues with a
 * fresh list.
 */
using System.Collections.Generic;
using Obberel.DI;


namespace GaldeZa.DI.DES_IF
{
    public class DesIfTipoConsolidacao : TableAdapterDomain<DesIfTipoConsolidacaoEnum>
    {
        #region Constructors

        public DesIfTipoConsolidacao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesIfdTipoConsolidacao_OnBeforeLoadValues;
        }

        private void DesIfdTipoConsolidacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The four options pair either institution or dependency with the rate, optionally
            // adding the DES-IF tax code. Each entry is a new instance that subscribes its own
            // handler.
            InicialValues = new List<TableAdapter>
                {
                    new DesIfTipoConsolidacao {ID = DesIfTipoConsolidacaoEnum.Instituicaoealiquota, Description = "Instituição e alíquota" },
                    new DesIfTipoConsolidacao {ID = DesIfTipoConsolidacaoEnum.InstituicaoaliquotaecodigodetributacaoDESIF, Description = "Instituição, alíquota e código de tributação DES-IF"},
                    new DesIfTipoConsolidacao {ID = DesIfTipoConsolidacaoEnum.Dependenciaealiquota, Description = "Dependência e alíquota"},
                    new DesIfTipoConsolidacao {ID = DesIfTipoConsolidacaoEnum.DependenciaaliquotaecodigodetributacaoDESIF, Description = "Dependência, alíquota e código de tributação DES-IF"},
                 };
        }
        #endregion Constructors

        #region Structs

        public struct Definition
        {
            public static readonly string TableName = "DesIfTipoConsolidacaoEnum";
        }

        #endregion Structs
    }
}
