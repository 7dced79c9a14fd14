/*
 * Holds one record of the DecredRegistroR02 table: an Id, a DecredApuracaoId and the
 * representative's name, CPF, DDD, phone and extension. Each private TableAdapterField carries one
 * value. Each public property reads that value through GetInt32 or GetString and writes it by
 * assigning Value. The nested Definition, FieldsName and FieldsDescription structs supply the
 * table name to the base constructor and the name and label to every field.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
	public class DecredRegistroR02 : TableAdapter
	{
		/// <summary>
		/// Binds a new, empty instance to the table name in Definition.TableName.
		/// </summary>
		public DecredRegistroR02()
			: base(Definition.TableName, false)
		{
		}
        /// <summary>
        /// Chains to TableAdapter's parameterless constructor rather than the table-name one, then
        /// takes its values from objeto through CopyBy.
        /// </summary>
        public DecredRegistroR02(DecredRegistroR02 objeto)
        {
            CopyBy(objeto);
        }
		#region Declaração de Variaveis
		/// <summary>
		/// Id is the only field built with the longer Int32 overload that carries two numbers and
		/// two true flags. The text fields pass one number after the label (60, 30, 4, 9, 9 here).
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,0, true, true);
        /// <summary>
        /// Instance field initializers run before any constructor body, so every instance, copies
        /// included, owns a fresh set of fields before CopyBy runs.
        /// </summary>
        private TableAdapterField _DecredApuracaoId = new TableAdapterField(FieldsName.DecredApuracaoId, FieldsDescription.DecredApuracaoId, DbType.Int32);
        private TableAdapterField _NomeRepresentante = new TableAdapterField(FieldsName.NomeRepresentante, FieldsDescription.NomeRepresentante, 60);
        private TableAdapterField _CPFRepresentante = new TableAdapterField(FieldsName.CPFRepresentante, FieldsDescription.CPFRepresentante, 30);
        private TableAdapterField _DDDTelefone = new TableAdapterField(FieldsName.DDDTelefone, FieldsDescription.DDDTelefone, 4);
        private TableAdapterField _Telefone = new TableAdapterField(FieldsName.Telefone, FieldsDescription.Telefone, 9);
        private TableAdapterField _RamalRepresentante = new TableAdapterField(FieldsName.RamalRepresentante, FieldsDescription.RamalRepresentante, 9);
		#endregion

		#region Propriedades
		/// <summary>
		/// The properties store nothing themselves. The TableAdapterField is the single place each
		/// value lives.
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
        public string NomeRepresentante
        {
            get { return _NomeRepresentante.GetString(); }
            set { _NomeRepresentante.Value = value; }
        }
        public string CPFRepresentante
        {
            get { return _CPFRepresentante.GetString(); }
            set { _CPFRepresentante.Value = value; }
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
		/// Because the member is static readonly, it is reached as Definition.TableName without an
		/// instance, which the base call in the default constructor relies on.
		/// </summary>
		public struct Definition
		{
            public static readonly string TableName = "DecredRegistroR02";
		}
		#endregion

		#region Definições dos campos
		/// <summary>
		/// Each name is the first argument of the matching TableAdapterField, so renaming one
		/// changes the name that field is created with.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
            public static readonly string DecredApuracaoId = "DecredApuracaoId";
            public static readonly string NomeRepresentante = "NomeRepresentante";
            public static readonly string CPFRepresentante = "CPFRepresentante";
            public static readonly string DDDTelefone = "DDDTelefone";
            public static readonly string Telefone = "Telefone";
            public static readonly string RamalRepresentante = "RamalRepresentante";
		}
		/// <summary>
		/// Portuguese labels, passed as each field's second argument.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Código";
            public static readonly string DecredApuracaoId = "Nº Apuracao";
            public static readonly string NomeRepresentante = "Nome Representante";
            public static readonly string CPFRepresentante = "CPF Representante";
            public static readonly string DDDTelefone = "DDD Telefone";
            public static readonly string Telefone = "Telefone";
            public static readonly string RamalRepresentante = "Ramal Representante";
		}
		#endregion
	}
}
