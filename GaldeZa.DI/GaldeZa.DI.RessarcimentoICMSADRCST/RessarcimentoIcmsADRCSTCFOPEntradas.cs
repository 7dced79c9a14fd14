using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    ///    Classe CFOP Entradas
    /// </summary>
    public class RessarcimentoICMSADRCSTCFOPEntradas : TableAdapter
	{
		#region Constantes
		/// <summary>
		///     Cria Tabela e Recupera seu Nome no banco de dados.
		/// </summary>
		public struct Definition
		{
			/// <summary>
			/// This string is the table name given to the base constructor. Changing it points the
			/// class at a different table. The sibling CFOP classes share every field and differ
			/// only in this name.
			/// </summary>
			public static readonly string TableName = "RessarcimentoICMSADRCSTCFOPEntradas";
		}

        /// <summary>
		///     Nome Real e em Banco de Dados dos campos da tabela de acordo com sua seção específica.
		/// </summary>
		public struct FieldsName
        {
            /// <summary>
            /// These are the column names the field objects are built with, so they must match the
            /// table's columns exactly. Id is the only field built with size 11, precision 0 and
            /// the two true flags.
            /// </summary>
            public static readonly string Id  = "Id";
            public static readonly string EntityId  = "EntityId";
            /// <summary>
            /// The field built from this name is declared with size 4.
            /// </summary>
            public static readonly string Cfop  = "Cfop";
            /// <summary>
            /// The field built from this name is declared with size 400.
            /// </summary>
            public static readonly string Description = "Description";
        }

        /// <summary>
        ///     Descrição do campo na interface
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// These labels are only paired with the column names in the field objects. Editing
            /// them does not touch the stored column names.
            /// </summary>
            public static readonly string Id  = "Nº";
            public static readonly string EntityId  = "Entidade";
            public static readonly string Cfop  = "CFOP";
            public static readonly string Description = "Descrição";
        }
		#endregion

		#region Declaração de variáveis
		/// <summary>
		///     Objeto de Campo  
		/// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		/// <summary>
		///     Objeto de Campo
		/// </summary>
        private readonly TableAdapterField m_EntityId  = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
		/// <summary>
		///     Objeto de Campo
		/// </summary>
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
		/// <summary>
		///     Objeto de Campo  
		/// </summary>
        private readonly TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);
		#endregion

		#region Construtores
		/// <summary>
		///     Construtor
		/// </summary>
		public RessarcimentoICMSADRCSTCFOPEntradas()
			: base(Definition.TableName,false)
		{
		}

	    /// <summary>
	    /// Copiar classe
	    /// </summary>
	    /// <param name="pRessarcimentoStCFOPEntradas"></param>
	    public RessarcimentoICMSADRCSTCFOPEntradas(RessarcimentoICMSADRCSTCFOPEntradas pRessarcimentoStCFOPEntradas): this()
	    {
	        // Runs after this(), so the base already has this table name and the false flag before
	        // the source's values are copied in.
	        base.CopyBy(pRessarcimentoStCFOPEntradas);
	    }
		#endregion

		#region Propriedades
			
			/// <summary>
			/// Propriedade da Seção
			/// </summary>
			public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }

			/// <summary>
			/// Propriedade da Seção
			/// </summary>
			public int EntityId { get { return m_EntityId.GetInt32(); } set { m_EntityId.Value = value; } }

			/// <summary>
			/// Propriedade da Seção
			/// </summary>
			public string Cfop { get { return m_Cfop.GetString(); } set { m_Cfop.Value = value; } }

			/// <summary>
			/// Propriedade da Seção
			/// </summary>
			public string Description { get { return m_Description.GetString(); } set { m_Description.Value = value; } }
		#endregion

	}
}
