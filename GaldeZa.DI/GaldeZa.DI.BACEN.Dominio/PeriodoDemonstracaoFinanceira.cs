/*
 * Maps one row of the PeriodosDemonstracoesFinanceiras table onto the TableAdapter base. Each
 * column is a private TableAdapterField named from FieldsName and labelled from FieldsDescription,
 * and each public property reads or writes that field. TipoDemonstrativoEnum and DataBaseMesAno
 * are views over stored columns with no storage of their own. Unlike the COSIF plan classes, this
 * class attaches no after-event handlers and owns no child list.
 */
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.DI.BACEN.Enumeradores;

namespace GaldeZa.DI.BACEN.Dominio
{
    /// <summary>
    /// Representa o Período de Apuração do Demonstrativo Financeiro
    /// </summary>
    public class PeriodoDemonstracaoFinanceira : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);
        private TableAdapterField _TipoDemonstrativoId = new TableAdapterField(FieldsName.TipoDemonstrativoId, FieldsDescription.TipoDemonstrativoId, DbType.Int32);
        private TableAdapterField _BacenApuracaoIdRelacionado = new TableAdapterField(FieldsName.BacenApuracaoIdRelacionado, FieldsDescription.BacenApuracaoIdRelacionado, DbType.Int32);
        private TableAdapterField _DataBase = new TableAdapterField(FieldsName.DataBase, FieldsDescription.DataBase, DbType.DateTime);
        /// <summary>
        /// The only text column, declared with a bare number instead of a DbType, in the same way
        /// as the text columns of the other tables, and read back with GetString.
        /// </summary>
        private TableAdapterField _PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, 3);

        public PeriodoDemonstracaoFinanceira() : base(Definition.TableName) { }
        /// <summary>
        /// Passes the given instance to the inherited CopyBy.
        /// </summary>
        public PeriodoDemonstracaoFinanceira(PeriodoDemonstracaoFinanceira periodosDemonstracoesFinanceiras)
        {
            CopyBy(periodosDemonstracoesFinanceiras);
        }

        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int BacenApuracaoId { get => _BacenApuracaoId.GetInt32(); set => _BacenApuracaoId.Value = value; }
        public int TipoDemonstrativoId { get => _TipoDemonstrativoId.GetInt32(); set => _TipoDemonstrativoId.Value = value; }
        public TipoDemonstrativoEnum TipoDemonstrativoEnum
        {
            // A plain cast, so any stored integer comes back without a check, even one with no
            // named enum member.
            get => (TipoDemonstrativoEnum)TipoDemonstrativoId;
            // Writes through TipoDemonstrativoId, so the enum and integer views always share one
            // field.
            set => TipoDemonstrativoId = (int)value;
        }
        public int BacenApuracaoIdRelacionado { get => _BacenApuracaoIdRelacionado.GetInt32(); set => _BacenApuracaoIdRelacionado.Value = value; }
        public DateTime DataBase { get => _DataBase.GetDateTime(); set => _DataBase.Value = value; }
        /// <summary>
        /// Read-only; formats DataBase as a two-digit month followed by a four-digit year, so month
        /// 7 of a year Y renders as "07" followed by the four digits of Y.
        /// </summary>
        public string DataBaseMesAno { get => _DataBase.GetDateTime().ToString("MMyyyy"); }
        public string PeriodoApuracao { get => _PeriodoApuracao.GetString(); set => _PeriodoApuracao.Value = value; }

        /// <summary>
        /// Table and column names handed to the base constructor and to each field; declared new
        /// over any same-named TableAdapter members.
        /// </summary>
        public new struct Definition
        {
            public static readonly string TableName = "PeriodosDemonstracoesFinanceiras";
        }

        public new struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string TipoDemonstrativoId = "TipoDemonstrativoId";
            public static readonly string BacenApuracaoIdRelacionado = "BacenApuracaoIdRelacionado";
            public static readonly string DataBase = "DataBase";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string TipoDemonstrativoId = "Tipo do Demonstrativo";
            public static readonly string BacenApuracaoIdRelacionado = "Id Apuração Relacionada";
            public static readonly string DataBase = "Data Base";
            public static readonly string PeriodoApuracao = "Período de Apuração";
        }
    }
}
