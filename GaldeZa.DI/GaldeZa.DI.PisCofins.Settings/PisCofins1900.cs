/*
 * Maps one row of the PisCofins1900 table onto typed properties through the TableAdapter base. For
 * an entity and a settings period it stores a CNPJ, model, series, subseries and situation codes,
 * a total revenue amount, a document count, separate PIS and COFINS CST codes, a CFOP, free
 * complementary text and an analytic account code. Apart from the three id columns,
 * ValorTotalReceitas is the only decimal column and QtdeDocumentos the only integer column; the
 * rest are text. Each property reads its private TableAdapterField through a typed getter and
 * writes through Value.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class PisCofins1900 : TableAdapter 
    {
        /// <summary>
        /// Source of the table name used by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1900";
        }

        /// <summary>
        /// Names mirror the property names exactly; CSTPIS and CSTCOFINS are separate columns, not
        /// one shared CST.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CodigoModelo = "CodigoModelo";
            public static readonly string Serie = "Serie";
            public static readonly string SubSerie = "SubSerie";
            public static readonly string CodigoSituacao = "CodigoSituacao";
            public static readonly string ValorTotalReceitas = "ValorTotalReceitas";
            public static readonly string QtdeDocumentos = "QtdeDocumentos";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string CFOP = "CFOP";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string CodContaAnalitica = "CodContaAnalitica";
        }

        /// <summary>
        /// Labels are matched to names only in the TableAdapterField constructor calls below; the
        /// label for PisCofinsSettingId here reads Nº Configuração.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsSettingId = "Nº Configuração";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CodigoModelo = "Código Modelo";
            public static readonly string Serie = "Série";
            public static readonly string SubSerie = "SubSérie";
            public static readonly string CodigoSituacao = "Código Situação";
            public static readonly string ValorTotalReceitas = "Valor Total Receitas";
            public static readonly string QtdeDocumentos = "Qt. De Documentos";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string CFOP = "CFOP";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string CodContaAnalitica = "Cod. Conta Analítica";
        }

        /// <summary>
        /// Id alone uses the longer overload with 11, 0, true, true; the remaining fields use the
        /// shorter forms.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        /// <summary>
        /// Text columns use the integer overload: 20 for CNPJ, 4 for the model, series, subseries,
        /// situation and both CST codes, 10 for CFOP, 300 for the complementary text and 60 for the
        /// account code.
        /// </summary>
        private TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField _CodigoModelo = new TableAdapterField(FieldsName.CodigoModelo, FieldsDescription.CodigoModelo, 4);
        private TableAdapterField _Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 4);
        private TableAdapterField _SubSerie = new TableAdapterField(FieldsName.SubSerie, FieldsDescription.SubSerie, 4);
        private TableAdapterField _CodigoSituacao = new TableAdapterField(FieldsName.CodigoSituacao, FieldsDescription.CodigoSituacao, 4);
        /// <summary>
        /// ValorTotalReceitas and QtdeDocumentos are stored independently, and nothing here checks
        /// that the count fits the total.
        /// </summary>
        private TableAdapterField _ValorTotalReceitas = new TableAdapterField(FieldsName.ValorTotalReceitas, FieldsDescription.ValorTotalReceitas, DbType.Decimal);
        private TableAdapterField _QtdeDocumentos = new TableAdapterField(FieldsName.QtdeDocumentos, FieldsDescription.QtdeDocumentos, DbType.Int32);
        /// <summary>
        /// Setting the PIS CST never changes the COFINS CST; each has its own field and property.
        /// </summary>
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 4);
        private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 4);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        private TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 300);
        private TableAdapterField _CodContaAnalitica = new TableAdapterField(FieldsName.CodContaAnalitica, FieldsDescription.CodContaAnalitica, 60);

        /// <summary>
        /// Hands Definition.TableName and false to the base after the field initializers have
        /// created every TableAdapterField.
        /// </summary>
        public PisCofins1900() : base(PisCofins1900.Definition.TableName, false)
        {
        }
        /// <summary>
        /// Runs the parameterless constructor before CopyBy, so the instance is bound to its table
        /// name before it is given the source row.
        /// </summary>
        public PisCofins1900(PisCofins1900 pisCofins1900) : this()
        {
            base.CopyBy(pisCofins1900);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public int PisCofinsSettingId
        {
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }
        /// <summary>
        /// The setter passes the CNPJ string to Value without formatting or validating digits or
        /// length.
        /// </summary>
        public string CNPJ
        {
            get { return _CNPJ.GetString(); }
            set { _CNPJ.Value = value; }
        }
        /// <summary>
        /// The model, series, subseries and situation codes are text properties read through
        /// GetString, so codes with leading zeros stay as written.
        /// </summary>
        public string CodigoModelo
        {
            get { return _CodigoModelo.GetString(); }
            set { _CodigoModelo.Value = value; }
        }
        public string Serie
        {
            get { return _Serie.GetString(); }
            set { _Serie.Value = value; }
        }
        public string SubSerie
        {
            get { return _SubSerie.GetString(); }
            set { _SubSerie.Value = value; }
        }
        public string CodigoSituacao
        {
            get { return _CodigoSituacao.GetString(); }
            set { _CodigoSituacao.Value = value; }
        }
        public decimal ValorTotalReceitas
        {
            get { return _ValorTotalReceitas.GetDecimal(); }
            set { _ValorTotalReceitas.Value = value; }
        }
        /// <summary>
        /// QtdeDocumentos is the only integer non-id property and reads through GetInt32 like the
        /// id columns.
        /// </summary>
        public int QtdeDocumentos
        {
            get { return _QtdeDocumentos.GetInt32(); }
            set { _QtdeDocumentos.Value = value; }
        }
        public string CSTPIS
        {
            get { return _CSTPIS.GetString(); }
            set { _CSTPIS.Value = value; }
        }
        public string CSTCOFINS
        {
            get { return _CSTCOFINS.GetString(); }
            set { _CSTCOFINS.Value = value; }
        }
        /// <summary>
        /// CFOP is held as text rather than a number, so it is compared and stored as a string.
        /// </summary>
        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }
        /// <summary>
        /// InformacaoComplementar is a free-text column with the largest integer argument of any
        /// field in the class.
        /// </summary>
        public string InformacaoComplementar
        {
            get { return _InformacaoComplementar.GetString(); }
            set { _InformacaoComplementar.Value = value; }
        }
        /// <summary>
        /// CodContaAnalitica is the last column, a text field read through GetString and written
        /// through Value like the others.
        /// </summary>
        public string CodContaAnalitica
        {
            get { return _CodContaAnalitica.GetString(); }
            set { _CodContaAnalitica.Value = value; }
        }
    }
}
