/*
 * Stores NFS-e blocks and the approved-sequence rows that belong to them, and imports both from an
 * XML file. Bloco maps one block per row, with status, inscrição sequencial, block sequence,
 * creation time and entity. It refuses to add a block whose entity, InscricaoSequencial and
 * SequencialDoBloco already exist together. ServicoDeBloco.ImportarBloco deserializes the file
 * into Pre_NFS_E_XML. Then, inside one transaction, it saves a new Bloco first and uses its Id as
 * the BlocoId of one BlocoNfse row per detail record. ObterBlocos and ObterNotasPorBloco read the
 * saved blocks and their rows back as DataTables.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.Nfse.Bloco
{
    /// <summary>
    /// Queries and the duplicate check find columns by the strings in FieldsName, so renaming one
    /// changes which column those lookups target.
    /// </summary>
    public class Bloco : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "Bloco";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string StatusId = "StatusId";
            public static readonly string InscricaoSequencial = "InscricaoSequencial";
            public static readonly string SequencialDoBloco = "SequencialDoBloco";
            public static readonly string DataDeCriacao = "DataDeCriacao";
            public static readonly string EntidadeId = "EntidadeId";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "ID";
            public static readonly string StatusId = "Status";
            public static readonly string InscricaoSequencial = "Insq. Seq.";
            public static readonly string SequencialDoBloco = "Seq. Bloco";
            public static readonly string DataDeCriacao = "Data de Criação";
            public static readonly string EntidadeId = "EntidadeId";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
                                              DbType.Int64, 11, 0, true, true);
        private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        private readonly TableAdapterField m_InscricaoSequencial = new TableAdapterField(FieldsName.InscricaoSequencial, FieldsDescription.InscricaoSequencial,
                                                                     DbType.Int64);
        private readonly TableAdapterField m_SequencialDoBloco = new TableAdapterField(FieldsName.SequencialDoBloco, FieldsDescription.SequencialDoBloco, DbType.Int64);
        private readonly TableAdapterField m_DataDeCriacao = new TableAdapterField(FieldsName.DataDeCriacao, FieldsDescription.DataDeCriacao, DbType.DateTime);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        public Bloco() : base(Definition.TableName, false)
        {
            // The handler is attached in this constructor, so copies made through Bloco(Bloco),
            // which chains here, carry the duplicate check as well.
            OnBeforeAdd += Bloco_OnBeforeAdd;
        }

        private void Bloco_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // Looks for saved blocks that match this instance's EntidadeId, InscricaoSequencial
            // and SequencialDoBloco all at once. For example, with entity 3, inscrição 1001,
            // sequence 5 already stored, adding another 3/1001/5 throws, while 3/1001/6 or
            // 4/1001/5 passes.
            var blocosJaCadastrados = DBTaxOne.GetAll<Bloco>(new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId),
                                                            new KeyValuePair<string, object>(FieldsName.InscricaoSequencial, InscricaoSequencial),
                                                            new KeyValuePair<string, object>(FieldsName.SequencialDoBloco, SequencialDoBloco));
            if (blocosJaCadastrados.Any())
            {
                // The message names only the two sequence numbers, although the entity is part of
                // the match too.
                throw new Exception($"Bloco com Insq. Sequencial [{InscricaoSequencial}] e Seq. Bloco [{SequencialDoBloco}] já cadastrado.");
            }
        }

        /// <summary>
        /// Builds a fresh instance, which already has the duplicate check attached, then fills it
        /// from pBloco through CopyBy.
        /// </summary>
        public Bloco(Bloco pBloco) : this() => CopyBy(pBloco);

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
        /// Casts the stored integer straight to SatatusBlocoEnum, so a number with no named member
        /// comes back as an unnamed enum value instead of failing. The setter stores the member's
        /// number via To&lt;int&gt;.
        /// </summary>
        public SatatusBlocoEnum StatusIdEnum
        {
            get => (SatatusBlocoEnum)StatusId;
            set => StatusId = value.To<int>();
        }
        public long InscricaoSequencial
        {
            get
            {
                return m_InscricaoSequencial.GetInt64();
            }
            set
            {
                m_InscricaoSequencial.Value = value;
            }
        }

        public long SequencialDoBloco
        {
            get
            {
                return m_SequencialDoBloco.GetInt64();
            }
            set
            {
                m_SequencialDoBloco.Value = value;
            }
        }

        public DateTime DataDeCriacao
        {
            get
            {
                return m_DataDeCriacao.GetDateTime();
            }
            set
            {
                m_DataDeCriacao.Value = value;
            }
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
    }

    public class ServicoDeBloco
    {
        /// <summary>
        /// FileMode.Open throws when caminhoXml does not exist, before any database work starts.
        /// The stream is closed as soon as deserialization ends, so the file is not held open
        /// during the inserts.
        /// </summary>
        public void ImportarBloco(string inscSeq,
                                  string seqBloco,
                                  string caminhoXml, SettingEntityEnv setting)
        {
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Pre_NFS_E_XML));
            Pre_NFS_E_XML blocoNfse;
            using (var fs = new System.IO.FileStream(caminhoXml, System.IO.FileMode.Open))
            {
                blocoNfse = (Pre_NFS_E_XML)xmlSerializer.Deserialize(fs);
            }

            IncluirBloco(inscSeq, seqBloco, blocoNfse, setting);
        }

        private void IncluirBloco(string inscSeq, string seqBloco, Pre_NFS_E_XML blocoNfse, SettingEntityEnv setting)
        {
            // The header and the detail rows share this transaction. Complete is reached only if
            // the header save, the loop and SaveLines all finish without throwing, so an exception
            // such as the duplicate-block check leaves it uncalled.
            using (var tran = TransManager.GetTrans())
            {
                // The header must be saved before the loop, because each detail row copies
                // bloco.Id into BlocoId.
                var bloco = ObterBloco(inscSeq, seqBloco, setting);

                var blocosNfse = new List<BlocoNfse>();
                foreach (var item in blocoNfse.Detalhes_Pre_NFS_e)
                {
                    var blocoNew = DBTaxOne.CreateObject<BlocoNfse>();
                    // Each detail record becomes one row that holds its sequence text converted to
                    // long and its validation code; the other Reg_Detalhe fields are not stored.
                    // An empty detail array leaves a block with no rows.
                    blocoNew.SeqAprovado = item.Pre_NFS_E_Det_Seq.To<long>();
                    blocoNew.BlocoId = bloco.Id;
                    blocoNew.CodigoValidacao = item.Pre_NFS_E_Det_Cod_Validacao;

                    blocosNfse.Add(blocoNew);
                }

                // All the rows go to SaveLines in a single call after the loop, rather than
                // through one Save per row.
                DBTaxOne.SaveLines(blocosNfse);

                tran.Complete();
            }
        }

        /// <summary>
        /// Creates and saves a new block on every call, with status Aberto and the local current
        /// time; it does not look up an existing one. Refusing a repeated entity/inscrição/sequence
        /// triple is left to Bloco's OnBeforeAdd check.
        /// </summary>
        private Bloco ObterBloco(string inscSeq, string seqBloco, SettingEntityEnv setting)
        {
            var bloco = DBTaxOne.CreateObject<Bloco>();
            bloco.StatusIdEnum = SatatusBlocoEnum.Aberto;
            bloco.InscricaoSequencial = inscSeq.To<long>();
            bloco.SequencialDoBloco = seqBloco.To<long>();
            bloco.DataDeCriacao = DateTime.Now;
            bloco.EntidadeId = setting.EntityId;

            DBTaxOne.Save(bloco);
            return bloco;
        }

        /// <summary>
        /// Each filter applies only when its argument is set: entidadeId and inscSequencial must be
        /// above zero, and the creation-date range is added when either bound has a value. So
        /// ObterBlocos(0, null, null, 0) queries every block, oldest first.
        /// </summary>
        public System.Data.DataTable ObterBlocos(int entidadeId,
                                                 DateTime? dateStart,
                                                 DateTime? dateEnd,
                                                 long inscSequencial)
        {
            var block = DBTaxOne.CreateObject<Bloco>();

            var query = new TableQuery(block, false);

            if (entidadeId > 0)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.EntidadeId], entidadeId));

            if (dateStart.HasValue || dateEnd.HasValue)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.DataDeCriacao], dateStart, dateEnd));

            if (inscSequencial > 0)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.InscricaoSequencial], inscSequencial));

            query.OrderBy.Add(new OrderBy(new QueryParam(block.Collumns[Bloco.FieldsName.DataDeCriacao]), eOrder.ASC));

            return block.GetData(query);
        }
        /// <summary>
        /// Builds the same filters as ObterBlocos under table alias T0, with no ordering, and
        /// returns the query without running it.
        /// </summary>
        private TableQuery GetBlocoQuery(int entidadeId,
                                                 DateTime? dateStart,
                                                 DateTime? dateEnd,
                                                 long inscSequencial)
        {
            var block = DBTaxOne.CreateObject<Bloco>();

            var query = new TableQuery(block, false, alias: "T0");

            if (entidadeId > 0)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.EntidadeId], entidadeId));

            if (dateStart.HasValue || dateEnd.HasValue)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.DataDeCriacao], dateStart, dateEnd));

            if (inscSequencial > 0)
                query.Where.Add(new QueryParam(block.Collumns[Bloco.FieldsName.InscricaoSequencial], inscSequencial));

            return query;
        }

        /// <summary>
        /// Selects the rows whose BlocoId equals blocoId, ordered by SeqAprovado ascending.
        /// </summary>
        public System.Data.DataTable ObterNotasPorBloco(long blocoId)
        {
            var block = DBTaxOne.CreateObject<BlocoNfse>();

            var query = new TableQuery(block, false);

            query.Where.Add(new QueryParam(block.Collumns[BlocoNfse.FieldsName.BlocoId], blocoId));

            query.OrderBy.Add(new OrderBy(new QueryParam(block.Collumns[BlocoNfse.FieldsName.SeqAprovado]), eOrder.ASC));

            return block.GetData(query);
        }
    }
}
