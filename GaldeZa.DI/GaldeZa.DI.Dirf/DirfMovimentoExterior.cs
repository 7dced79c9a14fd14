/*
 * Maps one row of the table "DirfMovimentoExterior" onto typed properties through the TableAdapter
 * base class. Each of its fourteen columns has a name in FieldsName, a caption in
 * FieldsDescription, and a private TableAdapterField that carries its type, size and key flags.
 * Every public property reads its field through a typed getter and writes by assigning the field's
 * Value. The constructors hand the table name to the base before anything else, and the copying
 * constructor then fills the new instance from another one.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Dirf
{
    public class DirfMovimentoExterior : TableAdapter
    {
        /// <summary>
        /// Holds the table name handed to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DirfMovimentoExterior";

        }
        /// <summary>
        /// Column names used by the TableAdapterField instances below; changing one changes which
        /// column the matching property binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DirfPeriodoId = "DirfPeriodoId";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string IdEstrangeiro = "IdEstrangeiro";
            public static readonly string NomeEmpresa = "NomeEmpresa";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Mes = "Mes";
            public static readonly string Rendimento = "Rendimento";
            public static readonly string ImpostoRetido = "ImpostoRetido";
            public static readonly string FontePagadora = "FontePagadora";
            public static readonly string TipoRendimento = "TipoRendimento";
            public static readonly string Pais = "Pais";
        }

        /// <summary>
        /// Captions passed as the second argument of each TableAdapterField, paired with FieldsName
        /// by identical member names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DirfPeriodoId = "N° do Periodo";
            public static readonly string CodigoReceita = "Código Receita";
            public static readonly string IdEstrangeiro = "ID Estrangeiro";
            public static readonly string NomeEmpresa = "Nome Parceiro";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "Tipo de Documento";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string Mes = "Mês";
            public static readonly string Rendimento = "Rendimento Tributável";
            public static readonly string ImpostoRetido = "Imposto Retido";
            public static readonly string FontePagadora = "Fonte Pagadora";
            public static readonly string TipoRendimento = "Tipo de Rendimento";
            public static readonly string Pais = "País";
        }

        /// <summary>
        /// The only key column: Int32 with size 11, declared with default value 0 and flagged as
        /// auto-increment and primary key.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, size: 11, defaultValue: 0, autoIncrement: true, primaryKey: true);
        private TableAdapterField m_DirfPeriodoId = new TableAdapterField(FieldsName.DirfPeriodoId, FieldsDescription.DirfPeriodoId, DbType.Int32);
        /// <summary>
        /// Text columns pass only a size and no DbType; the size is 4 here, and 100, 150, 6, 6 and
        /// 3 for the other text columns below.
        /// </summary>
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, size: 4);
        private TableAdapterField m_IdEstrangeiro = new TableAdapterField(FieldsName.IdEstrangeiro, FieldsDescription.IdEstrangeiro, size: 100);
        private TableAdapterField m_NomeEmpresa = new TableAdapterField(FieldsName.NomeEmpresa, FieldsDescription.NomeEmpresa, size: 150);
        /// <summary>
        /// Serial, ObjType and DocEntry are declared as Int32 values rather than text.
        /// </summary>
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Mes is declared as DateTime, so the property carries a full date value rather than a
        /// month number.
        /// </summary>
        private TableAdapterField m_Mes = new TableAdapterField(FieldsName.Mes, FieldsDescription.Mes, DbType.DateTime);
        /// <summary>
        /// Both money columns use DbType.Decimal and are read back through GetDecimal.
        /// </summary>
        private TableAdapterField m_Rendimento = new TableAdapterField(FieldsName.Rendimento, FieldsDescription.Rendimento, DbType.Decimal);
        private TableAdapterField m_ImpostoRetido = new TableAdapterField(FieldsName.ImpostoRetido, FieldsDescription.ImpostoRetido, DbType.Decimal);
        private TableAdapterField m_FontePagadora = new TableAdapterField(FieldsName.FontePagadora, FieldsDescription.FontePagadora, size: 6);
        private TableAdapterField m_TipoRendimento = new TableAdapterField(FieldsName.TipoRendimento, FieldsDescription.TipoRendimento, size: 6);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, size: 3);
        /// <summary>
        /// Passes Definition.TableName so the base knows which table the row belongs to.
        /// </summary>
        public DirfMovimentoExterior() : base(Definition.TableName) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name is set before CopyBy
        /// fills this instance from the given movement.
        /// </summary>
        public DirfMovimentoExterior(DirfMovimentoExterior movimento) : this() { this.CopyBy(movimento); }

        /// <summary>
        /// Each property below follows one pattern. The getter converts the stored field value with
        /// its typed GetXxx call, and the setter assigns the raw value to the field, so nothing is
        /// validated or converted on write.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DirfPeriodoId
        {
            get { return m_DirfPeriodoId.GetInt32(); }
            set { m_DirfPeriodoId.Value = value; }
        }

        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }

        public string IdEstrangeiro
        {
            get { return m_IdEstrangeiro.GetString(); }
            set { m_IdEstrangeiro.Value = value; }
        }

        public string NomeEmpresa
        {
            get { return m_NomeEmpresa.GetString(); }
            set { m_NomeEmpresa.Value = value; }
        }

        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }

        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        /// <summary>
        /// The getter goes through GetDateTime; the setter stores whatever DateTime it is given,
        /// including its time part.
        /// </summary>
        public DateTime Mes
        {
            get { return m_Mes.GetDateTime(); }
            set { m_Mes.Value = value; }
        }

        public decimal Rendimento
        {
            get { return m_Rendimento.GetDecimal(); }
            set { m_Rendimento.Value = value; }
        }

        public decimal ImpostoRetido
        {
            get { return m_ImpostoRetido.GetDecimal(); }
            set { m_ImpostoRetido.Value = value; }
        }

        public string FontePagadora
        {
            get { return m_FontePagadora.GetString(); }
            set { m_FontePagadora.Value = value; }
        }

        public string TipoRendimento
        {
            get { return m_TipoRendimento.GetString(); }
            set { m_TipoRendimento.Value = value; }
        }

        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }
    }
}
