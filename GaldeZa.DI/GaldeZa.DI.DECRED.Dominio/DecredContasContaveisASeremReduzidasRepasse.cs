/*
 * Persists one account code and its description, tied to an entity, using the same TableAdapter
 * pattern as DecredApuracao. Private TableAdapterField objects hold the values, the properties
 * convert on read and store the raw value on write, and the nested structs supply the table name,
 * column names and labels.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
    public class DecredContasContaveisASeremReduzidasRepasse : TableAdapter
    {
		#region Construtores

        public DecredContasContaveisASeremReduzidasRepasse() : base(Definition.TableName, false)
        {
		    
        }
		
        /// <summary>
        /// Chains to the parameterless constructor first, so the table name is set before CopyBy
        /// copies the other object's state.
        /// </summary>
        public DecredContasContaveisASeremReduzidasRepasse(DecredContasContaveisASeremReduzidasRepasse objeto) : this()
        {
            CopyBy(objeto);
        }

		#endregion
		
		#region Variaveis
		
		/// <summary>
		/// As in DecredApuracao, Id carries the extra arguments the other fields lack. EntidadeId
		/// is an ordinary Int32 column linking the row to an entity.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
		/// <summary>
		/// The account code and its description are text columns, built with 20 and 100 as their
		/// numeric argument.
		/// </summary>
		private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);
		private TableAdapterField _DescricaoContaContabil = new TableAdapterField(FieldsName.DescricaoContaContabil, FieldsDescription.DescricaoContaContabil, 100);
		
		#endregion
		
		#region Propriedades
		
		public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
		
		public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
		
		public string ContaContabil { get { return _ContaContabil.GetString(); } set { _ContaContabil.Value = value; } }
		
		public string DescricaoContaContabil { get { return _DescricaoContaContabil.GetString(); } set { _DescricaoContaContabil.Value = value; } }
        
        #endregion
		
		#region Definicao da tabela
		
        public struct Definition
        {
           /// <summary>
           /// Table name given to the base constructor. The FieldsName entries match the property
           /// names one to one.
           /// </summary>
           public static readonly string TableName = "DecredContasContaveisASeremReduzidasRepasse";
        }
		
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string DescricaoContaContabil = "DescricaoContaContabil";
        }
		
		public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string DescricaoContaContabil = "Descrição Conta Contábil";
        }
        
        #endregion
    }
}
