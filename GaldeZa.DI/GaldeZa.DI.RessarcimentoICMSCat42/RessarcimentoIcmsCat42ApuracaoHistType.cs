/*
 * Supplies the fixed list of HistTypeEnum values and their descriptions for the
 * RessarcimentoIcmsCat42ApuracaoHistType domain table, whose values are what TipoHistEnum in
 * RessarcimentoIcmsCat42ApuracaoHist holds. The constructor subscribes to OnBeforeLoadValues, and
 * the handler fills InicialValues with five entries.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    #region RessarcimentoIcmsCat42ApuracaoHistType.cs
    public class RessarcimentoIcmsCat42ApuracaoHistType : TableAdapterDomain<HistTypeEnum>
    {
        public RessarcimentoIcmsCat42ApuracaoHistType()
              : base("RessarcimentoIcmsCat42ApuracaoHistType")
        {
            base.OnBeforeLoadValues += RessarcimentoIcmsCat42ApuracaoHistType_OnBeforeLoadValues;

        }

        private void RessarcimentoIcmsCat42ApuracaoHistType_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each seed row is itself a new instance, so its constructor subscribes its own
            // handler too; this handler assigns a fresh list on every call, replacing any earlier
            // InicialValues.
            base.InicialValues = new List<TableAdapter>
            {
                new RessarcimentoIcmsCat42ApuracaoHistType {ID = HistTypeEnum.RemoveMov, Description = "Remoção de Movimento"},
                new RessarcimentoIcmsCat42ApuracaoHistType {ID = HistTypeEnum.Cancellation, Description = "Apuração Cancelada"},
                new RessarcimentoIcmsCat42ApuracaoHistType {ID = HistTypeEnum.UpdateMov, Description = "Movimento Atualizado"},
                new RessarcimentoIcmsCat42ApuracaoHistType {ID = HistTypeEnum.RecalcMov, Description = "Apuração Recalculada"},
                new RessarcimentoIcmsCat42ApuracaoHistType {ID = HistTypeEnum.Closed, Description = "Apuração Fechada"}
            };
        }

        public RessarcimentoIcmsCat42ApuracaoHistType(RessarcimentoIcmsCat42ApuracaoHistType ressarcimentoIcmsCat42ApuracaoHistType) :
            this()
        {
            // this() runs first, so the copy has the handler attached before CopyBy copies the
            // source's values.
            base.CopyBy(ressarcimentoIcmsCat42ApuracaoHistType);
        }
    }
    #endregion
}
