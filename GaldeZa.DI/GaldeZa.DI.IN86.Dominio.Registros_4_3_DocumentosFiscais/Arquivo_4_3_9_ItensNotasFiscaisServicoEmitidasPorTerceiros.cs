/*
 * Maps one item row of a database table and links it to a master row through the ID stored in
 * IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros. Each column is a
 * TableAdapterField built from matching FieldsName and FieldsDescription entries. Each public
 * property reads or writes one field with the getter for its type. The constructor attaches no
 * event handlers, so the class has no logic of its own beyond building its fields and copying
 * another row through the base.
 */
using System;
using GaldeZa.DI.IN86.Dominio.ControleProcesso;
using Obberel.DI;
using System.Data;
using GaldeZa.DI.IN86.Dominio.Configuracao;
using GaldeZa.DI.IN86.Dominio.Geral;
using GaldeZa.DI.IN86.Dominio.Confrontos;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
	/// <summary>
	/// One instance per item row. The IN86ApuracaoId and master-key columns are what tie it to a
	/// master row.
	/// </summary>
	public class Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros : TableAdapter
    {
        public partial struct Definition
        {
            /// <summary>
            /// Table name given to the base constructor; its text is the class name.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros";
        }

        public partial struct FieldsName
        {
            /// <summary>
            /// Column names. Each string is the same as its member name, so renaming a property
            /// does not rename its column unless this string changes too.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            /// <summary>
            /// Column that holds the master row's ID.
            /// </summary>
            public static readonly string IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = "IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string SerieSubserieDoDocumento = "SerieSubserieDoDocumento";
            public static readonly string NumeroDoDocumento = "NumeroDoDocumento";
            public static readonly string DataDeEmissaoDoDocumento = "DataDeEmissaoDoDocumento";
            public static readonly string CodigoDoParticipante = "CodigoDoParticipante";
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

        public partial struct FieldsDescription
        {
            /// <summary>
            /// Display labels, one for each column. The label for the master key repeats the column
            /// name rather than giving a readable caption.
            /// </summary>
            public static readonly string ID = "Código";
            public static readonly string IN86ApuracaoId = "ID IN86Apuracao";
            public static readonly string IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = "IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string SerieSubserieDoDocumento = "Série/Subserie do Documento";
            public static readonly string NumeroDoDocumento = "N° do Documento";
            public static readonly string DataDeEmissaoDoDocumento = "Data de Emissão do Documento";
            public static readonly string CodigoDoParticipante = "Código do Participante";
            public static readonly string NumeroDoItem = "N° do Item";
            public static readonly string CodigoDoServico = "Cód. do Serviço";
            public static readonly string DescricaoComplementarDoServico = "Descrição Complementar do Serviço";
            public static readonly string ValorDoServico = "Valor do Serviço";
            public static readonly string ValorDoDescontoDoServico = "Valor do Desconto do Serviço";
            public static readonly string AliquotaDoISS = "Alíquota do ISS";
            public static readonly string BaseDeCalculoDoISS = "Base de Cálculo do ISS";
            public static readonly string ValorDoISS = "Valor do ISS";
            public static readonly string ObjType = "Tipo Objeto";
        }

        /// <summary>
        /// Only ID passes the two trailing true arguments; every other numeric field passes just a
        /// DbType.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        /// <summary>
        /// Int32, like the ID it refers to.
        /// </summary>
        private TableAdapterField _IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = new TableAdapterField(FieldsName.IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros, FieldsDescription.IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Text columns give a number in place of a DbType: 5 here, 14 for the participant code, 20
        /// for the service code and 45 for the description.
        /// </summary>
        private TableAdapterField _SerieSubserieDoDocumento = new TableAdapterField(FieldsName.SerieSubserieDoDocumento, FieldsDescription.SerieSubserieDoDocumento, 5);
        private TableAdapterField _NumeroDoDocumento = new TableAdapterField(FieldsName.NumeroDoDocumento, FieldsDescription.NumeroDoDocumento, DbType.Int32);
        private TableAdapterField _DataDeEmissaoDoDocumento = new TableAdapterField(FieldsName.DataDeEmissaoDoDocumento, FieldsDescription.DataDeEmissaoDoDocumento, DbType.Date);
        private TableAdapterField _CodigoDoParticipante = new TableAdapterField(FieldsName.CodigoDoParticipante, FieldsDescription.CodigoDoParticipante, 14);
        private TableAdapterField _NumeroDoItem = new TableAdapterField(FieldsName.NumeroDoItem, FieldsDescription.NumeroDoItem, DbType.Int32);
        private TableAdapterField _CodigoDoServico = new TableAdapterField(FieldsName.CodigoDoServico, FieldsDescription.CodigoDoServico, 20);
        private TableAdapterField _DescricaoComplementarDoServico = new TableAdapterField(FieldsName.DescricaoComplementarDoServico, FieldsDescription.DescricaoComplementarDoServico, 45);
        /// <summary>
        /// Amount columns pass 17, 2 after DbType.Decimal, while AliquotaDoISS passes 5, 2.
        /// </summary>
        private TableAdapterField _ValorDoServico = new TableAdapterField(FieldsName.ValorDoServico, FieldsDescription.ValorDoServico, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDoDescontoDoServico = new TableAdapterField(FieldsName.ValorDoDescontoDoServico, FieldsDescription.ValorDoDescontoDoServico, DbType.Decimal, 17, 2);
        private TableAdapterField _AliquotaDoISS = new TableAdapterField(FieldsName.AliquotaDoISS, FieldsDescription.AliquotaDoISS, DbType.Decimal, 5, 2);
        private TableAdapterField _BaseDeCalculoDoISS = new TableAdapterField(FieldsName.BaseDeCalculoDoISS, FieldsDescription.BaseDeCalculoDoISS, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDoISS = new TableAdapterField(FieldsName.ValorDoISS, FieldsDescription.ValorDoISS, DbType.Decimal, 17, 2);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Attaches no event handlers, so adding, updating or removing an item does nothing to any
        /// other row from within this class.
        /// </summary>
        public Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros() : base(Definition.TableName, false) { }

        /// <summary>
        /// Copy constructor. It runs the default constructor, then hands the source row to
        /// base.CopyBy.
        /// </summary>
        public Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros(Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros) : this() { base.CopyBy(arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros); }

        /// <summary>
        /// Getters convert through GetInt32, GetString, GetDecimal or GetDateTime according to the
        /// field's type. Setters assign the value to the field's Value.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID.GetInt32();
            }

            set
            {
                this._ID.Value = value;
            }
        }

        /// <summary>
        /// When rows are loaded with a filter on this column and the master key, both stored values
        /// must equal the filter values for this row to be found.
        /// </summary>
        public int IN86ApuracaoId
        {
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }

            set
            {
                this._IN86ApuracaoId.Value = value;
            }
        }

        /// <summary>
        /// Holds the master row's ID. Set it before saving so the stored row points at its master.
        /// </summary>
        public int IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros
        {
            get
            {
                return _IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.GetInt32();
            }

            set
            {
                this._IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.Value = value;
            }
        }

        public int DocEntry
        {
            get
            {
                return _DocEntry.GetInt32();
            }

            set
            {
                this._DocEntry.Value = value;
            }
        }

        public string SerieSubserieDoDocumento
        {
            get
            {
                return _SerieSubserieDoDocumento.GetString();
            }

            set
            {
                this._SerieSubserieDoDocumento.Value = value;
            }
        }

        public int NumeroDoDocumento
        {
            get
            {
                return _NumeroDoDocumento.GetInt32();
            }

            set
            {
                this._NumeroDoDocumento.Value = value;
            }
        }

        /// <summary>
        /// Backed by a DbType.Date field but exposed as DateTime.
        /// </summary>
        public DateTime DataDeEmissaoDoDocumento
        {
            get
            {
                return _DataDeEmissaoDoDocumento.GetDateTime();
            }

            set
            {
                this._DataDeEmissaoDoDocumento.Value = value;
            }
        }

        public string CodigoDoParticipante
        {
            get
            {
                return _CodigoDoParticipante.GetString();
            }

            set
            {
                this._CodigoDoParticipante.Value = value;
            }
        }

        public int NumeroDoItem
        {
            get
            {
                return _NumeroDoItem.GetInt32();
            }

            set
            {
                this._NumeroDoItem.Value = value;
            }
        }

        /// <summary>
        /// Backed by the text field sized 20.
        /// </summary>
        public string CodigoDoServico
        {
            get
            {
                return _CodigoDoServico.GetString();
            }

            set
            {
                this._CodigoDoServico.Value = value;
            }
        }

        /// <summary>
        /// Backed by the text field sized 45.
        /// </summary>
        public string DescricaoComplementarDoServico
        {
            get
            {
                return _DescricaoComplementarDoServico.GetString();
            }

            set
            {
                this._DescricaoComplementarDoServico.Value = value;
            }
        }

        /// <summary>
        /// Stored as given. The properties below keep independent values, and none is computed from
        /// another.
        /// </summary>
        public decimal ValorDoServico
        {
            get
            {
                return _ValorDoServico.GetDecimal();
            }

            set
            {
                this._ValorDoServico.Value = value;
            }
        }

        public decimal ValorDoDescontoDoServico
        {
            get
            {
                return _ValorDoDescontoDoServico.GetDecimal();
            }

            set
            {
                this._ValorDoDescontoDoServico.Value = value;
            }
        }

        public decimal AliquotaDoISS
        {
            get
            {
                return _AliquotaDoISS.GetDecimal();
            }

            set
            {
                this._AliquotaDoISS.Value = value;
            }
        }

        /// <summary>
        /// Nothing in this class derives the base from ValorDoServico minus
        /// ValorDoDescontoDoServico, or ValorDoISS from the base and AliquotaDoISS. Callers must
        /// keep them consistent.
        /// </summary>
        public decimal BaseDeCalculoDoISS
        {
            get
            {
                return _BaseDeCalculoDoISS.GetDecimal();
            }

            set
            {
                this._BaseDeCalculoDoISS.Value = value;
            }
        }

        public decimal ValorDoISS
        {
            get
            {
                return _ValorDoISS.GetDecimal();
            }

            set
            {
                this._ValorDoISS.Value = value;
            }
        }

        /// <summary>
        /// Int32 column with no behaviour tied to it here.
        /// </summary>
        public int ObjType
        {
            get
            {
                return _ObjType.GetInt32();
            }

            set
            {
                this._ObjType.Value = value;
            }
        }
    }
}
