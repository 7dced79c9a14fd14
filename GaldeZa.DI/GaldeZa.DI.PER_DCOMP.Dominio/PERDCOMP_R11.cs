/*
 * Maps one row of the PERDCOMP_R11 table onto typed properties: three CNPJs, the period (year,
 * month, decendio or quinzena), a CFOP and four decimal amounts. As in the header class, each
 * property is backed by a TableAdapterField built from the FieldsName and FieldsDescription
 * constants. PERDECOP_ApuracaoId links the line to a PERDCOMP_Apuracao. When the line sits in a
 * header's RegistrosR11 and that header is saved, the header overwrites this key with its own ID
 * and passes the line to SaveLines.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    /// <summary>
    /// Shares the TableAdapter base with PERDCOMP_Apuracao; it adds no event handlers of its own.
    /// </summary>
    public class PERDCOMP_R11 : TableAdapter
    {
        /// <summary>
        /// ID alone uses the longer overload with 11, 0, true, true, matching the ID field of the
        /// header class.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Foreign key to PERDCOMP_Apuracao.ID; the header's after-save handler overwrites any
        /// value set here.
        /// </summary>
        private TableAdapterField _PERDECOP_ApuracaoId = new TableAdapterField(FieldsName.PERDECOP_ApuracaoId, FieldsDescription.PERDECOP_ApuracaoId, DbType.Int32);
        /// <summary>
        /// The CNPJ fields use the overload with 20 in place of a DbType, and CFOP below uses 6;
        /// all of them are read back as strings.
        /// </summary>
        private TableAdapterField _CNPJDeclarante = new TableAdapterField(FieldsName.CNPJDeclarante, FieldsDescription.CNPJDeclarante, 20);
        private TableAdapterField _CNPJSucedida = new TableAdapterField(FieldsName.CNPJSucedida, FieldsDescription.CNPJSucedida, 20);
        private TableAdapterField _CNPJEstabelecimento = new TableAdapterField(FieldsName.CNPJEstabelecimento, FieldsDescription.CNPJEstabelecimento, 20);
        /// <summary>
        /// Year, month and decendio/quinzena are plain integers with no range check in this class,
        /// so a month of 13 is stored as given.
        /// </summary>
        private TableAdapterField _AnoApuracao = new TableAdapterField(FieldsName.AnoApuracao, FieldsDescription.AnoApuracao, DbType.Int32);
        private TableAdapterField _MesApuracao = new TableAdapterField(FieldsName.MesApuracao, FieldsDescription.MesApuracao, DbType.Int32);
        private TableAdapterField _DecendioQuinzenaApuracao = new TableAdapterField(FieldsName.DecendioQuinzenaApuracao, FieldsDescription.DecendioQuinzenaApuracao, DbType.Int32);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 6);
        /// <summary>
        /// The four amounts use DbType.Decimal and surface as decimal properties.
        /// </summary>
        private TableAdapterField _BaseCalculo = new TableAdapterField(FieldsName.BaseCalculo, FieldsDescription.BaseCalculo, DbType.Decimal);
        private TableAdapterField _IPICreditado = new TableAdapterField(FieldsName.IPICreditado, FieldsDescription.IPICreditado, DbType.Decimal);
        private TableAdapterField _IsentasNaoTributadas = new TableAdapterField(FieldsName.IsentasNaoTributadas, FieldsDescription.IsentasNaoTributadas, DbType.Decimal);
        private TableAdapterField _Outras = new TableAdapterField(FieldsName.Outras, FieldsDescription.Outras, DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "PERDCOMP_R11";
        }

        /// <summary>
        /// Column names equal the property names; the key column keeps the PERDECOP_ApuracaoId
        /// spelling, which the header class assigns through this property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string PERDECOP_ApuracaoId = "PERDECOP_ApuracaoId";
            public static readonly string CNPJDeclarante = "CNPJDeclarante";
            public static readonly string CNPJSucedida = "CNPJSucedida";
            public static readonly string CNPJEstabelecimento = "CNPJEstabelecimento";
            public static readonly string AnoApuracao = "AnoApuracao";
            public static readonly string MesApuracao = "MesApuracao";
            public static readonly string DecendioQuinzenaApuracao = "DecendioQuinzenaApuracao";
            public static readonly string CFOP = "CFOP";
            public static readonly string BaseCalculo = "BaseCalculo";
            public static readonly string IPICreditado = "IPICreditado";
            public static readonly string IsentasNaoTributadas = "IsentasNaoTributadas";
            public static readonly string Outras = "Outras";
        }

        /// <summary>
        /// Portuguese captions passed to the field constructors alongside the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string PERDECOP_ApuracaoId = "Código Apuração";
            public static readonly string CNPJDeclarante = "CNPJ Declarante";
            public static readonly string CNPJSucedida = "CNPJ Sucedida";
            public static readonly string CNPJEstabelecimento = "CNPJ Estabelecimento";
            public static readonly string AnoApuracao = "Ano Apuração";
            public static readonly string MesApuracao = "Mes Apuração";
            public static readonly string DecendioQuinzenaApuracao = "Decendio/Quinzena Apuração";
            public static readonly string CFOP = "CFOP";
            public static readonly string BaseCalculo = "Base Cálculo";
            public static readonly string IPICreditado = "IPI Creditado";
            public static readonly string IsentasNaoTributadas = "Isentas Não Tributadas";
            public static readonly string Outras = "Outras";
        }

        /// <summary>
        /// Getters convert the field's stored value with the typed Get method, and setters assign
        /// the raw value, so each TableAdapterField is the only storage for its column.
        /// </summary>
        public int ID { get { return this._ID.GetInt32(); } set { this._ID.Value = value; } }
        public int PERDECOP_ApuracaoId { get { return this._PERDECOP_ApuracaoId.GetInt32(); } set { this._PERDECOP_ApuracaoId.Value = value; } }
        public string CNPJDeclarante { get { return this._CNPJDeclarante.GetString(); } set { this._CNPJDeclarante.Value = value; } }
        public string CNPJSucedida { get { return this._CNPJSucedida.GetString(); } set { this._CNPJSucedida.Value = value; } }
        public string CNPJEstabelecimento { get { return this._CNPJEstabelecimento.GetString(); } set { this._CNPJEstabelecimento.Value = value; } }
        public int AnoApuracao { get { return this._AnoApuracao.GetInt32(); } set { this._AnoApuracao.Value = value; } }
        public int MesApuracao { get { return this._MesApuracao.GetInt32(); } set { this._MesApuracao.Value = value; } }
        public int DecendioQuinzenaApuracao { get { return this._DecendioQuinzenaApuracao.GetInt32(); } set { this._DecendioQuinzenaApuracao.Value = value; } }
        public string CFOP { get { return this._CFOP.GetString(); } set { this._CFOP.Value = value; } }
        public decimal BaseCalculo { get { return this._BaseCalculo.GetDecimal(); } set { this._BaseCalculo.Value = value; } }
        public decimal IPICreditado { get { return this._IPICreditado.GetDecimal(); } set { this._IPICreditado.Value = value; } }
        public decimal IsentasNaoTributadas { get { return this._IsentasNaoTributadas.GetDecimal(); } set { this._IsentasNaoTributadas.Value = value; } }
        public decimal Outras { get { return this._Outras.GetDecimal(); } set { this._Outras.Value = value; } }

        /// <summary>
        /// Passes the table name to the base; the body is empty because this class wires no events.
        /// </summary>
        public PERDCOMP_R11() : base(Definition.TableName)
        {

        }

        public PERDCOMP_R11(PERDCOMP_R11 PERDECOP_R11)
        {
            this.CopyBy(PERDECOP_R11);
        }
    }
}
