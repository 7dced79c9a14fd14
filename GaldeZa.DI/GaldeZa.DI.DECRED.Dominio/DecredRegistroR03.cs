/*
 * Holds one record of the DecredRegistroR03 table: an Id, a DecredApuracaoId and the responsible
 * person's name, CPF, DDD, phone and extension. Private TableAdapterField instances carry the
 * values, and the public properties read them through GetInt32 or GetString and write them through
 * Value. The nested structs give the base constructor its table name and give each field its name
 * and label.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
	public class DecredRegistroR03 : TableAdapter
	{
		/// <summary>
		/// Binds a new, empty instance to Definition.TableName.
		/// </summary>
		public DecredRegistroR03()
			: base(Definition.TableName, false)
		{
		}
        /// <summary>
        /// Uses TableAdapter's parameterless constructor, then copies objeto's values in through
        /// CopyBy.
        /// </summary>
        public DecredRegistroR03(DecredRegistroR03 objeto)
        {
            CopyBy(objeto);
        }
		#region Declaração de Variaveis
		/// <summary>
		/// The Int32 overload with the two numbers and two true flags is used for Id alone.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DecredApuracaoId = new TableAdapterField(FieldsName.DecredApuracaoId, FieldsDescription.DecredApuracaoId, DbType.Int32);
        /// <summary>
        /// The label comes from FieldsDescription.NomeDeclarante, whose text is "Nome Responsável",
        /// while the name comes from FieldsName.NomeResponsavel.
        /// </summary>
        private TableAdapterField _NomeResponsavel = new TableAdapterField(FieldsName.NomeResponsavel, FieldsDescription.NomeDeclarante, 60);
        private TableAdapterField _CPFResponsavel = new TableAdapterField(FieldsName.CPFResponsavel, FieldsDescription.CPFResponsavel, 30);
        private TableAdapterField _DDDTelefone = new TableAdapterField(FieldsName.DDDTelefone, FieldsDescription.DDDTelefone, 4);
        private TableAdapterField _Telefone = new TableAdapterField(FieldsName.Telefone, FieldsDescription.Telefone, 9);
        /// <summary>
        /// The extension keeps the RamalRepresentante name for both the property and the field
        /// name.
        /// </summary>
        private TableAdapterField _RamalRepresentante = new TableAdapterField(FieldsName.RamalRepresentante, FieldsDescription.RamalRepresentante, 9);
		#endregion

		#region Propriedades
		/// <summary>
		/// Reads convert the field's Value through the typed getter, and writes assign Value
		/// directly.
		/// </summary>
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
        public string NomeResponsavel
        {
            get { return _NomeResponsavel.GetString(); }
            set { _NomeResponsavel.Value = value; }
        }
        public string CPFResponsavel
        {
            get { return _CPFResponsavel.GetString(); }
            set { _CPFResponsavel.Value = value; }
        }
        public string DDDTelefone
        {
            get { return _DDDTelefone.GetString(); }
            set { _DDDTelefone.Value = value; }
        }
        public string Telefone
        {
            get { return _Telefone.GetString(); }
            set { _Telefone.Value = value; }
        }
        public string RamalRepresentante
        {
            get { return _RamalRepresentante.GetString(); }
            set { _RamalRepresentante.Value = value; }
        }
		#endregion

		#region Definição da tabela
		/// <summary>
		/// TableName is static, so the default constructor can pass it to the base before the
		/// instance exists.
		/// </summary>
		public struct Definition
		{
            public static readonly string TableName = "DecredRegistroR03";
		}
		#endregion

		#region Definições dos campos
		/// <summary>
		/// Each entry is the first argument of the matching TableAdapterField above.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
            public static readonly string DecredApuracaoId = "DecredApuracaoId";
            public static readonly string NomeResponsavel = "NomeResponsavel";
            public static readonly string CPFResponsavel = "CPFResponsavel";
            public static readonly string DDDTelefone = "DDDTelefone";
            public static readonly string Telefone = "Telefone";
            public static readonly string RamalRepresentante = "RamalRepresentante";
		}
		/// <summary>
		/// The labels are keyed by these member names, which do not always match FieldsName, as
		/// with NomeDeclarante.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Código";
            public static readonly string DecredApuracaoId = "Nº Apuracao";
            public static readonly string NomeDeclarante = "Nome Responsável";
            public static readonly string CPFResponsavel = "CPF Responsável";
            public static readonly string DDDTelefone = "DDD Telefone";
            public static readonly string Telefone = "Telefone";
			public static readonly string RamalRepresentante = "Ramal Representante";
		}
		#endregion
	}
}
