/*
 * Maps one row of the BlocoKInsumosConsumidos table, which records an input consumed and is linked
 * to a produced-item row through the int column BlocoKItensProduzidosId. Columns are
 * TableAdapterField objects built from the FieldsName and FieldsDescription constants, and the
 * typed properties read and write them directly. The constructor attaches Validacaoes to the base
 * adapter's before-add and before-update events. ObterColunasParaExcel returns a map from column
 * name to label for five columns. Unlike BlocoKIndTerInsumosConsumidos, it has no NumeroOP or
 * produced-item code, and its date is DataSaida.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;
using GaldeZa.Tipos.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
	public class BlocoKInsumosConsumidos : TableAdapter
	{
		/// <summary>
		/// Only the Id field takes the extra arguments 11, 0, true, true. The string fields pass 60
		/// for codes and 240 for names.
		/// </summary>
		TableAdapterField m_Id					  	= new TableAdapterField(FieldsName.Id, 			    		  FieldsDescription.Id,       	               DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Int link to the produced-item row. Nothing in this class sets it, so callers must fill
		/// it before saving.
		/// </summary>
		TableAdapterField m_BlocoKItensProduzidosId	= new TableAdapterField(FieldsName.BlocoKItensProduzidosId,   FieldsDescription.BlocoKItensProduzidosId,   DbType.Int32);
		TableAdapterField m_DataSaida 				= new TableAdapterField(FieldsName.DataSaida,                 FieldsDescription.DataSaida,                    DbType.DateTime);
		TableAdapterField m_CodigoItem 				= new TableAdapterField(FieldsName.CodigoItem,                FieldsDescription.CodigoItem,                   60);
		TableAdapterField m_NomeItem 				= new TableAdapterField(FieldsName.NomeItem,                  FieldsDescription.NomeItem,                     240);
		TableAdapterField m_QuantidadeConsumida  	= new TableAdapterField(FieldsName.QuantidadeConsumida,       FieldsDescription.QuantidadeConsumida,          DbType.Decimal);
		TableAdapterField m_CodigoInsumoSubstituido = new TableAdapterField(FieldsName.CodigoInsumoSubstituido,   FieldsDescription.CodigoInsumoSubstituido,        60);
		TableAdapterField m_NomeInsumoSubstituido    = new TableAdapterField(FieldsName.NomeInsumoSubstituido,      FieldsDescription.NomeInsumoSubstituido,                                 240);

		public struct Definition
		{
			public static readonly string TableName = "BlocoKInsumosConsumidos";
		}

		/// <summary>
		/// One handler, Validacaoes, is attached to both OnBeforeAdd and OnBeforeUpdate, so inserts
		/// and updates pass through the same method.
		/// </summary>
		public BlocoKInsumosConsumidos()
			: base(Definition.TableName)
		{
            OnBeforeAdd += Validacaoes;
            OnBeforeUpdate += Validacaoes;
        }

        private void Validacaoes(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// Builds a new dictionary on each call. It leaves out Id, NomeItem and
        /// NomeInsumoSubstituido. The keys are distinct constants, so no duplicate-key exception
        /// can arise here.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
		{
			return new Dictionary<string, string>
			{
				{ FieldsName.BlocoKItensProduzidosId, FieldsDescription.BlocoKItensProduzidosId },
				{ FieldsName.DataSaida, FieldsDescription.DataSaida },
				{ FieldsName.CodigoItem, FieldsDescription.CodigoItem },
				{ FieldsName.QuantidadeConsumida, FieldsDescription.QuantidadeConsumida},
				{ FieldsName.CodigoInsumoSubstituido, FieldsDescription.CodigoInsumoSubstituido}
			};
		}
		#region Estrutura

		/// <summary>
		/// Used by the field initialisers and by ObterColunasParaExcel, so changing a constant
		/// renames that column in both places.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id					  = "Id";
			public static readonly string BlocoKItensProduzidosId = "BlocoKItensProduzidosId";
			public static readonly string DataSaida 			  = "DataSaida";
			public static readonly string CodigoItem 			  = "CodigoItem";
			public static readonly string NomeItem 				  = "NomeItem";
			public static readonly string QuantidadeConsumida 	  = "QuantidadeConsumida";
			public static readonly string CodigoInsumoSubstituido = "CodigoInsumoSubstituido";
			public static readonly string NomeInsumoSubstituido   = "NomeInsumoSubstituido";
		}

		/// <summary>
		/// NomeItem and NomeInsumoSubstituido share the label "Descrição". The export map includes
		/// neither of them.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id					  = "Nº";
			public static readonly string BlocoKItensProduzidosId = "Id. Item Produzido";
			public static readonly string DataSaida 			  = "Data de Saída";
			public static readonly string CodigoItem 			  = "Código do Item insumo";
			public static readonly string NomeItem 				  = "Descrição";
			public static readonly string QuantidadeConsumida 	  = "Quantidade Consumida";
			public static readonly string CodigoInsumoSubstituido = "Código do Insumo que foi substituído";
			public static readonly string NomeInsumoSubstituido   = "Descrição";
		}
		#endregion

		/// <summary>
		/// this() runs first, so the table name is set and the handler is attached before CopyBy
		/// copies from the given instance.
		/// </summary>
		public BlocoKInsumosConsumidos(BlocoKInsumosConsumidos pBlocoKInsumosConsumidos)
			: this() { CopyBy(pBlocoKInsumosConsumidos); }

		public int Id {	get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
		public int BlocoKItensProduzidosId { get { return m_BlocoKItensProduzidosId.GetInt32(); } set { m_BlocoKItensProduzidosId.Value = value; } }
		/// <summary>
		/// Typed as DateTime? rather than DateTime, so callers can assign null. The getter returns
		/// whatever GetDateTime yields, converted to the nullable type.
		/// </summary>
		public DateTime? DataSaida { get { return m_DataSaida.GetDateTime(); } set { m_DataSaida.Value = value; } }
		public string CodigoItem { get { return m_CodigoItem.GetString(); } set { m_CodigoItem.Value = value; } }
		public string NomeItem { get { return m_NomeItem.GetString(); } set { m_NomeItem.Value = value; } }		
		public decimal QuantidadeConsumida { get { return m_QuantidadeConsumida.GetDecimal(); } set { m_QuantidadeConsumida.Value = value; } }
		/// <summary>
		/// Same read-and-assign pattern as the one-line properties, written out over several lines.
		/// </summary>
		public string CodigoInsumoSubstituido
		{ 
			get 
			{ 
				return m_CodigoInsumoSubstituido.GetString(); 
			} 
			set 
			{
                m_CodigoInsumoSubstituido.Value = value; 
			} 
		}
		public string NomeInsumoSubstituido { get { return m_NomeInsumoSubstituido.GetString(); } set { m_NomeInsumoSubstituido.Value = value; } }
	}
}
