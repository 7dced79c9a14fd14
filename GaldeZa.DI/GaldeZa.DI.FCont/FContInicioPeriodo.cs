/*
 * Fixed lookup of four kinds of period start keyed by FContInicioPeriodoEnum.
 * FContParam.InicioPeriodoEnum casts its stored InicioPeriodoId to this enum. The constructor
 * subscribes the handler that supplies these rows as InicialValues whenever OnBeforeLoadValues
 * fires.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.FCont
{
    public class FContInicioPeriodo : TableAdapterDomain<FContInicioPeriodoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "FContInicioPeriodo";
        }

        public FContInicioPeriodo() : base (Definition.TableName)
        {
            this.OnBeforeLoadValues += FContInicioPeriodo_OnBeforeLoadValues;
        }

        private void FContInicioPeriodo_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Replaces any earlier list. The four entries are listed here in the same order as the
            // enum names that follow.
            base.InicialValues = new List<TableAdapter>()
            {
                new FContInicioPeriodo() { ID = FContInicioPeriodoEnum.InicioDiaAno, Description = "Início no primeiro dia do ano" },
                new FContInicioPeriodo() { ID = FContInicioPeriodoEnum.Abertura, Description = "Abertura" },
                new FContInicioPeriodo() { ID = FContInicioPeriodoEnum.ResultanteCisao, Description = "Resultante de cisão/fusão ou remanescente de cisão ou realizou Incorporação" },                
                new FContInicioPeriodo() { ID = FContInicioPeriodoEnum.InicioObrigatoriedade, Description = "Início da obrigatoriedade da entrega da FCONT no curso do ano-calendário" }               
            };
        }
    }
}
