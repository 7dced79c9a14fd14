/*
 * Holds one record of the DecredRegistroR05 table: an Id, a DecredApuracaoId, a CNPJTitular, a
 * MesPagamento text, an IdentificacaoFatura and a decimal ValorPago. The private TableAdapterField
 * instances carry the values. The public properties read those values with GetInt32, GetString or
 * GetDecimal and write them through Value. The nested structs give the base constructor its table
 * name and each field its name and label.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
	public class DecredRegistroR05 : TableAdapter
	{
		/// <summary>
		/// Binds a new, empty instance to Definition.TableName.
		/// </summary>
		public DecredRegistroR05()
			: base(Definition.TableName, false)
		{
		}
        /// <summary>
        /// Uses TableAdapter's parameterless constructor, then copies objeto's values in through
        /// CopyBy.
        /// </summary>
        public DecredRegistroR05(DecredRegistroR05 objeto)
        {
            CopyBy(objeto);
        }
		#region Declaração de Variaveis
		/// <summary>
		/// Id alone takes the overload with two numbers and two true flags.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DecredApuracaoId = new TableAdapterField(FieldsName.DecredApuracaoId, FieldsDescription.DecredApuracaoId, DbType.Int32);
        /// <summary>
        /// CNPJTitular gets the number 30 after its label, the same as the CPF fields of the
        /// sibling records.
        /// </summary>
        private TableAdapterField _CNPJTitular = new TableAdapterField(FieldsName.CNPJTitular, FieldsDescription.CNPJTitular, 30);
        private TableAdapterField _MesPagamento = new TableAdapterField(FieldsName.MesPagamento, FieldsDescription.MesPagamento, 4);
        private TableAdapterField _IdentificacaoFatura = new TableAdapterField(FieldsName.IdentificacaoFatura, FieldsDescription.IdentificacaoFatura, 60);
        /// <summary>
        /// The decimal field carries a DbType and no number.
        /// </summary>
        private TableAdapterField _ValorPago = new TableAdapterField(FieldsName.ValorPago, FieldsDescription.ValorPago, DbType.Decimal);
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
        public string CNPJTitular
        {
            get { return _CNPJTitular.GetString(); }
            set { _CNPJTitular.Value = value; }
        }
        public string MesPagamento
        {
            get { return _MesPagamento.GetString(); }
            set { _MesPagamento.Value = value; }
        }
        public string IdentificacaoFatura
        {
            get { return _IdentificacaoFatura.GetString(); }
            set { _IdentificacaoFatura.Value = value; }
        }
        /// <summary>
        /// GetDecimal reads the value back, matching the field's DbType.Decimal.
        /// </summary>
        public decimal ValorPago
        {
            get { return _ValorPago.GetDecimal(); }
            set { _ValorPago.Value = value; }
        }
		#endregion

		#region Definição da tabela
		public struct Definition
		{
            /// <summary>
            /// This static value is read by the default constructor's base call.
            /// </summary>
            public static readonly string TableName = "DecredRegistroR05";
		}
		#endregion

		#region Definições dos campos
		/// <summary>
		/// Each name is the first argument of the matching TableAdapterField.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
            public static readonly string DecredApuracaoId = "DecredApuracaoId";
            public static readonly string CNPJTitular = "CNPJTitular";
            public static readonly string MesPagamento = "MesPagamento";
            public static readonly string IdentificacaoFatura = "IdentificacaoFatura";
            public static readonly string ValorPago = "ValorPago";
		}
		/// <summary>
		/// Labels passed as each field's second argument.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Código";
            public static readonly string DecredApuracaoId = "Nº Apuracao";
            public static readonly string CNPJTitular = "CNPJ Titular";
            public static readonly string MesPagamento = "Mês Pagamento";
            public static readonly string IdentificacaoFatura = "Identificação Fatura";
            public static readonly string ValorPago = "Valor Pago";
		}
		#endregion
	}
}
