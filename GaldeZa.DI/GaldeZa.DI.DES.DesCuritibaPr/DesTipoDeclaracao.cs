/*
 * Lookup table of declaration types, stored under the "DesTipoDeclaracaoEnum" table name. The
 * constructor hooks OnBeforeLoadValues, so whenever values are loaded the table is seeded with two
 * rows, Normal and Teste, each paired with its enum ID.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesCuritibaPr
{
    public class DesTipoDeclaracao : TableAdapterDomain<DesTipoDeclaracaoEnum>
    {
        public DesTipoDeclaracao() : base(Definition.TableName)
        {
            OnBeforeLoadValues += DesTipoDeclaracao_OnBeforeLoadValues;
        }

        private void DesTipoDeclaracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues on every load, so the table always starts from exactly these
            // two rows.
            InicialValues = new List<TableAdapter>()
            {
                new DesTipoDeclaracao(){ID = DesTipoDeclaracaoEnum.Normal, Description = "Normal"},
                new DesTipoDeclaracao(){ID = DesTipoDeclaracaoEnum.Teste, Description = "Teste"},
            };
        }

        public struct Definition
        {
            public static readonly String TableName = "DesTipoDeclaracaoEnum";
        }
    }
}
