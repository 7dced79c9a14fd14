/*
 * Defines a fixed lookup table with three choices of how C100-family records are generated, keyed
 * by IndicadorGeracaoRegistroC100Enum. The constructor subscribes a handler to OnBeforeLoadValues.
 * That handler fills InicialValues with one entry per choice and its Portuguese description just
 * before the base class loads values.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class IndicadorGeracaoRegistroC100 : TableAdapterDomain<IndicadorGeracaoRegistroC100Enum>
    {
        public IndicadorGeracaoRegistroC100() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorGeracaoRegistroC100_OnBeforeLoadValues;
        }

        private void IndicadorGeracaoRegistroC100_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is rebuilt on every load event, and each entry is a new instance of this
            // same class carrying an enum ID and a description.
            InicialValues = new List<TableAdapter> {
                new IndicadorGeracaoRegistroC100() { ID = IndicadorGeracaoRegistroC100Enum.None , Description = "Nenhum"},
                new IndicadorGeracaoRegistroC100() { ID = IndicadorGeracaoRegistroC100Enum.C180_C190_C490, Description = "Consolidação das operações por NF-e (C180 e C190) e por ECF (C490)"},
                new IndicadorGeracaoRegistroC100() { ID = IndicadorGeracaoRegistroC100Enum.C100_C170_C400, Description = "Registro individualizado de NF-e (C100 e C170) e de ECF (C400) "},
                };
        }


        #region DEFINITIONS
        public struct Definition
        {
            public static readonly string TableName = "IndicadorGeracaoRegistroC100";

        }
        #endregion

    }
}
