/*
 * Maps one master record of service invoices issued by third parties to a database table through
 * the TableAdapter base class. Each column is a TableAdapterField, and a typed property reads and
 * writes it. The record also holds a list of item records, which PreencherLinhas loads by matching
 * the master's IN86ApuracaoId and ID. After the master is added or updated, one handler stamps
 * those keys onto every item, saves the items and marks them Unchanged. After the master is
 * removed, each item is removed. Both handlers call ForEach on the list, so it must be assigned,
 * by PreencherLinhas or directly, before the master is saved or removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.DI.Abstracoes;
using GaldeZa.DI.abstracoes;
using GaldeZa.DI.Entidades;
using Obberel.DI;
using System.Data;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_Documentos_Fiscais_e_Similares;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// Persistence and change tracking come from the TableAdapter base. This class adds the column
    /// definitions and keeps the child item list in step with the master's own add, update and
    /// remove events.
    /// </summary>
    public class Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros : TableAdapter
    {

        /// <summary>
        /// The constructor passes this table name to the base class, together with false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros";

        }
        /// <summary>
        /// ID is the only field built with the size, precision and two boolean arguments. The add
        /// handler copies it into every item, so the items receive whatever value ID holds when
        /// that handler runs.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.ID, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// This key is copied into the items and used to filter them in PreencherLinhas, alongside
        /// ID.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32); 
        private TableAdapterField _DocEntry = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.DocEntry, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// String column whose only extra argument is 5.
        /// </summary>
        private TableAdapterField _SerieSubserieDoDocumento = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.SerieSubserieDoDocumento, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.SerieSubserieDoDocumento, 5);
        private TableAdapterField _NumeroDoDocumento = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.NumeroDoDocumento, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.NumeroDoDocumento, DbType.Int32);
        private TableAdapterField _DataDeEmissaoDoDocumento = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.DataDeEmissaoDoDocumento, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.DataDeEmissaoDoDocumento, DbType.Date);
        /// <summary>
        /// String column built with 14 as its extra argument.
        /// </summary>
        private TableAdapterField _CodigoDoParticipante = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.CodigoDoParticipante, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.CodigoDoParticipante, 14);
        /// <summary>
        /// Money columns use the arguments 17 and 2. The rate column further down uses 5 and 2
        /// instead.
        /// </summary>
        private TableAdapterField _ValorTotalDoServico = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.ValorTotalDoServico, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.ValorTotalDoServico, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorTotalDoDesconto = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.ValorTotalDoDesconto, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.ValorTotalDoDesconto, DbType.Decimal, 17, 2);
        private TableAdapterField _AliquotaDoIRRF = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.AliquotaDoIRRF, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.AliquotaDoIRRF, DbType.Decimal, 5, 2);
        private TableAdapterField _BaseDeCalculoDoIRRF = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.BaseDeCalculoDoIRRF, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.BaseDeCalculoDoIRRF, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorDoIRRF = new TableAdapterField(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.ValorDoIRRF, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsDescription.ValorDoIRRF, DbType.Decimal, 17, 2);
        /// <summary>
        /// This uses the unqualified FieldsName and FieldsDescription names, which resolve to the
        /// same nested structs as the fully qualified names above.
        /// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Column names are passed to each TableAdapterField. The item class keeps its own
        /// FieldsName, which PreencherLinhas uses for its filter keys.
        /// </summary>
        public struct FieldsName
        {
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
            public static readonly string ObjType = "ObjType";
        }


        /// <summary>
        /// Display labels in Portuguese, paired one to one with the names in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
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
            public static readonly string ObjType = "Tipo Objeto";
        }

        /// <summary>
        /// The update event reuses the add handler, so items are re-stamped and saved after both an
        /// insert and an update of the master. Only removal has its own handler.
        /// </summary>
        public Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros() : base(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.Definition.TableName, false)
        {
            OnAfterAdd += new TableAdapterEventHandler(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros_OnAfterAdd);
            OnAfterUpdate += new TableAdapterEventHandler(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros_OnAfterAdd);
            OnAfterRemove += new TableAdapterEventHandler(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros_OnAfterRemove);
        }

        /// <summary>
        /// Calling this() first registers the three event handlers before CopyBy copies the other
        /// record's values. The copy therefore behaves like any new instance when it is later saved
        /// or removed.
        /// </summary>
        public Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros(Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros)
            : this()
        {
            CopyBy(arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros);
        }

        /// <summary>
        /// The order of steps matters. Keys are stamped first so the saved items carry the master's
        /// values. SaveLines then writes the list. Finally StateRecord is reset to Unchanged, so
        /// the items are flagged as matching what was just saved.
        /// </summary>
        private void Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // For example, a master with ID 42 and IN86ApuracaoId 7 gives every item
            // IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = 42 and
            // IN86ApuracaoId = 7. Any keys the items held before are overwritten.
            Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => { c.IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = ID; c.IN86ApuracaoId = IN86ApuracaoId; });
            SaveLines(Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros);
            Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Runs after the master's own removal and calls Remove on each item in the list. Items
        /// that exist only in the database, and were never loaded into the list, are not touched
        /// here.
        /// </summary>
        private void Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Replaces the whole list with a fresh query, so any items added to the list in memory but
        /// not yet saved are dropped. It filters on both keys. With IN86ApuracaoId 7 and ID 42,
        /// only items whose IN86ApuracaoId is 7 and whose master id is 42 are returned.
        /// </summary>
        public void PreencherLinhas()
        {

            // The two key pairs use the item class's column names, with the master's current
            // property values as the filter values.
            Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros = DBGaldeZa.GetAll<Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros>(new KeyValuePair<string, object>(Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.IN86ApuracaoId, IN86ApuracaoId),
            new KeyValuePair<string, object>(Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.IdArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros, ID));
        }


        /// <summary>
        /// Every scalar property below follows this pattern: the getter converts the field's value
        /// with a typed Get method, and the setter stores the value into the field's Value.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID.GetInt32();
            }
            set
            {
                _ID.Value = value;
            }
        }

        /// <summary>
        /// A plain auto-property not backed by a TableAdapterField, so it holds no column of this
        /// table. It stays null until assigned.
        /// </summary>
        public List<Arquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros> Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros { get; set; }

        /// <summary>
        /// Also one of the two filter keys in PreencherLinhas, and copied into every item by the
        /// add handler.
        /// </summary>
        public int IN86ApuracaoId
        {
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }
            set
            {
                _IN86ApuracaoId.Value = value;
            }
        }

        /// <summary>
        /// Stored as a DbType.Int32 column.
        /// </summary>
        public int DocEntry
        {
            get
            {
                return _DocEntry.GetInt32();
            }
            set
            {
                _DocEntry.Value = value;
            }
        }

        /// <summary>
        /// Backed by the string field built with 5 as its extra argument.
        /// </summary>
        public string SerieSubserieDoDocumento
        {
            get
            {
                return _SerieSubserieDoDocumento.GetString();
            }
            set
            {
                _SerieSubserieDoDocumento.Value = value;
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
                _NumeroDoDocumento.Value = value;
            }
        }

        /// <summary>
        /// The property exposes a full DateTime, while its field is declared as DbType.Date.
        /// </summary>
        public DateTime DataDeEmissaoDoDocumento
        {
            get
            {
                return _DataDeEmissaoDoDocumento.GetDateTime();
            }
            set
            {
                _DataDeEmissaoDoDocumento.Value = value;
            }
        }

        /// <summary>
        /// Backed by the string field built with 14 as its extra argument.
        /// </summary>
        public string CodigoDoParticipante
        {
            get
            {
                return _CodigoDoParticipante.GetString();
            }
            set
            {
                _CodigoDoParticipante.Value = value;
            }
        }

        /// <summary>
        /// Service total, backed by a decimal field built with 17 and 2.
        /// </summary>
        public decimal ValorTotalDoServico
        {
            get
            {
                return _ValorTotalDoServico.GetDecimal();
            }
            set
            {
                _ValorTotalDoServico.Value = value;
            }
        }

        /// <summary>
        /// Discount total, using the same decimal arguments as the service total.
        /// </summary>
        public decimal ValorTotalDoDesconto
        {
            get
            {
                return _ValorTotalDoDesconto.GetDecimal();
            }
            set
            {
                _ValorTotalDoDesconto.Value = value;
            }
        }

        /// <summary>
        /// The IRRF rate is the one decimal field built with 5 and 2 instead of 17 and 2.
        /// </summary>
        public decimal AliquotaDoIRRF
        {
            get
            {
                return _AliquotaDoIRRF.GetDecimal();
            }
            set
            {
                _AliquotaDoIRRF.Value = value;
            }
        }

        /// <summary>
        /// IRRF base, using the same 17 and 2 arguments as the other amounts.
        /// </summary>
        public decimal BaseDeCalculoDoIRRF
        {
            get
            {
                return _BaseDeCalculoDoIRRF.GetDecimal();
            }
            set
            {
                _BaseDeCalculoDoIRRF.Value = value;
            }
        }

        /// <summary>
        /// IRRF amount, stored independently of the rate and base. No code here derives it from
        /// them.
        /// </summary>
        public decimal ValorDoIRRF
        {
            get
            {
                return _ValorDoIRRF.GetDecimal();
            }
            set
            {
                _ValorDoIRRF.Value = value;
            }
        }

        /// <summary>
        /// Object type, stored as a DbType.Int32 column like DocEntry.
        /// </summary>
        public int ObjType
        {
            get
            {
                return _ObjType.GetInt32();
            }
            set
            {
                _ObjType.Value = value;
            }
        }

    }

}
