/*
 * Maps one master row of a database table and keeps a list of child item rows in step with it.
 * Each column is a TableAdapterField built from a FieldsName entry and a FieldsDescription entry.
 * Each public property reads or writes one of those fields. PreencherLinhas loads the item list by
 * this row's ID and IN86ApuracaoId. Adding or updating the master then stamps both values onto
 * every item and saves the list, and removing the master removes every item. The item list is the
 * state these paths share, so it must be assigned before any add, update or remove runs.
 */
using System;
using GaldeZa.DI.IN86.Dominio.ControleProcesso;
using Obberel.DI;
using System.Data;
using GaldeZa.DI.IN86.Dominio.Configuracao;
using System.Collections.Generic;
using GaldeZa.DI.IN86.Dominio.Geral;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
	/// <summary>
	/// Each instance holds one row: its columns are the private TableAdapterField members, and its
	/// child rows sit in the public list below.
	/// </summary>
	public class Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ : TableAdapter
    {
        /// <summary>
        /// Child item rows. The list stays null until PreencherLinhas or a caller assigns it. The
        /// add, update and remove handlers call ForEach on it, so a null list makes them throw
        /// NullReferenceException.
        /// </summary>
        public List<Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ> Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs { get; set; }

        public partial struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor; its text is the class name.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ";
        }

        public partial struct FieldsName
        {
            /// <summary>
            /// Column names used to build the fields. Each string is the same as its member name.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string SerieSubserieDoDocumento = "SerieSubserieDoDocumento";
            public static readonly string NumeroDoDocumento = "NumeroDoDocumento";
            public static readonly string DataDeEmissaoDoDocumento = "DataDeEmissaoDoDocumento";
            public static readonly string CodigoDoParticipante = "CodigoDoParticipante";
            public static readonly string ValorTotalDoServico = "ValorTotalDoServico";
            public static readonly string ValorTotalDoDesconto = "ValorTotalDoDesconto";
            public static readonly string AliquotaDoIRRF = "AliquotaDoIRRF";
            public static readonly string BaseDeCalculoDoIRRF = "BaseDeCalculoDoIRRF";
            public static readonly string ValorDoIRRF = "ValorDoIRRF";
            public static readonly string IndicadorDeSituacaoDeCancelamentoDoDocumento = "IndicadorDeSituacaoDeCancelamentoDoDocumento";
            public static readonly string ObjType = "ObjType";
        }

        public partial struct FieldsDescription
        {
            /// <summary>
            /// Display labels paired with the column names, one entry for each FieldsName entry.
            /// </summary>
            public static readonly string ID = "Código";
            public static readonly string IN86ApuracaoId = "ID IN86Apuracao";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string SerieSubserieDoDocumento = "Série/Subserie do Documento";
            public static readonly string NumeroDoDocumento = "Número do Documento";
            public static readonly string DataDeEmissaoDoDocumento = "Data de Emissão do Documento";
            public static readonly string CodigoDoParticipante = "Código do Participante";
            public static readonly string ValorTotalDoServico = "Valor Total do Serviço";
            public static readonly string ValorTotalDoDesconto = "Valor Total do Desconto";
            public static readonly string AliquotaDoIRRF = "Alíquota do IRRF";
            public static readonly string BaseDeCalculoDoIRRF = "Base de Cálculo do IRRF";
            public static readonly string ValorDoIRRF = "Valor do IRRF";
            public static readonly string IndicadorDeSituacaoDeCancelamentoDoDocumento = "Indicador de Situação de Cancelamento do Documento";
            public static readonly string ObjType = "Tipo Objeto";
        }

        /// <summary>
        /// ID is the only field built with the two trailing true arguments; the other numeric
        /// fields pass just a DbType.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes a number in place of a DbType: 5 here, 14 for
        /// CodigoDoParticipante and 1 for the cancellation indicator. Their properties read them
        /// with GetString.
        /// </summary>
        private TableAdapterField _SerieSubserieDoDocumento = new TableAdapterField(FieldsName.SerieSubserieDoDocumento, FieldsDescription.SerieSubserieDoDocumento, 5);
        private TableAdapterField _NumeroDoDocumento = new TableAdapterField(FieldsName.NumeroDoDocumento, FieldsDescription.NumeroDoDocumento, DbType.Int32);
        private TableAdapterField _DataDeEmissaoDoDocumento = new TableAdapterField(FieldsName.DataDeEmissaoDoDocumento, FieldsDescription.DataDeEmissaoDoDocumento, DbType.Date);
        private TableAdapterField _CodigoDoParticipante = new TableAdapterField(FieldsName.CodigoDoParticipante, FieldsDescription.CodigoDoParticipante, 14);
        /// <summary>
        /// Amount columns pass 17, 2 after DbType.Decimal, while AliquotaDoIRRF passes 5, 2.
        /// </summary>
        private TableAdapterField _ValorTotalDoServico = new TableAdapterField(FieldsName.ValorTotalDoServico, FieldsDescription.ValorTotalDoServico, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorTotalDoDesconto = new TableAdapterField(FieldsName.ValorTotalDoDesconto, FieldsDescription.ValorTotalDoDesconto, DbType.Decimal, 17, 2);
        private TableAdapterField _AliquotaDoIRRF = new TableAdapterField(FieldsName.AliquotaDoIRRF, FieldsDescription.AliquotaDoIRRF, DbType.Decimal, 5, 2);
        private TableAdapterField _BaseDeCalculoDoIRRF = new TableAdapterField(FieldsName.BaseDeCalculoDoIRRF, FieldsDescription.BaseDeCalculoDoIRRF, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDoIRRF = new TableAdapterField(FieldsName.ValorDoIRRF, FieldsDescription.ValorDoIRRF, DbType.Decimal, 17, 2);
        private TableAdapterField _IndicadorDeSituacaoDeCancelamentoDoDocumento = new TableAdapterField(FieldsName.IndicadorDeSituacaoDeCancelamentoDoDocumento, FieldsDescription.IndicadorDeSituacaoDeCancelamentoDoDocumento, 1);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// OnAfterAdd and OnAfterUpdate both go to the same handler, so the items are rewritten on
        /// every save of the master, not only the first.
        /// </summary>
        public Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ() : base(Definition.TableName, false)
        {
            OnAfterAdd += Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ_OnAfterAdd;
            OnAfterUpdate += Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ_OnAfterAdd;
            OnAfterRemove += Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ_OnAfterRemove;
        }

        /// <summary>
        /// Copy constructor. It runs the default constructor first so the three event handlers are
        /// attached, then hands the source row to base.CopyBy.
        /// </summary>
        public Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ(Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ) : this() { base.CopyBy(arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ); }

        /// <summary>
        /// Handles both add and update. It copies the master key and IN86ApuracaoId into each item,
        /// saves the list with SaveLines, and then marks each item eState.Unknown. The keys must be
        /// copied before SaveLines so the items are saved pointing at this master. Because this
        /// runs after the add, this.ID is read once the master has been stored. Example: master ID
        /// 7 with IN86ApuracaoId 3 saves every item with
        /// IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ = 7 and IN86ApuracaoId = 3.
        /// </summary>
        private void Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            this.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs.ForEach(c => { c.IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ = this.ID; c.IN86ApuracaoId = this.IN86ApuracaoId; });
            this.SaveLines(this.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs);
            // The reset comes after SaveLines, so SaveLines sees each item's state as it was
            // before the save.
            this.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs.ForEach(c => { c.StateRecord = Obberel.DI.eState.Unknown; });
        }

        /// <summary>
        /// Runs after the master is removed and calls Remove on each item one at a time. Rows that
        /// are not in the current list are not touched by this handler.
        /// </summary>
        private void Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Replaces the item list with the rows DBGaldeZa.GetAll returns. It passes this row's ID
        /// and IN86ApuracaoId as filter pairs keyed by the item class's column names. Set both
        /// values first. With ID 7 and IN86ApuracaoId 3, the pairs are
        /// (IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ, 7) and (IN86ApuracaoId, 3). Any
        /// unsaved changes held in the old list are dropped with it.
        /// </summary>
        public void PreencherLinhas()
        {
            this.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs = DBGaldeZa.GetAll<Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ>(new KeyValuePair<string, object>(Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ.FieldsName.IdArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ, this.ID), new KeyValuePair<string, object>(Arquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ.FieldsName.IN86ApuracaoId, this.IN86ApuracaoId));
        }

        /// <summary>
        /// Each property below stores into its TableAdapterField and reads back through GetInt32,
        /// GetString, GetDecimal or GetDateTime. The item handler reads this value after an add or
        /// update and copies it into every child row.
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
        /// Copied onto each item on save, and used as the second filter when PreencherLinhas loads
        /// items.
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

        public decimal ValorTotalDoServico
        {
            get
            {
                return _ValorTotalDoServico.GetDecimal();
            }

            set
            {
                this._ValorTotalDoServico.Value = value;
            }
        }

        public decimal ValorTotalDoDesconto
        {
            get
            {
                return _ValorTotalDoDesconto.GetDecimal();
            }

            set
            {
                this._ValorTotalDoDesconto.Value = value;
            }
        }

        public decimal AliquotaDoIRRF
        {
            get
            {
                return _AliquotaDoIRRF.GetDecimal();
            }

            set
            {
                this._AliquotaDoIRRF.Value = value;
            }
        }

        public decimal BaseDeCalculoDoIRRF
        {
            get
            {
                return _BaseDeCalculoDoIRRF.GetDecimal();
            }

            set
            {
                this._BaseDeCalculoDoIRRF.Value = value;
            }
        }

        public decimal ValorDoIRRF
        {
            get
            {
                return _ValorDoIRRF.GetDecimal();
            }

            set
            {
                this._ValorDoIRRF.Value = value;
            }
        }

        /// <summary>
        /// Backed by the text field sized 1.
        /// </summary>
        public string IndicadorDeSituacaoDeCancelamentoDoDocumento
        {
            get
            {
                return _IndicadorDeSituacaoDeCancelamentoDoDocumento.GetString();
            }

            set
            {
                this._IndicadorDeSituacaoDeCancelamentoDoDocumento.Value = value;
            }
        }

        /// <summary>
        /// Plain Int32 column with no link to the item handling above.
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
