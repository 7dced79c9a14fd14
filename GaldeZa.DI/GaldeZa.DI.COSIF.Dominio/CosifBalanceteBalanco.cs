/*
 * Maps one account line of an apuração to a row of the CosifBalanceteBalanco table. CosifApuracao
 * owns these rows: it sets CosifApuracaoId before saving them and loads them back by that Id and
 * by TipoRegistro, using 1 for balancete lines and 2 for balanço lines. It then groups them by
 * CodigoContaCosif, skipping a zero ValorTotalConta when asked. ObterColunasParaExcel supplies a
 * column-to-label map for a subset of the fields.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Dominio.Enumeradores;

namespace GaldeZa.DI.COSIF.Dominio
{
    public class CosifBalanceteBalanco : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = $"CosifBalanceteBalanco";
        }

        /// <summary>
        /// Column names; CosifApuracao also uses them to look up the CosifApuracaoId and
        /// TipoRegistro columns when filtering.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = $"Id";
            public static readonly string CosifApuracaoId = $"CosifApuracaoId";
            public static readonly string Ordem = $"Ordem";
            public static readonly string CodigoContaContabil = $"CodigoContaContabil";
            public static readonly string NomeContaContabil = $"NomeContaContabil";
            public static readonly string CodigoContaCosif = $"CodigoContaCosif";
            public static readonly string ValorTotalConta = $"ValorTotalConta";
            public static readonly string TipoRegistro = $"TipoRegistro";
            public static readonly string TipoConta = $"TipoConta";
            public static readonly string CatId = $"CatId";
            public static readonly string Origem = $"Origem";
        }

        /// <summary>
        /// Labels paired with each column; ObterColunasParaExcel reuses them as headers.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = $"Nº";
            public static readonly string CosifApuracaoId = $"Nº Apuração";
            public static readonly string Ordem = $"Ordem";
            public static readonly string CodigoContaContabil = $"Código Conta Contábil";
            public static readonly string NomeContaContabil = $"Nome Conta Contábil";
            public static readonly string CodigoContaCosif = $"Código Conta Cosif";
            public static readonly string ValorTotalConta = $"Valor do Total da Conta";
            public static readonly string TipoRegistro = $"Tipo Registro";
            public static readonly string TipoConta = $"Tipo Conta";
            public static readonly string CatId = $"CatId";
            public static readonly string Origem = $"Origem";
        }

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Link to the owning apuração, written by CosifApuracao's add/update handler just before
        /// the row is saved.
        /// </summary>
        private TableAdapterField _CosifApuracaoId = new TableAdapterField(FieldsName.CosifApuracaoId, FieldsDescription.CosifApuracaoId, DbType.Int32);
        private TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);
        private TableAdapterField _CodigoContaContabil = new TableAdapterField(FieldsName.CodigoContaContabil, FieldsDescription.CodigoContaContabil, 20);
        private TableAdapterField _NomeContaContabil = new TableAdapterField(FieldsName.NomeContaContabil, FieldsDescription.NomeContaContabil, 100);
        /// <summary>
        /// Grouping key for the parent's Arquivo properties; rows sharing a code land in one group.
        /// </summary>
        private TableAdapterField _CodigoContaCosif = new TableAdapterField(FieldsName.CodigoContaCosif, FieldsDescription.CodigoContaCosif, 20);
        /// <summary>
        /// Read as a decimal; the parent compares it with 0 to decide whether a row is listed when
        /// a NaoListar flag is set.
        /// </summary>
        private TableAdapterField _ValorTotalConta = new TableAdapterField(FieldsName.ValorTotalConta, FieldsDescription.ValorTotalConta, DbType.Decimal, 25, 8);
        /// <summary>
        /// Stored as a plain Int32 rather than the TipoRegistroBacenEnum used in the report and
        /// parameter types; the parent expects 1 or 2 here.
        /// </summary>
        private TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, DbType.Int32);
        private TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 3);
        private TableAdapterField _CatId = new TableAdapterField(FieldsName.CatId, FieldsDescription.CatId, DbType.Int32);
        /// <summary>
        /// Stored as Int32 and exposed by the Origem property as OrigemDadosEnum.
        /// </summary>
        private TableAdapterField _Origem = new TableAdapterField(FieldsName.Origem, FieldsDescription.Origem, DbType.Int32);

        /// <summary>
        /// Unlike CosifApuracao, this constructor subscribes no events.
        /// </summary>
        public CosifBalanceteBalanco() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copies values through the base CopyBy, as the parent's copy constructor does.
        /// </summary>
        public CosifBalanceteBalanco(CosifBalanceteBalanco cosifBalanceteBalanco)
        {
            base.CopyBy(cosifBalanceteBalanco);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int CosifApuracaoId
        {
            get { return _CosifApuracaoId.GetInt32(); }
            set { _CosifApuracaoId.Value = value; }
        }
        public int Ordem
        {
            get { return _Ordem.GetInt32(); }
            set { _Ordem.Value = value; }
        }
        public string CodigoContaContabil
        {
            get { return _CodigoContaContabil.GetString(); }
            set { _CodigoContaContabil.Value = value; }
        }
        public string NomeContaContabil
        {
            get { return _NomeContaContabil.GetString(); }
            set { _NomeContaContabil.Value = value; }
        }
        public string CodigoContaCosif
        {
            get { return _CodigoContaCosif.GetString(); }
            set { _CodigoContaCosif.Value = value; }
        }
        public decimal ValorTotalConta
        {
            get { return _ValorTotalConta.GetDecimal(); }
            set { _ValorTotalConta.Value = value; }
        }
        public int TipoRegistro
        {
            get { return _TipoRegistro.GetInt32(); }
            set { _TipoRegistro.Value = value; }
        }
        public string TipoConta
        {
            get { return _TipoConta.GetString(); }
            set { _TipoConta.Value = value; }
        }
        public int CatId
        {
            get { return _CatId.GetInt32(); }
            set { _CatId.Value = value; }
        }
        /// <summary>
        /// The getter casts the stored integer, so a number with no named OrigemDadosEnum member
        /// still comes back as that value rather than failing.
        /// </summary>
        public OrigemDadosEnum Origem
        {
            get { return (OrigemDadosEnum)_Origem.GetInt32(); }
            set { _Origem.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary on each call, keyed by column name with the label as value; Id,
        /// CosifApuracaoId, TipoRegistro and Origem are not included.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.Ordem, FieldsDescription.Ordem},
                {FieldsName.CodigoContaContabil, FieldsDescription.CodigoContaContabil},
                {FieldsName.NomeContaContabil, FieldsDescription.NomeContaContabil},
                {FieldsName.CodigoContaCosif, FieldsDescription.CodigoContaCosif},
                {FieldsName.ValorTotalConta, FieldsDescription.ValorTotalConta },
                {FieldsName.TipoConta, FieldsDescription.TipoConta },
                {FieldsName.CatId, FieldsName.CatId }
            };
        }
    }
}
