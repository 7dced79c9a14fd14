/*
 * Describes one row of the RessarcimentoIcmsStEntradas table for the TableAdapter base, exposes it
 * through typed properties and offers one query over it. Each column is a private
 * TableAdapterField built from a FieldsName entry (the column name), a FieldsDescription entry (a
 * display label) and a type or a number, and each property reads and writes its value through that
 * field. GetBySaldos joins this table to RessarcimentoIcmsSt and returns the entry rows of the
 * closed header for the period just before the given start date that still carry a positive
 * SaldoQuantidade. Column lookups in GetBySaldos go by the FieldsName strings, so those strings
 * must stay equal to the names the fields were built with.
 */
namespace GaldeZa.DI.RessarcimentoSt
{
    #region DEPENDENCIAS
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    #endregion

    /// <summary>
    /// Each instance holds one row's values in its m_ fields; GetBySaldos does not read them and
    /// builds its query from fresh objects, so it returns the same result whichever instance it is
    /// called on.
    /// </summary>
    public class RessarcimentoIcmsStEntradas : TableAdapter
    {
        #region CAMPOS
        /// <summary>
        /// ID is the only field built with the seven-argument form: Int32, the numbers 11 and 0 and
        /// two true flags; every other field leaves those arguments out, so whatever the base class
        /// does with the flags happens for ID alone.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the ID of the RessarcimentoIcmsSt header this row belongs to; GetBySaldos joins on
        /// it against that table's ID column and then filters on the header's columns, so which
        /// entries it returns depends on this value pointing at the right header.
        /// </summary>
        private TableAdapterField m_RessarcimentoStId = new TableAdapterField(FieldsName.RessarcimentoStId, FieldsDescription.RessarcimentoStId, DbType.Int32);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// ObjType and DocEntry are stored as plain integers with no number given; GetBySaldos
        /// neither filters nor sorts on them.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
        /// <summary>
        /// String fields take a number in place of a DbType, such as 10 here, 44 for ChaveAcesso
        /// and 2 for UF; the properties accept any string and nothing in this class checks a value
        /// against that number.
        /// </summary>
        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, FieldsDescription.Participante, 30);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        private TableAdapterField m_BPName = new TableAdapterField(FieldsName.BPName, FieldsDescription.BPName, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, FieldsDescription.SUFRAMA, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, FieldsDescription.PkAddres, 400);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);
        private TableAdapterField m_SequencialItem = new TableAdapterField(FieldsName.SequencialItem, FieldsDescription.SequencialItem, DbType.Int32);
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 200);
        /// <summary>
        /// Quantidade and SaldoQuantidade share the Decimal 19, 6 form; SaldoQuantidade is the
        /// column GetBySaldos compares against zero, so it alone decides whether an entry row is
        /// returned.
        /// </summary>
        private TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 19, 6);
        private TableAdapterField m_SaldoQuantidade = new TableAdapterField(FieldsName.SaldoQuantidade, FieldsDescription.SaldoQuantidade, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 19, 6);
        /// <summary>
        /// Decimal fields fall into groups by their second number: 2 for totals such as
        /// ValorMercadorias, BaseIcms, ValorIcmsSt and ValorRessarcir, 6 for quantities, unit
        /// price, rates and MVASt, and 3 for the per-unit bases and values; a new decimal column
        /// stays consistent by taking the form of its group.
        /// </summary>
        private TableAdapterField m_ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, DbType.Decimal, 19, 2);
        private TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        private TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_MVASt = new TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt, DbType.Decimal, 19, 6);
        private TableAdapterField m_BaseIcmsUnitario = new TableAdapterField(FieldsName.BaseIcmsUnitario, FieldsDescription.BaseIcmsUnitario, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorIcmsUnitario = new TableAdapterField(FieldsName.ValorIcmsUnitario, FieldsDescription.ValorIcmsUnitario, DbType.Decimal, 19, 3);
        private TableAdapterField m_BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_BaseIcmsStUnitario = new TableAdapterField(FieldsName.BaseIcmsStUnitario, FieldsDescription.BaseIcmsStUnitario, DbType.Decimal, 19, 3);
        /// <summary>
        /// BaseUnitariaLimite and ValorUnitarioRessarcimento use the same 19, 3 form as the other
        /// per-unit columns; nothing in this class computes them, so whatever fills the row
        /// supplies them already derived.
        /// </summary>
        private TableAdapterField m_BaseUnitariaLimite = new TableAdapterField(FieldsName.BaseUnitariaLimite, FieldsDescription.BaseUnitariaLimite, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorUnitarioRessarcimento = new TableAdapterField(FieldsName.ValorUnitarioRessarcimento, FieldsDescription.ValorUnitarioRessarcimento, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorRessarcir = new TableAdapterField(FieldsName.ValorRessarcir, FieldsDescription.ValorRessarcir, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorRessarcirICMS = new TableAdapterField(FieldsName.ValorRessarcirICMS, FieldsDescription.ValorRessarcirICMS, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorIPIDestacado = new TableAdapterField(FieldsName.ValorIPIDestacado, FieldsDescription.ValorIPIDestacado, DbType.Decimal, 19, 2);
        /// <summary>
        /// CodigoRestituicao is built with the number 1, the smallest of any string field, and its
        /// property still hands it back as a string rather than a char.
        /// </summary>
        private TableAdapterField m_CodigoRestituicao = new TableAdapterField(FieldsName.CodigoRestituicao, FieldsDescription.CodigoRestituicao, 1);
        /// <summary>
        /// ValorFcpIcmsST is the only decimal field built with DbType.Decimal and no further
        /// numbers, so it gets whatever the shorter overload uses instead of one of the 19, 2 / 19,
        /// 6 / 19, 3 forms above.
        /// </summary>
        private TableAdapterField m_ValorFcpIcmsST = new TableAdapterField(FieldsName.ValorFcpIcmsST, FieldsDescription.ValorFcpIcmsST, DbType.Decimal);
        #endregion

        #region CONSTRUTOR
        /// <summary>
        /// Passes the table name, spelled the same as the class, and false to the base; the body
        /// can stay empty because C# runs the field initializers before the base constructor, so
        /// every field already exists by then.
        /// </summary>
        public RessarcimentoIcmsStEntradas() : base("RessarcimentoIcmsStEntradas", false)
        {

        }
        #endregion

        #region PROPRIEDADES
        /// <summary>
        /// Each property is a typed pass-through: the getter converts the field's stored value with
        /// GetInt32, GetString, GetDateTime or GetDecimal, and the setter assigns the value to the
        /// field's Value; no property here validates, rounds or trims.
        /// </summary>
        public Int32 ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public Int32 RessarcimentoStId { get { return m_RessarcimentoStId.GetInt32(); } set { m_RessarcimentoStId.Value = value; } }
        public Int32 EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public Int32 PeriodoId { get { return m_PeriodoId.GetInt32(); } set { m_PeriodoId.Value = value; } }
        public Int32 ObjType { get { return m_ObjType.GetInt32(); } set { m_ObjType.Value = value; } }
        public Int32 DocEntry { get { return m_DocEntry.GetInt32(); } set { m_DocEntry.Value = value; } }
        public DateTime DataMov { get { return m_DataMov.GetDateTime(); } set { m_DataMov.Value = value; } }
        public string Modelo { get { return m_Modelo.GetString(); } set { m_Modelo.Value = value; } }
        public string Serie { get { return m_Serie.GetString(); } set { m_Serie.Value = value; } }
        public Int32 Serial { get { return m_Serial.GetInt32(); } set { m_Serial.Value = value; } }
        public string ChaveAcesso { get { return m_ChaveAcesso.GetString(); } set { m_ChaveAcesso.Value = value; } }
        public string Participante { get { return m_Participante.GetString(); } set { m_Participante.Value = value; } }
        public string BPCode { get { return m_BPCode.GetString(); } set { m_BPCode.Value = value; } }
        public string BPName { get { return m_BPName.GetString(); } set { m_BPName.Value = value; } }
        public string CNPJ { get { return m_CNPJ.GetString(); } set { m_CNPJ.Value = value; } }
        public string CPF { get { return m_CPF.GetString(); } set { m_CPF.Value = value; } }
        public string SUFRAMA { get { return m_SUFRAMA.GetString(); } set { m_SUFRAMA.Value = value; } }
        public string IE { get { return m_IE.GetString(); } set { m_IE.Value = value; } }
        public string UF { get { return m_UF.GetString(); } set { m_UF.Value = value; } }
        public string PkAddres { get { return m_PkAddres.GetString(); } set { m_PkAddres.Value = value; } }
        public string Municipio { get { return m_Municipio.GetString(); } set { m_Municipio.Value = value; } }
        public string Endereco { get { return m_Endereco.GetString(); } set { m_Endereco.Value = value; } }
        public string Numero { get { return m_Numero.GetString(); } set { m_Numero.Value = value; } }
        public string Complemento { get { return m_Complemento.GetString(); } set { m_Complemento.Value = value; } }
        public string Bairro { get { return m_Bairro.GetString(); } set { m_Bairro.Value = value; } }
        public string Cep { get { return m_Cep.GetString(); } set { m_Cep.Value = value; } }
        public string Pais { get { return m_Pais.GetString(); } set { m_Pais.Value = value; } }
        public string CodIBGE { get { return m_CodIBGE.GetString(); } set { m_CodIBGE.Value = value; } }
        public Int32 SequencialItem { get { return m_SequencialItem.GetInt32(); } set { m_SequencialItem.Value = value; } }
        public string Item { get { return m_Item.GetString(); } set { m_Item.Value = value; } }
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public string Unidade { get { return m_Unidade.GetString(); } set { m_Unidade.Value = value; } }
        /// <summary>
        /// Quantidade and SaldoQuantidade are separate columns and setting one leaves the other as
        /// it was, so nothing in this class keeps SaldoQuantidade in step with Quantidade.
        /// </summary>
        public Decimal Quantidade { get { return m_Quantidade.GetDecimal(); } set { m_Quantidade.Value = value; } }
        public Decimal SaldoQuantidade { get { return m_SaldoQuantidade.GetDecimal(); } set { m_SaldoQuantidade.Value = value; } }
        public Decimal ValorUnitario { get { return m_ValorUnitario.GetDecimal(); } set { m_ValorUnitario.Value = value; } }
        public Decimal ValorMercadorias { get { return m_ValorMercadorias.GetDecimal(); } set { m_ValorMercadorias.Value = value; } }
        public Decimal ValorContabil { get { return m_ValorContabil.GetDecimal(); } set { m_ValorContabil.Value = value; } }
        public string CFOP { get { return m_CFOP.GetString(); } set { m_CFOP.Value = value; } }
        public Decimal BaseIcms { get { return m_BaseIcms.GetDecimal(); } set { m_BaseIcms.Value = value; } }
        public Decimal AliqIcms { get { return m_AliqIcms.GetDecimal(); } set { m_AliqIcms.Value = value; } }
        public Decimal ValorIcms { get { return m_ValorIcms.GetDecimal(); } set { m_ValorIcms.Value = value; } }
        public Decimal MVASt { get { return m_MVASt.GetDecimal(); } set { m_MVASt.Value = value; } }
        public Decimal BaseIcmsUnitario { get { return m_BaseIcmsUnitario.GetDecimal(); } set { m_BaseIcmsUnitario.Value = value; } }
        public Decimal BaseIcmsSt { get { return m_BaseIcmsSt.GetDecimal(); } set { m_BaseIcmsSt.Value = value; } }
        public Decimal AliqIcmsSt { get { return m_AliqIcmsSt.GetDecimal(); } set { m_AliqIcmsSt.Value = value; } }
        public Decimal ValorIcmsSt { get { return m_ValorIcmsSt.GetDecimal(); } set { m_ValorIcmsSt.Value = value; } }
        public Decimal BaseIcmsStUnitario { get { return m_BaseIcmsStUnitario.GetDecimal(); } set { m_BaseIcmsStUnitario.Value = value; } }
        public Decimal ValorIcmsUnitario { get { return m_ValorIcmsUnitario.GetDecimal(); } set { m_ValorIcmsUnitario.Value = value; } }
        public Decimal BaseUnitariaLimite { get { return m_BaseUnitariaLimite.GetDecimal(); } set { m_BaseUnitariaLimite.Value = value; } }
        public Decimal ValorUnitarioRessarcimento { get { return m_ValorUnitarioRessarcimento.GetDecimal(); } set { m_ValorUnitarioRessarcimento.Value = value; } }
        public Decimal ValorRessarcir { get { return m_ValorRessarcir.GetDecimal(); } set { m_ValorRessarcir.Value = value; } }
        public Decimal ValorRessarcirICMS { get { return m_ValorRessarcirICMS.GetDecimal(); } set { m_ValorRessarcirICMS.Value = value; } }
        public Decimal ValorIPIDestacado { get { return m_ValorIPIDestacado.GetDecimal(); } set { m_ValorIPIDestacado.Value = value; } }
        public string CodigoRestituicao { get { return m_CodigoRestituicao.GetString(); } set { m_CodigoRestituicao.Value = value; } }
        public Decimal ValorFcpIcmsST { get { return m_ValorFcpIcmsST.GetDecimal(); } set { m_ValorFcpIcmsST.Value = value; } }
        #endregion

        #region METODOS
        /// <summary>
        /// Returns the entries of the previous period's closed calculation that still have a
        /// balance to draw on. Only pDtInicial shapes the period: the header must start one month
        /// before it and end the day before it. For a pDtInicial on the first of a month that is
        /// the whole previous month; for one on the 15th it is the 15th of the previous month
        /// through the 14th of the current one, and only a header stored with exactly those bounds
        /// matches.
        /// </summary>
        public List<RessarcimentoIcmsStEntradas> GetBySaldos(Int32 pEntity, DateTime pDtInicial, DateTime pDtFinal)
        {
            // rst and rste are fresh objects created through DBTaxOne; the query uses them only as
            // the two tables and as the source of the column objects it joins and filters on,
            // never for their values.
            RessarcimentoIcmsSt rst = DBTaxOne.CreateObject<RessarcimentoIcmsSt>();
            RessarcimentoIcmsStEntradas rste = DBTaxOne.CreateObject<RessarcimentoIcmsStEntradas>();

            // AddMonths keeps the day of month where it can and clamps it otherwise: a pDtInicial
            // on the 31st of a month that follows a 30-day month gives the 30th, so the header's
            // start must then be stored as that clamped day. The time of day is kept as well.
            DateTime dtInicial = pDtInicial.AddMonths(-1);
            // dtFinal is the day before pDtInicial; with pDtInicial on the first of a month it
            // lands on the previous month's last day, whether that is the 28th, 29th, 30th or
            // 31st, so month lengths need no special case.
            DateTime dtFinal = pDtInicial.AddDays(-1);
            
            // The query is built on rste under alias T0, while query2 on rst under alias T1 is
            // used only as the joined side, so the rows selected are entry rows.
            TableQuery query = new TableQuery(rste, true, "T0");
            TableQuery query2 = new TableQuery(rst, false, "T1");
            // The join condition takes the entry's RessarcimentoStId as its left operand and the
            // header's ID as Value1Column, so the right side is a column rather than a literal
            // value and each entry meets its own header.
            QueryParam param2 = new QueryParam( rste.Collumns[RessarcimentoIcmsStEntradas.FieldsName.RessarcimentoStId]);
            param2.Value1Column = new QueryParam(rst.Collumns[RessarcimentoIcmsSt.FieldsName.ID]);
            // The WhereCollection wraps the single join condition; four of the five filters below
            // use header columns, which reach this query only through this join.
            query.Joins.Add(new Join(query2, new WhereCollection(param2)));

            // Filters on the header's EntidadeId, not on the entry's own EntidadeId column.
            query.Where.Add(new QueryParam(rst.Collumns[RessarcimentoIcmsSt.FieldsName.EntidadeId], eCondition.EQUAL, pEntity));
            // Only headers in status Fechado qualify; entries of a header in any other status are
            // left out.
            query.Where.Add(new QueryParam(rst.Collumns[RessarcimentoIcmsSt.FieldsName.RessarcimentoStStatusId], eCondition.EQUAL, RessarcimentoStStatusEnum.Fechado));
            // DataInicial and DataFinal are matched with EQUAL, not a range, so a header covering
            // a longer or shifted span is not found; because AddMonths and AddDays keep the time
            // of day, a pDtInicial with a time part also requires the stored dates to carry that
            // same time.
            query.Where.Add(new QueryParam(rst.Collumns[RessarcimentoIcmsSt.FieldsName.DataInicial], eCondition.EQUAL, dtInicial));
            query.Where.Add(new QueryParam(rst.Collumns[RessarcimentoIcmsSt.FieldsName.DataFinal], eCondition.EQUAL, dtFinal));
            // SaldoQuantidade must be greater than zero, written as 0m to match the decimal
            // column; entries whose balance is zero or below are left out, so an entry drops out
            // of later calls once its balance is brought down to zero.
            query.Where.Add(new QueryParam(rste.Collumns[RessarcimentoIcmsStEntradas.FieldsName.SaldoQuantidade], eCondition.BIGGER_THAN, 0m));


            // FillCollection runs the built query and returns its rows as
            // RessarcimentoIcmsStEntradas objects.
            return FillCollection<RessarcimentoIcmsStEntradas>(query, null);

        }
        #endregion

        #region STRUCTS
        /// <summary>
        /// Column names, used as the first argument of each TableAdapterField above and as the key
        /// into Collumns in GetBySaldos; changing a value here changes both the column the field
        /// maps and the column the query looks up.
        /// </summary>
        public struct FieldsName
        {
            public readonly static string ID = "ID";
            public readonly static string RessarcimentoStId = "RessarcimentoStId";
            public readonly static string EntidadeId = "EntidadeId";
            public readonly static string PeriodoId = "PeriodoId";
            public readonly static string ObjType = "ObjType";
            public readonly static string DocEntry = "DocEntry";
            public readonly static string DataMov = "DataMov";
            public readonly static string Modelo = "Modelo";
            public readonly static string Serie = "Serie";
            public readonly static string Serial = "Serial";
            public readonly static string ChaveAcesso = "ChaveAcesso";
            public readonly static string Participante = "Participante";
            public readonly static string BPCode = "BPCode";
            public readonly static string BPName = "BPName";
            public readonly static string CNPJ = "CNPJ";
            public readonly static string CPF = "CPF";
            public readonly static string SUFRAMA = "SUFRAMA";
            public readonly static string IE = "IE";
            public readonly static string UF = "UF";
            public readonly static string PkAddres = "PkAddres";
            public readonly static string Municipio = "Municipio";
            public readonly static string Endereco = "Endereco";
            public readonly static string Numero = "Numero";
            public readonly static string Complemento = "Complemento";
            public readonly static string Bairro = "Bairro";
            public readonly static string Cep = "Cep";
            public readonly static string Pais = "Pais";
            public readonly static string CodIBGE = "CodIBGE";
            public readonly static string SequencialItem = "SequencialItem";
            public readonly static string Item = "Item";
            /// <summary>
            /// Unidade comes before Descricao here and after it in FieldsDescription; members are
            /// read by name, so the order has no effect.
            /// </summary>
            public readonly static string Unidade = "Unidade";
            public readonly static string Descricao = "Descricao";
            public readonly static string Quantidade = "Quantidade";
            public readonly static string SaldoQuantidade = "SaldoQuantidade";
            public readonly static string ValorUnitario = "ValorUnitario";
            public readonly static string ValorMercadorias = "ValorMercadorias";
            public readonly static string ValorContabil = "ValorContabil";
            public readonly static string CFOP = "CFOP";
            public readonly static string BaseIcms = "BaseIcms";
            public readonly static string AliqIcms = "AliqIcms";
            public readonly static string ValorIcms = "ValorIcms";
            public readonly static string MVASt = "MVASt";
            public readonly static string BaseIcmsUnitario = "BaseIcmsUnitario";
            public readonly static string ValorIcmsUnitario = "ValorIcmsUnitario";
            public readonly static string BaseIcmsSt = "BaseIcmsSt";
            public readonly static string AliqIcmsSt = "AliqIcmsSt";
            public readonly static string ValorIcmsSt = "ValorIcmsSt";
            public readonly static string BaseIcmsStUnitario = "BaseIcmsStUnitario";
            public readonly static string BaseUnitariaLimite = "BaseUnitariaLimite";
            public readonly static string ValorUnitarioRessarcimento = "ValorUnitarioRessarcimento";
            public readonly static string ValorRessarcir = "ValorRessarcir";
            public readonly static string ValorRessarcirICMS = "ValorRessarcirICMS";
            public readonly static string ValorIPIDestacado = "ValorIPIDestacado";
            public readonly static string CodigoRestituicao = "CodigoRestituicao";
            public readonly static string ValorFcpIcmsST = "ValorFcpIcmsST";


        }

        /// <summary>
        /// Display labels, passed as the second argument of each field; unlike FieldsName they are
        /// free text with spaces and accents, so nothing in this class uses them to look up
        /// columns.
        /// </summary>
        public struct FieldsDescription
        {
            public readonly static string ID = "ID";
            public readonly static string RessarcimentoStId = "RessarcimentoStId";
            public readonly static string EntidadeId = "EntidadeId";
            public readonly static string PeriodoId = "Período";
            public readonly static string ObjType = "ObjType";
            public readonly static string DocEntry = "Documento";
            public readonly static string DataMov = "Data";
            public readonly static string Modelo = "Modelo";
            public readonly static string Serie = "Serie";
            /// <summary>
            /// Serial is labelled "Numero NF", while the separate Numero column keeps the label
            /// "Numero", so the two do not share a caption.
            /// </summary>
            public readonly static string Serial = "Numero NF";
            public readonly static string ChaveAcesso = "Chave Acesso";
            public readonly static string Participante = "Participante";
            public readonly static string BPCode = "Cod.PN";
            public readonly static string BPName = "Nome PN";
            public readonly static string CNPJ = "CNPJ";
            public readonly static string CPF = "CPF";
            public readonly static string SUFRAMA = "SUFRAMA";
            public readonly static string IE = "IE";
            public readonly static string UF = "UF";
            public readonly static string PkAddres = "PkAddres";
            public readonly static string Municipio = "Municipio";
            public readonly static string Endereco = "Endereco";
            public readonly static string Numero = "Numero";
            public readonly static string Complemento = "Complemento";
            public readonly static string Bairro = "Bairro";
            public readonly static string Cep = "Cep";
            public readonly static string Pais = "Pais";
            public readonly static string CodIBGE = "CodIBGE";
            public readonly static string SequencialItem = "SequencialItem";
            public readonly static string Item = "Item";
            public readonly static string Descricao = "Descricao";
            public readonly static string Unidade = "Unidade";
            public readonly static string Quantidade = "Quantidade";
            public readonly static string SaldoQuantidade = "SaldoQuantidade";
            public readonly static string ValorUnitario = "ValorUnitario";
            public readonly static string ValorMercadorias = "Valor Mercadorias";
            public readonly static string ValorContabil = "Valor Contabil";
            public readonly static string CFOP = "CFOP";
            public readonly static string BaseIcms = "Base Icms";
            public readonly static string AliqIcms = "Aliq Icms";
            public readonly static string ValorIcms = "Valor Icms";
            public readonly static string MVASt = "MVASt";
            public readonly static string BaseIcmsUnitario = "Base ICMS Unitário";
            public readonly static string ValorIcmsUnitario = "Valor Icms Unitario";
            public readonly static string BaseIcmsSt = "Base Icms-St";
            public readonly static string AliqIcmsSt = "Aliq Icms-St";
            public readonly static string ValorIcmsSt = "Valor Icms-St";
            public readonly static string BaseIcmsStUnitario = "Base IcmsSt Unitário";
            public readonly static string BaseUnitariaLimite = "Base Unitaria Limite";
            public readonly static string ValorUnitarioRessarcimento = "Valor Unitario Ressarcimento";
            /// <summary>
            /// ValorRessarcir and ValorRessarcirICMS are labelled as balances, "Saldo Ressarcimento
            /// ICMS-ST" and "Saldo Ressarcimento ICMS", although their names read as amounts.
            /// </summary>
            public readonly static string ValorRessarcir = "Saldo Ressarcimento ICMS-ST";
            public readonly static string ValorRessarcirICMS = "Saldo Ressarcimento ICMS";
            public readonly static string ValorIPIDestacado = "Valor IPI Destacado";
            public readonly static string CodigoRestituicao = "CodigoRestituicao";
            public readonly static string ValorFcpIcmsST = "ValorFcpIcmsST";

        }
        #endregion
    }
}
