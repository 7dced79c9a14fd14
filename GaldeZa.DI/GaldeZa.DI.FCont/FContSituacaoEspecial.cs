/*
 * Fixed lookup of five special situations keyed by FContSituacaoEspecialEnum, including None,
 * labeled "Não Informado". FContParam.SituacaoEspecialEnum casts its stored SituacaoEspecialId to
 * this enum. The constructor subscribes the handler that supplies these rows as InicialValues when
 * OnBeforeLoadValues fires.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.FCont
{
    public class FContSituacaoEspecial : TableAdapterDomain<FContSituacaoEspecialEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "FContSituacaoEspecial";
        }

        public FContSituacaoEspecial() : base (Definition.TableName)
        {
            this.OnBeforeLoadValues += SituacaoEspecial_OnBeforeLoadValues;
        }

        private void SituacaoEspecial_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // None is seeded as a real row, so "not informed" is a selectable value. The list is
            // replaced on each firing.
            base.InicialValues = new List<TableAdapter>()
            {
                new FContSituacaoEspecial() { ID = FContSituacaoEspecialEnum.None, Description = "Não Informado" },
                new FContSituacaoEspecial() { ID = FContSituacaoEspecialEnum.Cisao, Description = "Cisão" },
                new FContSituacaoEspecial() { ID = FContSituacaoEspecialEnum.Fusao, Description = "Fusão" },
                new FContSituacaoEspecial() { ID = FContSituacaoEspecialEnum.Incorporacao, Description = "Incorporação" },
                new FContSituacaoEspecial() { ID = FContSituacaoEspecialEnum.Encerramento, Description = "Encerramento" }
            };
        }
    }
}
