/*
 * Maps one imported RPS record per row, tied to an entity and carrying a status from
 * StatusBlocoAidfEnum. ServicoDeBlocoAidf.ImportarArquivo creates these rows from a fixed-width
 * text file, filling NumeroRps, CodigoVerificacao, EntidadeId, the import date and the status
 * Disponivel. BatchId and NumeroNfse are left unset on import. Unlike Bloco, no duplicate check is
 * attached to this adapter.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse.BlocoAidf
{
    public class BlocoAidf : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "BlocoAidf";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string StatusId = "StatusId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataDeImportacao = "DataDeImportacao";
            public static readonly string NumeroRps = "NumeroRps";
            public static readonly string CodigoVerificacao = "CodigoVerificacao";
            public static readonly string BatchId = "BatchId";
            public static readonly string NumeroNfse = "NumeroNfse";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string StatusId = "Status";
            public static readonly string EntidadeId = "ID Entidade";
            public static readonly string DataDeImportacao = "Data de Importação";
            public static readonly string NumeroRps = "Número do RPS";
            public static readonly string CodigoVerificacao = "Código de Verificação";
            public static readonly string BatchId = "ID Lote";
            public static readonly string NumeroNfse = "Número da NFSe";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
                                                                      DbType.Int64, 11, 0, true, true);
        /// <summary>
        /// Stores the number of a StatusBlocoAidfEnum member; StatusIdEnum reads and sets it by
        /// member name.
        /// </summary>
        private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataDeImportacao = new TableAdapterField(FieldsName.DataDeImportacao, FieldsDescription.DataDeImportacao, DbType.DateTime);
        /// <summary>
        /// The import fills this from ten characters of each line, converted with To&lt;long&gt;.
        /// </summary>
        private readonly TableAdapterField m_NumeroRps = new TableAdapterField(FieldsName.NumeroRps, FieldsDescription.NumeroRps, DbType.Int64);
        /// <summary>
        /// Uses the overload that takes a number instead of a DbType; the import fills it with the
        /// text SubStringAteFinal(21) returns for each line.
        /// </summary>
        private readonly TableAdapterField m_CodigoVerificacao = new TableAdapterField(FieldsName.CodigoVerificacao, FieldsDescription.CodigoVerificacao, 40);
        private readonly TableAdapterField m_BatchId = new TableAdapterField(FieldsName.BatchId, FieldsDescription.BatchId, DbType.Int64);
        /// <summary>
        /// NumeroNfse is Int64 here, whereas BlocoNfse keeps its NumeroNfse as a string.
        /// </summary>
        private readonly TableAdapterField m_NumeroNfse = new TableAdapterField(FieldsName.NumeroNfse, FieldsDescription.NumeroNfse, DbType.Int64);

        public BlocoAidf() : base(Definition.TableName, false)
        {

        }
        /// <summary>
        /// Chains to the parameterless constructor, then takes blocoAidf's values through CopyBy.
        /// </summary>
        public BlocoAidf(BlocoAidf blocoAidf) : this() => CopyBy(blocoAidf);

        public long Id
        {
            get
            {
                return m_Id.GetInt64();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public int StatusId
        {
            get
            {
                return m_StatusId.GetInt32();
            }
            set
            {
                m_StatusId.Value = value;
            }
        }

        /// <summary>
        /// Works like Bloco.StatusIdEnum: an integer with no named StatusBlocoAidfEnum member comes
        /// back as an unnamed value rather than throwing.
        /// </summary>
        public StatusBlocoAidfEnum StatusIdEnum
        {
            get => (StatusBlocoAidfEnum)StatusId;
            set => StatusId = value.To<int>();
        }

        public int EntidadeId
        {
            get
            {
                return m_EntidadeId.GetInt32();
            }
            set
            {
                m_EntidadeId.Value = value;
            }
        }

        /// <summary>
        /// The import writes DateTime.Now.Date, so the time part is midnight and every row imported
        /// on one day shares the same value.
        /// </summary>
        public DateTime DataDeImportacao
        {
            get
            {
                return m_DataDeImportacao.GetDateTime();
            }
            set
            {
                m_DataDeImportacao.Value = value;
            }
        }

        public long NumeroRps
        {
            get
            {
                return m_NumeroRps.GetInt64();
            }
            set
            {
                m_NumeroRps.Value = value;
            }
        }


        public string CodigoVerificacao
        {
            get
            {
                return m_CodigoVerificacao.GetString();
            }
            set
            {
                m_CodigoVerificacao.Value = value;
            }
        }

        public long BatchId
        {
            get
            {
                return m_BatchId.GetInt64();
            }
            set
            {
                m_BatchId.Value = value;
            }
        }


        public long NumeroNfse
        {
            get
            {
                return m_NumeroNfse.GetInt64();
            }
            set
            {
                m_NumeroNfse.Value = value;
            }
        }
    }
}
