/*
 * Maps one row per approved pre-NFS-e sequence inside a block, linked to its Bloco through
 * BlocoId. ServicoDeBloco.IncluirBloco fills SeqAprovado, CodigoValidacao and BlocoId on import,
 * and ServicoDeBloco.ObterNotasPorBloco reads the rows back by BlocoId, ordered by SeqAprovado.
 * IncluirBloco leaves BatchId and NumeroNfse unset.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Nfse.Bloco
{
    public class BlocoNfse : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "BlocoNfse";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string SeqAprovado = "SeqAprovado";
            public static readonly string CodigoValidacao = "CodigoValidacao";
            public static readonly string BlocoId = "BlocoId";
            public static readonly string BatchId = "BatchId";
            public static readonly string NumeroNfse = "NumeroNfse";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "ID";
            public static readonly string SeqAprovado = "Seq. Pré Aprovado";
            public static readonly string CodigoValidacao = "Código de Validação";
            public static readonly string BlocoId = "BlocoId";
            public static readonly string BatchId = "Nº do Lote NFS-e";
            public static readonly string NumeroNfse = "Nº NFS-e";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id,
                                                                                    DbType.Int64, 11, 0, true, true);
        private readonly TableAdapterField m_SeqAprovado = new TableAdapterField(FieldsName.SeqAprovado, FieldsDescription.SeqAprovado, DbType.Int64);

        /// <summary>
        /// CodigoValidacao and NumeroNfse use the constructor overload that takes a number in place
        /// of a DbType, and their properties read and write strings.
        /// </summary>
        private readonly TableAdapterField m_CodigoValidacao = new TableAdapterField(FieldsName.CodigoValidacao, FieldsDescription.CodigoValidacao, 100);
        /// <summary>
        /// Holds the Id of the owning Bloco; IncluirBloco sets it only after that Bloco has been
        /// saved, so the Id is available.
        /// </summary>
        private readonly TableAdapterField m_BlocoId = new TableAdapterField(FieldsName.BlocoId, FieldsDescription.BlocoId, DbType.Int64);
        private readonly TableAdapterField m_BatchId = new TableAdapterField(FieldsName.BatchId, FieldsDescription.BatchId, DbType.Int64);
        private readonly TableAdapterField m_NumeroNfse = new TableAdapterField(FieldsName.NumeroNfse, FieldsDescription.NumeroNfse, 20);

        public BlocoNfse() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Takes a Bloco, not a BlocoNfse, and fills this row from it through CopyBy.
        /// </summary>
        public BlocoNfse(Bloco pBlocoNfse) : this() => CopyBy(pBlocoNfse);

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

        public long SeqAprovado
        {
            get
            {
                return m_SeqAprovado.GetInt64();
            }
            set
            {
                m_SeqAprovado.Value = value;
            }
        }

        public string CodigoValidacao
        {
            get
            {
                return m_CodigoValidacao.GetString();
            }
            set
            {
                m_CodigoValidacao.Value = value;
            }
        }

        public long BlocoId
        {
            get
            {
                return m_BlocoId.GetInt64();
            }
            set
            {
                m_BlocoId.Value = value;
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
        /// <summary>
        /// NumeroNfse is text here, while BlocoAidf stores its NumeroNfse as Int64.
        /// </summary>
        public string NumeroNfse
        {
            get
            {
                return m_NumeroNfse.GetString();
            }
            set
            {
                m_NumeroNfse.Value = value;
            }
        }
    }
}
