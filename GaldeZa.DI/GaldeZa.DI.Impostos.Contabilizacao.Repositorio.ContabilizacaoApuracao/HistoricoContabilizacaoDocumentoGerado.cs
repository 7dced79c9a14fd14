/*
 * Maps one row of HistoricoContabilizacaoDocumentoGerado, a record tied to an ApuracaoId. It
 * carries a tax name, status, document number and type, creation date, value, user and entity.
 * Each column is a TableAdapterField named from FieldsName and labelled from FieldsDescription.
 * Each property converts through the matching typed getter (GetInt32, GetString, GetDateTime,
 * GetDecimal) and stores back into Value. An instance is created either empty with the table name,
 * or from another instance passed to the inherited CopyBy.
 */
using System;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao
{
    public class HistoricoContabilizacaoDocumentoGerado : TableAdapter
    {
        public struct Definition
        {
            static public readonly string TableName = "HistoricoContabilizacaoDocumentoGerado";
        }

        public struct FieldsName
        {
            static public readonly string Id = "Id";
            static public readonly string ApuracaoId = "ApuracaoId";
            static public readonly string Imposto = "Imposto";
            static public readonly string StatusId = "StatusId";
            static public readonly string DocEntry = "DocEntry";
            static public readonly string ObjType = "ObjType";
            static public readonly string DataCriacao = "DataCriacao";
            static public readonly string Valor = "Valor";
            static public readonly string UserId = "UserId";
            static public readonly string EntidadeId = "EntidadeId";
        }

        public struct FieldsDescription
        {
            static public readonly string Id = "Nº";
            static public readonly string ApuracaoId = "Nº Apuração";
            static public readonly string Imposto = "Imposto";
            static public readonly string StatusId = "Status";
            static public readonly string DocEntry = "Nº Documento";
            static public readonly string ObjType = "Tipo Documento";
            static public readonly string DataCriacao = "Data Criação";
            static public readonly string Valor = "Valor";
            static public readonly string UserId = "Usuário";
            static public readonly string EntidadeId = "Entidade";
        }

        /// <summary>
        /// Id is the only field given the extra arguments after its type; every other field uses
        /// the short form.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _ApuracaoId = new TableAdapterField(FieldsName.ApuracaoId, FieldsDescription.ApuracaoId, DbType.Int32);
        /// <summary>
        /// Imposto is declared without a DbType, with 400 in that position, and its property reads
        /// it with GetString.
        /// </summary>
        TableAdapterField _Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, 400);
        TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        TableAdapterField _DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);
        /// <summary>
        /// Valor is the only decimal column and its property reads it with GetDecimal, so a change
        /// of DbType here has to be kept in step with that getter.
        /// </summary>
        TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);
        TableAdapterField _UserId = new TableAdapterField(FieldsName.UserId, FieldsDescription.UserId, DbType.Int32);
        TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        public HistoricoContabilizacaoDocumentoGerado() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Unlike the default constructor, this one chains to the parameterless base constructor
        /// and passes no table name. It then hands the source instance to CopyBy, with no null
        /// check made here.
        /// </summary>
        public HistoricoContabilizacaoDocumentoGerado(HistoricoContabilizacaoDocumentoGerado historicoContabilizacaoApuracao) : base()
        {
            CopyBy(historicoContabilizacaoApuracao);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { this._Id.Value = value; }
        }

        public int ApuracaoId
        {
            get { return _ApuracaoId.GetInt32(); }
            set { this._ApuracaoId.Value = value; }
        }

        public string Imposto
        {
            get { return _Imposto.GetString(); }
            set { this._Imposto.Value = value; }
        }

        public int StatusId
        {
            get { return _StatusId.GetInt32(); }
            set { this._StatusId.Value = value; }
        }

        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { this._DocEntry.Value = value; }
        }

        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { this._ObjType.Value = value; }
        }

        /// <summary>
        /// Nothing in this class fills DataCriacao, so it holds only what a caller or CopyBy puts
        /// into it.
        /// </summary>
        public DateTime DataCriacao
        {
            get { return _DataCriacao.GetDateTime(); }
            set { this._DataCriacao.Value = value; }
        }

        public int UserId
        {
            get { return _UserId.GetInt32(); }
            set { this._UserId.Value = value; }
        }

        /// <summary>
        /// Valor is declared after UserId even though its field comes before UserId; the property
        /// order does not follow the field order.
        /// </summary>
        public decimal Valor
        {
            get { return _Valor.GetDecimal(); }
            set { this._Valor.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { this._EntidadeId.Value = value; }
        }
    }
}
