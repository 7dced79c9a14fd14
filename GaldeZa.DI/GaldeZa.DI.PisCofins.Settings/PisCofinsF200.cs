/*
 * Maps one row of the PisCofinsF200 table onto typed properties. Each property is backed by a
 * TableAdapterField whose column name comes from FieldsName and whose label comes from
 * FieldsDescription. The constructor attaches one handler to both the base class's before-add and
 * before-update events, so ValidarCampos runs whenever either event is raised and throws on the
 * first required value left empty. ObterPor loads the rows matching a DataMov filter. ImportarPor
 * uses it inside one transaction to delete a period's rows and then add a supplied list, marking
 * each as imported; ObterColunasParaExcel pairs the importable column names with their labels.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Keeps no values of its own: every property reads and writes one of the TableAdapterField
    /// members below, so a field's state and its property always agree.
    /// </summary>
    public class PisCofinsF200 : TableAdapter
    {
        /// <summary>
        /// Holds the table name handed to the base constructor, reachable without an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF200";
        }

        /// <summary>
        /// Id is the only field built with the longer overload; its extra arguments (11, 0, true,
        /// true) go to TableAdapterField as they stand.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.Date);
        private TableAdapterField m_ImportacaoReg = new TableAdapterField(FieldsName.ImportacaoReg, FieldsDescription.ImportacaoReg, DbType.Boolean);

        /// <summary>
        /// Every field built with an integer argument instead of a DbType (2, 200, 90 or 19 here)
        /// is exposed below as a string property, while the DbType fields map to int, bool,
        /// DateTime or decimal.
        /// </summary>
        private TableAdapterField m_IndicadorOperacao = new TableAdapterField(FieldsName.IndicadorOperacao, FieldsDescription.IndicadorOperacao, 2);
        private TableAdapterField m_IndicadorUnidImobiliaria = new TableAdapterField(FieldsName.IndicadorUnidImobiliaria, FieldsDescription.IndicadorUnidImobiliaria, 2);
        private TableAdapterField m_IdentEmpreendimento = new TableAdapterField(FieldsName.IdentEmpreendimento, FieldsDescription.IdentEmpreendimento, 200);
        private TableAdapterField m_DescUnidadeImobiliaria = new TableAdapterField(FieldsName.DescUnidadeImobiliaria, FieldsDescription.DescUnidadeImobiliaria, 90);
        private TableAdapterField m_NumeroContratoVenda = new TableAdapterField(FieldsName.NumeroContratoVenda, FieldsDescription.NumeroContratoVenda, 90);
        private TableAdapterField m_CpfCnpjComprador = new TableAdapterField(FieldsName.CpfCnpjComprador, FieldsDescription.CpfCnpjComprador, 19);
        /// <summary>
        /// Declared as DbType.DateTime, unlike DataMov, which is declared as DbType.Date.
        /// </summary>
        private TableAdapterField m_DataOperacaoVenda = new TableAdapterField(FieldsName.DataOperacaoVenda, FieldsDescription.DataOperacaoVenda, DbType.DateTime);
        private TableAdapterField m_ValorTotalVenda = new TableAdapterField(FieldsName.ValorTotalVenda, FieldsDescription.ValorTotalVenda, DbType.Decimal);
        private TableAdapterField m_ValorRecebidoAnterior = new TableAdapterField(FieldsName.ValorRecebidoAnterior, FieldsDescription.ValorRecebidoAnterior, DbType.Decimal);
        private TableAdapterField m_ValorTotalRecebido = new TableAdapterField(FieldsName.ValorTotalRecebido, FieldsDescription.ValorTotalRecebido, DbType.Decimal);
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        private TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        private TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        private TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private TableAdapterField m_PercentualReceitaTotalRecebida = new TableAdapterField(FieldsName.PercentualReceitaTotalRecebida, FieldsDescription.PercentualReceitaTotalRecebida, DbType.Decimal);
        /// <summary>
        /// Stored as Int32 and exposed as int, while the other indicator fields are strings.
        /// </summary>
        private TableAdapterField m_IndicadorNaturezaEmpreendimento = new TableAdapterField(FieldsName.IndicadorNaturezaEmpreendimento, FieldsDescription.IndicadorNaturezaEmpreendimento, DbType.Int32);
        private TableAdapterField m_InformacoesComplementares = new TableAdapterField(FieldsName.InformacoesComplementares, FieldsDescription.InformacoesComplementares, 90);
        /// <summary>
        /// Neither ValidarCampos nor ObterColunasParaExcel touches this field.
        /// </summary>
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        /// <summary>
        /// Calls the base with the table name first, so the fields can be attached to the named
        /// table before the handlers are wired.
        /// </summary>
        public PisCofinsF200() : base(Definition.TableName, false)
        {
            this.OnBeforeAdd += PisCofinsF200_OnBeforeAdd;

            // Reuses the add handler, so an update that blanks a required value fails with the
            // same message an insert would.
            this.OnBeforeUpdate += PisCofinsF200_OnBeforeAdd;
        }

        /// <summary>
        /// Ignores both arguments; any exception from ValidarCampos leaves this handler unchanged.
        /// </summary>
        private void PisCofinsF200_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the copy gets its own validation
        /// handlers before CopyBy runs on the source instance.
        /// </summary>
        public PisCofinsF200(PisCofinsF200 pPisCofinsF200) : this()
        {
            base.CopyBy<PisCofinsF200>(pPisCofinsF200);
        }

        #region Propertys

        /// <summary>
        /// Id - Nº do Registro [1]
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Importacao Regiatro
        /// </summary>
        public bool ImportacaoReg
        {
            get { return m_ImportacaoReg.GetBoolean(); }
            set { m_ImportacaoReg.Value = value; }
        }
        /// <summary>
        /// Data Movimento
        /// </summary>
        public DateTime DataMov
        {
            // DataMov is the column ObterPor filters on and ImportarPor deletes by, yet
            // ValidarCampos does not require it.
            get { return m_DataMov.GetDateTime(); }
            set { m_DataMov.Value = value; }
        }
        /// <summary>
        /// Entidade - Cliente do documento [2]
        /// </summary>
        public int EntidadeId
        {
            // ValidarCampos does not check this value.
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// Operação [6]
        /// </summary>
        public string IndicadorOperacao
        {
            get { return m_IndicadorOperacao.GetString(); }
            set { m_IndicadorOperacao.Value = value; }
        }
        /// <summary>
        /// Imovel Vendido [7]
        /// </summary>
        public string IndicadorUnidImobiliaria
        {
            get { return m_IndicadorUnidImobiliaria.GetString(); }
            set { m_IndicadorUnidImobiliaria.Value = value; }
        }
        /// <summary>
        /// Id. Emprendimento [10] 
        /// </summary>
        public string IdentEmpreendimento
        {
            get { return m_IdentEmpreendimento.GetString(); }
            set { m_IdentEmpreendimento.Value = value; }
        }
        /// <summary>
        /// Descrição Unidade [11] 
        /// </summary>
        public string DescUnidadeImobiliaria
        {
            get { return m_DescUnidadeImobiliaria.GetString(); }
            set { m_DescUnidadeImobiliaria.Value = value; }
        }
        /// <summary>
        /// Nº Contrato [12] 
        /// </summary>
        public string NumeroContratoVenda
        {
            get { return m_NumeroContratoVenda.GetString(); }
            set { m_NumeroContratoVenda.Value = value; }
        }
        /// <summary>
        /// CPF ou CNPJ Comprador [13]
        /// </summary>
        public string CpfCnpjComprador
        {
            get { return m_CpfCnpjComprador.GetString(); }
            set { m_CpfCnpjComprador.Value = value; }
        }
        /// <summary>
        /// Data Operação Venda [14] 
        /// </summary>
        public DateTime DataOperacaoVenda
        {
            get { return m_DataOperacaoVenda.GetDateTime(); }
            set { m_DataOperacaoVenda.Value = value; }
        }
        /// <summary>
        /// Valor Total Venda [15]
        /// </summary>
        public decimal ValorTotalVenda
        {
            get { return m_ValorTotalVenda.GetDecimal(); }
            set { m_ValorTotalVenda.Value = value; }
        }
        /// <summary>
        /// Valor Recebido Anterior [16]
        /// </summary>
        public decimal ValorRecebidoAnterior
        {
            // Of the three sale amounts, this is the one ValidarCampos leaves optional; zero
            // passes.
            get { return m_ValorRecebidoAnterior.GetDecimal(); }
            set { m_ValorRecebidoAnterior.Value = value; }
        }
        /// <summary>
        /// Valor Total Recebido [17]
        /// </summary>
        public decimal ValorTotalRecebido
        {
            get { return m_ValorTotalRecebido.GetDecimal(); }
            set { m_ValorTotalRecebido.Value = value; }
        }

        /// <summary>
        /// Cst Pis [18]
        /// </summary>
        public string CstPis
        {
            get { return m_CstPis.GetString(); }
            set { m_CstPis.Value = value; }
        }
        /// <summary>
        /// Base Cálculo Pis [19]
        /// </summary>
        public decimal BaseCalculoPis
        {
            // Base, rate and amount are stored independently: nothing in this class derives
            // ValorPis from BaseCalculoPis and AliquotaPis or checks the three against each other.
            get { return m_BaseCalculoPis.GetDecimal(); }
            set { m_BaseCalculoPis.Value = value; }
        }
        /// <summary>
        /// Aliquota PIS [20]
        /// </summary>
        public decimal AliquotaPis
        {
            get { return m_AliquotaPis.GetDecimal(); }
            set { m_AliquotaPis.Value = value; }
        }
        /// <summary>
        /// Valor Pis [21]
        /// </summary>
        public decimal ValorPis
        {
            get { return m_ValorPis.GetDecimal(); }
            set { m_ValorPis.Value = value; }
        }

        /// <summary>
        /// Cst Cofins [22]
        /// </summary>
        public string CstCofins
        {
            get { return m_CstCofins.GetString(); }
            set { m_CstCofins.Value = value; }
        }

        /// <summary>
        /// Base Cálculo Cofins [23]
        /// </summary>
        public decimal BaseCalculoCofins
        {
            // As with PIS, the COFINS base, rate and amount are set separately and never
            // cross-checked here.
            get { return m_BaseCalculoCofins.GetDecimal(); }
            set { m_BaseCalculoCofins.Value = value; }
        }
        /// <summary>
        /// Aliquota Cofins [24]
        /// </summary>
        public decimal AliquotaCofins
        {
            get { return m_AliquotaCofins.GetDecimal(); }
            set { m_AliquotaCofins.Value = value; }
        }
        /// <summary>
        /// Valor Cofins [25] 
        /// </summary>
        public decimal ValorCofins
        {
            get { return m_ValorCofins.GetDecimal(); }
            set { m_ValorCofins.Value = value; }
        }
        /// <summary>
        /// % de receita total recebida [26] 
        /// </summary>
        public decimal PercentualReceitaTotalRecebida
        {
            // Stored as given; this class does not compute it from ValorTotalRecebido and
            // ValorTotalVenda.
            get { return m_PercentualReceitaTotalRecebida.GetDecimal(); }
            set { m_PercentualReceitaTotalRecebida.Value = value; }
        }

        /// <summary>
        /// Indicador Natureza Empreendimento [27]
        /// </summary>
        public int IndicadorNaturezaEmpreendimento
        {
            get { return m_IndicadorNaturezaEmpreendimento.GetInt32(); }
            set { m_IndicadorNaturezaEmpreendimento.Value = value; }
        }
        /// <summary>
        /// Informações Complementares [28]
        /// </summary>
        public string InformacoesComplementares
        {
            get { return m_InformacoesComplementares.GetString(); }
            set { m_InformacoesComplementares.Value = value; }
        }

        /// <summary>
        /// Has no description summary; it is read and written like the other Int32 fields.
        /// </summary>
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }

        #endregion

        #region Propriedades de View

        /// <summary>
        /// Shares m_IndicadorOperacao with IndicadorOperacao, so setting either property changes
        /// both. Its name matches the column key held in FieldsName.IndicadorOperacao.
        /// </summary>
        public string IndicadorOperacacao
        {
            get { return m_IndicadorOperacao.GetString(); }
            set { m_IndicadorOperacao.Value = value; }
        }



        #endregion

        #region Validação
        /// <summary>
        /// Checks run in a fixed order and the first failure throws, so a record missing several
        /// values reports only the earliest. For example, a record with DataOperacaoVenda set but
        /// IndicadorUnidImobiliaria empty fails on the unit indicator, whatever else is blank.
        /// </summary>
        private void ValidarCampos()
        {
            // DateTime.MinValue stands for an unset date; any other value, however early, passes.
            if (DataOperacaoVenda == DateTime.MinValue)
                throw new Exception("O campo [Data Operação Venda] é obrigatório");

            if (string.IsNullOrEmpty(IndicadorUnidImobiliaria))
                throw new Exception("O campo [Indicador Unidade Imobiliária] é obrigatório");

            // Runs before the IdentEmpreendimento check, so the empreendimento shown in this
            // message may itself be empty.
            if (string.IsNullOrEmpty(IndicadorOperacacao))
                throw new Exception($"O campo [Indicador Operação] é obrigatório [Empreendimento: {IdentEmpreendimento}] ");

            if (string.IsNullOrEmpty(IdentEmpreendimento))
                throw new Exception("O campo [Identificação Empreendimento] é obrigatório");

            if (string.IsNullOrEmpty(CpfCnpjComprador))
                throw new Exception("O campo [CPF/CNPJ Comprador] é obrigatório");

            // Only exactly zero is rejected; a negative total passes this check.
            if (ValorTotalVenda == decimal.Zero)
                throw new Exception("O campo [Valor Total Venda] é obrigatório");

            if (ValorTotalRecebido == decimal.Zero)
                throw new Exception("O campo [Valor Total Recebido] é obrigatório");

            // The two CST messages carry IdentEmpreendimento, which has already passed its own
            // check, so it is filled in when these fire.
            if (string.IsNullOrEmpty(CstPis))
                throw new Exception($"O campo [Cst PIS ] é obrigatório [Empreendimento: {IdentEmpreendimento}] ");

            if (string.IsNullOrEmpty(CstCofins))
                throw new Exception($"O campo [Cst COFINS] é obrigatório [Empreendimento: {IdentEmpreendimento}] ");

        }
        #endregion

        #region Busca
        /// <summary>
        /// Builds the query on a fresh object from DBGaldeZa.CreateObject rather than on this
        /// instance, so the caller's field values do not affect the search.
        /// </summary>
        public List<PisCofinsF200> ObterPor(DateTime dataInicio, DateTime dataFim)
        {
            var obj = DBGaldeZa.CreateObject<PisCofinsF200>();
            TableQuery tableQueryA = new TableQuery(obj);

            // The start is truncated with .Date while dataFim keeps its time of day. For example,
            // a start of 14:30 on some day becomes 00:00 of that day, and an end of 00:00 stays
            // 00:00.
            tableQueryA.Where.Add(new QueryParam(obj.Collumns[FieldsName.DataMov], dataInicio.Date, dataFim));

            return FillCollection<PisCofinsF200>(tableQueryA);
        }

        /// <summary>
        /// Replaces the stored rows for a period with the given list. An empty list still deletes
        /// the period's rows and then completes. The list's own DataMov values are not compared
        /// with the period, so added rows may fall outside the range that was cleared.
        /// </summary>
        public void ImportarPor(List<PisCofinsF200> listaRegPisCofinsF200, DateTime dataInicio, DateTime dataFim)
        {
            // Every delete and add below runs inside this one transaction scope.
            using (TransManager tran = TransManager.GetTrans("default", true))
            {
                // Deletes every row ObterPor returns for the period, whether or not it was
                // imported earlier.
                ObterPor(dataInicio, dataFim).ForEach(c =>
                    c.Remove()
                );

                foreach (PisCofinsF200 reg in listaRegPisCofinsF200)
                {
                    try
                    {
                        // Set before Add so the flag is saved with the row; it is also set on the
                        // caller's objects.
                        reg.ImportacaoReg = true;
                        // Add raises the before-add event, so ValidarCampos failures surface here
                        // and are rewrapped with the row details below.
                        reg.Add();
                    }
                    catch (Exception ex)
                    {
                        // IndexOf gives the zero-based position of the first occurrence of reg.
                        // For example, a failure on the third item reports "Linha: 2". The text is
                        // appended straight after ex.Message with no separator.
                        throw new Exception(ex.Message + "Linha: " + listaRegPisCofinsF200.IndexOf(reg) + "Contrato: " + reg.NumeroContratoVenda);
                    }
                }
                // Reached only when every delete and add succeeded; an exception skips it before
                // the using block disposes the transaction.
                tran.Complete();
            }
        }
        #endregion

        #region Mapeamento das Colunas
        /// <summary>
        /// Returns a new dictionary on each call with 22 column-name-to-label pairs. It leaves out
        /// Id, EntidadeId, ImportacaoReg and PisCofinsSettingId. Adding a name already present
        /// makes the collection initializer throw an ArgumentException at run time.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                {FieldsName.IndicadorOperacao, FieldsDescription.IndicadorOperacao },
                {FieldsName.IndicadorUnidImobiliaria, FieldsDescription.IndicadorUnidImobiliaria },
                {FieldsName.IdentEmpreendimento, FieldsDescription.IdentEmpreendimento },
                {FieldsName.DescUnidadeImobiliaria, FieldsDescription.DescUnidadeImobiliaria },
                {FieldsName.NumeroContratoVenda, FieldsDescription.NumeroContratoVenda },
                {FieldsName.CpfCnpjComprador, FieldsDescription.CpfCnpjComprador },
                {FieldsName.DataOperacaoVenda, FieldsDescription.DataOperacaoVenda },
                {FieldsName.DataMov, FieldsDescription.DataMov },
                {FieldsName.ValorTotalVenda, FieldsDescription.ValorTotalVenda },
                {FieldsName.ValorRecebidoAnterior, FieldsDescription.ValorRecebidoAnterior },
                {FieldsName.ValorTotalRecebido, FieldsDescription.ValorTotalRecebido },
                {FieldsName.CstPis, FieldsDescription.CstPis },
                {FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis },
                {FieldsName.AliquotaPis, FieldsDescription.AliquotaPis },
                {FieldsName.ValorPis, FieldsDescription.ValorPis },
                {FieldsName.CstCofins, FieldsDescription.CstCofins },
                {FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins },
                {FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins },
                {FieldsName.ValorCofins, FieldsDescription.ValorCofins },
                {FieldsName.PercentualReceitaTotalRecebida, FieldsDescription.PercentualReceitaTotalRecebida },
                {FieldsName.IndicadorNaturezaEmpreendimento, FieldsDescription.IndicadorNaturezaEmpreendimento },
                {FieldsName.InformacoesComplementares, FieldsDescription.InformacoesComplementares }

            };

        #endregion
        }

        /// <summary>
        /// Column keys shared by the field constructors, the Collumns lookup in ObterPor and the
        /// keys of ObterColunasParaExcel; changing one changes it in all three places.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ImportacaoReg = "ImportacaoReg";
            public static readonly string EntidadeId = "EntidadeId";
            /// <summary>
            /// The value differs from the member name and matches the view property
            /// IndicadorOperacacao; code that looks up this column by string must use the value,
            /// not the member name.
            /// </summary>
            public static readonly string IndicadorOperacao = "IndicadorOperacacao";
            public static readonly string IndicadorUnidImobiliaria = "IndicadorUnidImobiliaria";
            public static readonly string IdentEmpreendimento = "IdentEmpreendimento";
            public static readonly string DescUnidadeImobiliaria = "DescUnidadeImobiliaria";
            public static readonly string NumeroContratoVenda = "NumeroContratoVenda";
            public static readonly string CpfCnpjComprador = "CpfCnpjComprador";
            public static readonly string DataOperacaoVenda = "DataOperacaoVenda";
            public static readonly string DataMov = "DataMov";
            public static readonly string ValorTotalVenda = "ValorTotalVenda";
            public static readonly string ValorRecebidoAnterior = "ValorRecebidoAnterior";
            public static readonly string ValorTotalRecebido = "ValorTotalRecebido";
            public static readonly string CstPis = "CstPis";
            public static readonly string BaseCalculoPis = "BaseCalculoPis";
            public static readonly string AliquotaPis = "AliquotaPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string PercentualReceitaTotalRecebida = "PercentualReceitaTotalRecebida";
            public static readonly string IndicadorNaturezaEmpreendimento = "IndicadorNaturezaEmpreendimento";
            public static readonly string InformacoesComplementares = "InformacoesComplementares";

            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
        }

        /// <summary>
        /// Display labels paired with FieldsName by matching member names. They are passed to each
        /// TableAdapterField and returned as the values of ObterColunasParaExcel.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ImportacaoReg = "Importado";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string IndicadorOperacao = "Indicador Operacação";
            public static readonly string IndicadorUnidImobiliaria = "Ind. Unid. Imob. Vendida";
            public static readonly string IdentEmpreendimento = "Ident. Empreendimento";
            public static readonly string DescUnidadeImobiliaria = "Descrição Unidade";
            public static readonly string NumeroContratoVenda = "Nº Contrato";
            public static readonly string CpfCnpjComprador = "CPF/CNPJ Comprador";
            public static readonly string DataOperacaoVenda = "Data Operação venda";
            public static readonly string DataMov = "Data Movimento";
            public static readonly string ValorTotalVenda = "Total venda atualizado";
            public static readonly string ValorRecebidoAnterior = "Vl. Receb. Ant. à escrituração";
            public static readonly string ValorTotalRecebido = "Vl. Total Receb.";
            public static readonly string CstPis = "CST PIS";
            public static readonly string BaseCalculoPis = "Base Cálc PIS";
            public static readonly string AliquotaPis = "AlÍq. PIS";
            public static readonly string ValorPis = "Valor PIS";
            public static readonly string CstCofins = "CST COFINS";
            public static readonly string BaseCalculoCofins = "Base Cálc. COFINS";
            public static readonly string AliquotaCofins = "Alíq. COFINS";
            public static readonly string ValorCofins = "Valor COFINS";
            public static readonly string PercentualReceitaTotalRecebida = "% Receita Total Recebida";
            public static readonly string IndicadorNaturezaEmpreendimento = "Ind. Nat. Empreendimento";
            public static readonly string InformacoesComplementares = "Inf. Complementares";

            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }
    }
}
