/*
 * Maps one row of the HistoricoContabilizacao table onto a TableAdapter. Each column is held in a
 * TableAdapterField built from the FieldsName and FieldsDescription strings. Each public property
 * reads that field through a typed getter and writes back to its Value, so the properties keep no
 * copy of their own.
 */
using Obberel.DI;
using System;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao
{
    public class HistoricoContabilizacao : TableAdapter
    {
        public struct Definition
        {
            static public readonly string TableName = "HistoricoContabilizacao";
        }

        public struct FieldsName
        {
            static public readonly string Id = "Id";
            static public readonly string ApuracaoId = "ApuracaoId";
            static public readonly string Data = "Data";
            static public readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            static public readonly string Id = "Nº";
            static public readonly string ApuracaoId = "Nº Apuração";
            static public readonly string Data = "Data";
            static public readonly string Descricao = "Descrição";
        }

        /// <summary>
        /// Only Id is built with the longer argument list. The other three pass just name,
        /// description and either a DbType or, for Descricao, a number in place of the type.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _ApuracaoId = new TableAdapterField(FieldsName.ApuracaoId, FieldsDescription.ApuracaoId, DbType.Int32);
        TableAdapterField _Data = new TableAdapterField(FieldsName.Data, FieldsDescription.Data, DbType.DateTime);
        TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 600);

        public HistoricoContabilizacao() : base(Definition.TableName, false)
        {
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

        public DateTime Data
        {
            get { return _Data.GetDateTime(); }
            set { this._Data.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { this._Descricao.Value = value; }
        }
    }
}
