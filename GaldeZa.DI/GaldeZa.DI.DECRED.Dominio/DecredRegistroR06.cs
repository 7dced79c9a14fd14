/*
 * Holds one record of the DecredRegistroR06 table: an Id, a DecredApuracaoId, a CPF, a MesRepasse
 * text and a decimal ValorRepasse. The private TableAdapterField instances carry the values, and
 * the public properties read them through GetInt32, GetString or GetDecimal and write them through
 * Value. The nested structs supply the table name to the base constructor and the name and label
 * to every field.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
	public class DecredRegistroR06 : TableAdapter
	{
		/// <summary>
		/// Binds a new, empty instance to Definition.TableName.
		/// </summary>
		public DecredRegistroR06()
			: base(Definition.TableName, false)
		{
		}
        /// <summary>
        /// Chains to TableAdapter's parameterless constructor and then takes objeto's values
        /// through CopyBy.
        /// </summary>
        public DecredRegistroR06(DecredRegistroR06 objeto)
        {
            CopyBy(objeto);
        }
		#region Declaração de Variaveis
		/// <summary>
		/// Only Id uses the overload with two numbers and two true flags.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DecredApuracaoId = new TableAdapterField(FieldsName.DecredApuracaoId, FieldsDescription.DecredApuracaoId, DbType.Int32);
        private TableAdapterField _CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 30);
        /// <summary>
        /// MesRepasse is kept as text with the number 4, not as an integer month.
        /// </summary>
        private TableAdapterField _MesRepasse = new TableAdapterField(FieldsName.MesRepasse, FieldsDescription.MesRepasse, 4);
        /// <summary>
        /// The decimal field passes a DbType and no number.
        /// </summary>
        private TableAdapterField _ValorRepasse = new TableAdapterField(FieldsName.ValorRepasse, FieldsDescription.ValorRepasse, DbType.Decimal);
		#endregion

		#region Propriedades
		public int ID
		{
			get { return _Id.GetInt32(); }
			set { _Id.Value = value; }
		}
        public int DecredApuracaoId
        {
            get { return _DecredApuracaoId.GetInt32(); }
            set { _DecredApuracaoId.Value = value; }
        }
        public string CPF
        {
            get { return _CPF.GetString(); }
            set { _CPF.Value = value; }
        }
        public string MesRepasse
        {
            get { return _MesRepasse.GetString(); }
            set { _MesRepasse.Value = value; }
        }
        /// <summary>
        /// GetDecimal reads the value back, matching DbType.Decimal.
        /// </summary>
        public decimal ValorRepasse
        {
            get { return _ValorRepasse.GetDecimal(); }
            set { _ValorRepasse.Value = value; }
        }
		#endregion

		#region Definição da tabela
		public struct Definition
		{
            /// <summary>
            /// Read by the default constructor's base call.
            /// </summary>
            public static readonly string TableName = "DecredRegistroR06";
		}
		#endregion

		#region Definições dos campos
		/// <summary>
		/// Each name is the first argument of the matching field.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
            public static readonly string DecredApuracaoId = "DecredApuracaoId";
            public static readonly string CPF = "CPF";
            public static readonly string MesRepasse = "MesRepasse";
            public static readonly string ValorRepasse = "ValorRepasse";
		}
		public struct FieldsDescription
		{
			public static readonly string Id = "Código";
            public static readonly string DecredApuracaoId = "Nº Apuracao";
            public static readonly string CPF = "CPF";
            public static readonly string MesRepasse = "Mês Repasse";
            public static readonly string ValorRepasse = "Valor Repasse";
		}
		#endregion
	}
}
