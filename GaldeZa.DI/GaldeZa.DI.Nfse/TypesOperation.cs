/*
 * Maps the TypesOperation table of operation types, each with a Portuguese description and an
 * integer TipoTributacao code. When the table is created, the OnAfterCreate handler seeds twelve
 * standard rows through a separate object obtained from DBTaxOne.CreateObject. The string
 * constructor sets DBName after the parameterless constructor has attached that handler.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class TypesOperation : TableAdapter
    {
        /// <summary>
        /// ID is the only field given the length and flag arguments, and its label reuses the
        /// column name.
        /// </summary>
        private TableAdapterField
            m_ID = new TableAdapterField(FieldsName.ID, FieldsName.ID, DbType.Int32, 11, null, true, true);

        private TableAdapterField
            m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 200);

        private TableAdapterField m_TipoTributacao =
            new TableAdapterField(FieldsName.TipoTributacao, FieldsDescription.TipoTributacao, DbType.Int32);

        public TypesOperation() : base(Definition.TableName, false)
        {
            OnAfterCreate += TypesOperation_OnAfterCreate;
        }

        public TypesOperation(string dbName) : this()
        {
            // this() runs first, so the table name and the create handler are in place before
            // DBName is set.
            DBName = dbName;
        }

        private void TypesOperation_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // One object is reused for all twelve rows. Only Description and TipoTributacao change
            // between Add calls, and ID is never set here.
            var typeOperation = DBTaxOne.CreateObject<TypesOperation>();
            typeOperation.Description = "Tributação no município";
            // The codes are stored exactly as written, and the rows are not added in code order:
            // 6, 7, 1, 2, 5, 0, 8, 9, 10, 12, 13, 14.
            typeOperation.TipoTributacao = 6;
            typeOperation.Add();
            
            typeOperation.Description = "Tributação fora do município";
            typeOperation.TipoTributacao = 7;
            typeOperation.Add();
            
            typeOperation.Description = "Isenção";
            typeOperation.TipoTributacao = 1;
            typeOperation.Add();
            
            typeOperation.Description = "Imune";
            typeOperation.TipoTributacao = 2;
            typeOperation.Add();
            
            typeOperation.Description = "Exigibilidade suspensa por decisão judicial";
            typeOperation.TipoTributacao = 5;
            typeOperation.Add();
            
            typeOperation.Description = "Exigibilidade suspensa por procedimento";
            typeOperation.TipoTributacao = 0;
            typeOperation.Add();
            
            typeOperation.Description = "Tributação no município, porém Exigibilidade suspensa";
            typeOperation.TipoTributacao = 8;
            typeOperation.Add();
            
            typeOperation.Description = "Tributação fora do município, porém Exigibilidade suspensa";
            typeOperation.TipoTributacao = 9;
            typeOperation.Add();
            
            typeOperation.Description = "Tributável fixo";
            typeOperation.TipoTributacao = 10;
            typeOperation.Add();
            
            typeOperation.Description = "Não tributável";
            typeOperation.TipoTributacao = 12;
            typeOperation.Add();
            
            typeOperation.Description = "Tributável S. N.";
            typeOperation.TipoTributacao = 13;
            typeOperation.Add();
            
            typeOperation.Description = "Micro empreendedor individual (MEI)";
            typeOperation.TipoTributacao = 14;
            typeOperation.Add();
        }

        public int ID
        {
            get => m_ID.GetInt32();
            set => m_ID.Value = value;
        }

        public string Description
        {
            get => m_Description.GetString();
            set => m_Description.Value = value;
        }

        public int TipoTributacao
        {
            get => m_TipoTributacao.GetInt32();
            set => m_TipoTributacao.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "TypesOperation";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Description = "Description";
            public static readonly string TipoTributacao = "TipoTributacao";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// These are the Portuguese labels for the three columns.
            /// </summary>
            public static readonly string ID = "Cód. Interno da Operação";
            public static readonly string Description = "Descrição";
            public static readonly string TipoTributacao = "Tipo de Tributação";
        }
    }
}
