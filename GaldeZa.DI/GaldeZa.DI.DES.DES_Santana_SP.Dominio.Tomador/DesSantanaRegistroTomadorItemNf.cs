/*
 * Maps one item line of a taken-service invoice record to the DesSantanaRegistroTomadorItemNf
 * table through TableAdapter. Each public property is backed by a private TableAdapterField. The
 * field is built from a column name in FieldsName and a label in FieldsDescription, plus either a
 * DbType or, for the string fields, the number 255. The item stores quantity, unit, description,
 * unit value, the taker's card code and the DocEntry and ObjType pair. It also stores NotaId and
 * ReferenciaNF. The default constructor binds the table name from Definition, and the copy
 * constructor copies an existing item through CopyBy.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador
{
    public class DesSantanaRegistroTomadorItemNf : TableAdapter
    {
        #region Definition

        /// <summary>
        /// The table name is passed to the base constructor by the default constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaRegistroTomadorItemNf";
        }

        /// <summary>
        /// Id is the only field declared with the extra size, default and flag arguments.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
            DbType.Int32, 11,
            default(int), true, true);

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        private readonly TableAdapterField _NotaId = new TableAdapterField(FieldsName.NotaId, FieldsDescription.NotaId,
            DbType.Int32);

        public int NotaId
        {
            get { return _NotaId.GetInt32(); }
            set { _NotaId.Value = value; }
        }

        /// <summary>
        /// String fields use the overload that takes 255 instead of a DbType.
        /// </summary>
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro
            , 255);

        public string TipoRegistro
        {
            get { return _TipoRegistro.GetString(); }
            set { _TipoRegistro.Value = value; }
        }
        private readonly TableAdapterField _ReferenciaNF = new TableAdapterField(FieldsName.ReferenciaNF, FieldsDescription.ReferenciaNF,
            DbType.Int32);

        public int ReferenciaNF
        {
            get { return _ReferenciaNF.GetInt32(); }
            set { _ReferenciaNF.Value = value; }
        }

        /// <summary>
        /// Declared with 18 and 2; ValorUnitarioTipo uses 18 and 4, so check the column before
        /// changing either pair.
        /// </summary>
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade,
            DbType.Decimal, 18, 2);

        public decimal Quantidade
        {
            get { return _Quantidade.GetDecimal(); }
            set { _Quantidade.Value = value; }
        }

        private readonly TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade,
            255);

        public string Unidade
        {
            get { return _Unidade.GetString(); }
            set { _Unidade.Value = value; }
        }
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao,
            255);

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        /// <summary>
        /// Its last argument is 4, against 2 for Quantidade.
        /// </summary>
        private readonly TableAdapterField _ValorUnitarioTipo = new TableAdapterField(FieldsName.ValorUnitarioTipo,
            FieldsDescription.ValorUnitarioTipo, DbType.Decimal, 18, 4);

        public decimal ValorUnitarioTipo
        {
            get { return _ValorUnitarioTipo.GetDecimal(); }
            set { _ValorUnitarioTipo.Value = value; }
        }

        private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador,
            FieldsDescription.CardCodeTomador, 255);

        public string CardCodeTomador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }

        /// <summary>
        /// DocEntry and ObjType are shown as Nº Documento and Tipo Documento; keep the pair
        /// together when copying or matching items.
        /// </summary>
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry,
            FieldsDescription.DocEntry, DbType.Int32);

        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }

        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType,
            FieldsDescription.ObjType, DbType.Int32);

        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }


        #endregion

        /// <summary>
        /// Binds this instance to Definition.TableName.
        /// </summary>
        public DesSantanaRegistroTomadorItemNf() : base(Definition.TableName, false) { }

        /// <summary>
        /// Builds a new item whose field values come from RegistroNF through CopyBy.
        /// </summary>
        public DesSantanaRegistroTomadorItemNf(DesSantanaRegistroTomadorItemNf RegistroNF)
        {
            CopyBy(RegistroNF);
        }

        /// <summary>
        /// Column names used by each field; renaming an entry remaps that column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "NotaId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string ReferenciaNF = "ReferenciaNF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string ValorUnitarioTipo = "ValorUnitarioTipo";
            public static readonly string CardCodeTomador = "CardCodeTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Labels shown for each field; they do not affect the mapping.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "Id da Nota";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string ReferenciaNF = "Referencia NF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string ValorUnitarioTipo = "Valor Unitario Tipo";
            public static readonly string CardCodeTomador = "Card Code Tomador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }
    }
}
