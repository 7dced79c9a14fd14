/*
 * Maps one kind of record onto the table named in Definition.TableName through the TableAdapter
 * base class. Each column is a private TableAdapterField built from a name in FieldsName, a label
 * in FieldsDescription and a type or size. Each public property reads its field through a typed
 * getter such as GetInt32 or GetDecimal, and writes by assigning the field's Value. The
 * parameterless constructor hands the table name to the base, and the copy constructor runs it
 * first and then calls CopyBy with the source instance.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    public class Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ
        : TableAdapter
    {
        /// <summary>
        /// Holds the table name as a static readonly string rather than a const, so its value is
        /// read at run time when the constructor passes it to the base.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ";
        }

        /// <summary>
        /// ID is the only field given the extra arguments 11, 0, true and true. Every other Int32
        /// field passes just DbType.Int32.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }

        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        public int IN86ApuracaoId { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }

        /// <summary>
        /// This Int32 column's name refers to the 4_3_5 record type, but nothing in this class
        /// checks the value against that table.
        /// </summary>
        private TableAdapterField _IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ = new TableAdapterField(FieldsName.IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ, FieldsDescription.IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ, DbType.Int32);
        public int IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ { get { return _IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ.GetInt32(); } set { _IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ.Value = value; } }

        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        public int DocEntry { get { return _DocEntry.GetInt32(); } set { _DocEntry.Value = value; } }

        /// <summary>
        /// Text columns use the overload that takes a number in place of a DbType, here 5, 20 and
        /// 45, and their values are read back with GetString.
        /// </summary>
        private TableAdapterField _SerieSubserieDoDocumento = new TableAdapterField(FieldsName.SerieSubserieDoDocumento, FieldsDescription.SerieSubserieDoDocumento, 5);
        public string SerieSubserieDoDocumento { get { return _SerieSubserieDoDocumento.GetString(); } set { _SerieSubserieDoDocumento.Value = value; } }

        private TableAdapterField _NumeroDoDocumento = new TableAdapterField(FieldsName.NumeroDoDocumento, FieldsDescription.NumeroDoDocumento, DbType.Int32);
        public int NumeroDoDocumento { get { return _NumeroDoDocumento.GetInt32(); } set { _NumeroDoDocumento.Value = value; } }

        /// <summary>
        /// The column is declared as DbType.Date while the property exposes a full DateTime.
        /// </summary>
        private TableAdapterField _DataDeEmissaoDoDocumento = new TableAdapterField(FieldsName.DataDeEmissaoDoDocumento, FieldsDescription.DataDeEmissaoDoDocumento, DbType.Date);
        public DateTime DataDeEmissaoDoDocumento { get { return _DataDeEmissaoDoDocumento.GetDateTime(); } set { _DataDeEmissaoDoDocumento.Value = value; } }

        private TableAdapterField _NumeroDoItem = new TableAdapterField(FieldsName.NumeroDoItem, FieldsDescription.NumeroDoItem, DbType.Int32);
        public int NumeroDoItem { get { return _NumeroDoItem.GetInt32(); } set { _NumeroDoItem.Value = value; } }

        private TableAdapterField _CodigoDoServico = new TableAdapterField(FieldsName.CodigoDoServico, FieldsDescription.CodigoDoServico, 20);
        public string CodigoDoServico { get { return _CodigoDoServico.GetString(); } set { _CodigoDoServico.Value = value; } }

        private TableAdapterField _DescricaoComplementarDoServico = new TableAdapterField(FieldsName.DescricaoComplementarDoServico, FieldsDescription.DescricaoComplementarDoServico, 45);
        public string DescricaoComplementarDoServico { get { return _DescricaoComplementarDoServico.GetString(); } set { _DescricaoComplementarDoServico.Value = value; } }

        /// <summary>
        /// The four amount columns (service value, discount, ISS base and ISS value) all pass 17
        /// and 2 after DbType.Decimal. No code here links them: the base is not derived from value
        /// minus discount, and the ISS value is not derived from the base and the rate. Callers
        /// must set each one themselves.
        /// </summary>
        private TableAdapterField _ValorDoServico = new TableAdapterField(FieldsName.ValorDoServico, FieldsDescription.ValorDoServico, DbType.Decimal, 17, 2);
        public decimal ValorDoServico { get { return _ValorDoServico.GetDecimal(); } set { _ValorDoServico.Value = value; } }

        private TableAdapterField _ValorDoDescontoDoServico = new TableAdapterField(FieldsName.ValorDoDescontoDoServico, FieldsDescription.ValorDoDescontoDoServico, DbType.Decimal, 17, 2);
        public decimal ValorDoDescontoDoServico { get { return _ValorDoDescontoDoServico.GetDecimal(); } set { _ValorDoDescontoDoServico.Value = value; } }

        /// <summary>
        /// The rate is the only decimal column declared with 5 and 2 instead of 17 and 2.
        /// </summary>
        private TableAdapterField _AliquotaDoISS = new TableAdapterField(FieldsName.AliquotaDoISS, FieldsDescription.AliquotaDoISS, DbType.Decimal, 5, 2);
        public decimal AliquotaDoISS { get { return _AliquotaDoISS.GetDecimal(); } set { _AliquotaDoISS.Value = value; } }

        private TableAdapterField _BaseDeCalculoDoISS = new TableAdapterField(FieldsName.BaseDeCalculoDoISS, FieldsDescription.BaseDeCalculoDoISS, DbType.Decimal, 17, 2);
        public decimal BaseDeCalculoDoISS { get { return _BaseDeCalculoDoISS.GetDecimal(); } set { _BaseDeCalculoDoISS.Value = value; } }

        private TableAdapterField _ValorDoISS = new TableAdapterField(FieldsName.ValorDoISS, FieldsDescription.ValorDoISS, DbType.Decimal, 17, 2);
        public decimal ValorDoISS { get { return _ValorDoISS.GetDecimal(); } set { _ValorDoISS.Value = value; } }

        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

        /// <summary>
        /// Passes the table name and false to the base constructor. The fields above are already
        /// built by their initializers at this point.
        /// </summary>
        public Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ() : base(Definition.TableName, false) { }

        /// <summary>
        /// Because of the ": this()" chain, the base is set up with the table name before CopyBy
        /// runs. A null source reaches CopyBy unchecked.
        /// </summary>
        public Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ(
            Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ) : this()
        {
            CopyBy(arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ);
        }

        /// <summary>
        /// Each string here equals its member name and is the name handed to the matching field.
        /// Renaming a property does not change these strings, so both must be edited together to
        /// keep them matching.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ = "IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string SerieSubserieDoDocumento = "SerieSubserieDoDocumento";
            public static readonly string NumeroDoDocumento = "NumeroDoDocumento";
            public static readonly string DataDeEmissaoDoDocumento = "DataDeEmissaoDoDocumento";
            public static readonly string NumeroDoItem = "NumeroDoItem";
            public static readonly string CodigoDoServico = "CodigoDoServico";
            public static readonly string DescricaoComplementarDoServico = "DescricaoComplementarDoServico";
            public static readonly string ValorDoServico = "ValorDoServico";
            public static readonly string ValorDoDescontoDoServico = "ValorDoDescontoDoServico";
            public static readonly string AliquotaDoISS = "AliquotaDoISS";
            public static readonly string BaseDeCalculoDoISS = "BaseDeCalculoDoISS";
            public static readonly string ValorDoISS = "ValorDoISS";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Holds the display labels passed as the second argument of each field. Most are
        /// Portuguese captions that differ from the field name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string IN86ApuracaoId = "ID IN86Apuracao";
            /// <summary>
            /// Unlike the other labels, this one simply repeats the field name.
            /// </summary>
            public static readonly string IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ = "IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string SerieSubserieDoDocumento = "Série/Subserie do Documento";
            public static readonly string NumeroDoDocumento = "N° do Documento";
            public static readonly string DataDeEmissaoDoDocumento = "Data de Emissão do Documento";
            public static readonly string NumeroDoItem = "N° do Item";
            public static readonly string CodigoDoServico = "Cód. do Serviço";
            public static readonly string DescricaoComplementarDoServico = "Descrição Complementar do Serviço";
            public static readonly string ValorDoServico = "Valor do Serviço";
            public static readonly string ValorDoDescontoDoServico = "Valor do Desconto do Serviço";
            public static readonly string AliquotaDoISS = "Alíquota do ISS";
            public static readonly string BaseDeCalculoDoISS = "Base de Cálculo do ISS";
            public static readonly string ValorDoISS = "Valor do ISS";
            /// <summary>
            /// ObjType is the last column. Adding a column needs an entry in FieldsName, an entry
            /// in FieldsDescription, and a new field and property pair above.
            /// </summary>
            public static readonly string ObjType = "Tipo Objeto";
        }
    }
}
