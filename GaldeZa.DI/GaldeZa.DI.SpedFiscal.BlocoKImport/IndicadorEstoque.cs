/*
 * Defines the IndicadorEstoque domain table over IndicadorEstoqueEnum with three fixed entries,
 * each pairing an enum member with a Portuguese description. The constructor attaches a handler to
 * the base OnBeforeLoadValues event, and that handler replaces InicialValues with a newly built
 * list each time it fires.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
	public class IndicadorEstoque : TableAdapterDomain<IndicadorEstoqueEnum>
	{
		#region Constructors

        public IndicadorEstoque()
            : base(Definition.TableName)
		{
            base.OnBeforeLoadValues += IndicadorEstoque_OnBeforeLoadValues;
		}

        void IndicadorEstoque_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry is itself a new IndicadorEstoque, whose own constructor attaches the same
            // handler. The list is rebuilt on every call rather than cached.
            base.InicialValues = new List<TableAdapter>()
            { 
				new IndicadorEstoque { ID = IndicadorEstoqueEnum.PropriedadeDoInformanteEmSeuPoder,
                                       Description = "Estoque de propriedade do informante e em seu poder" },
				new IndicadorEstoque { ID = IndicadorEstoqueEnum.PropriedadeDoInformateEmPosseDeTerceiros,
                                       Description = "Estoque de propriedade do informante e em posse de terceiros" },
				new IndicadorEstoque { ID = IndicadorEstoqueEnum.PropriedadeDeTerceirosEmPosseDoInformante,
                                       Description = "Estoque de propriedade de terceiros e em posse do informante" },
            };
        }
		#endregion

		#region Infra
		public struct Definition
		{
			public static readonly String TableName = "IndicadorEstoque";
		}

	   
		#endregion

	}


}
