/*
 * Maps one row of the PisCofinsF150 table through TableAdapter and raises an exception during add
 * and update unless the required stock-opening values are filled. The constructor subscribes
 * OnBeforeAdd and OnBeforeUpdate to handlers that both call ValidarCampos. ValidarCampos throws an
 * Exception naming the first field that is empty or not positive. The copy constructor runs the
 * same setup before CopyBy, so copies are validated too. Each property reads or writes a private
 * TableAdapterField named from FieldsName and labelled from Description, and ObterColunas exposes
 * a column-to-label map that leaves out the key, owner and settings ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;
namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF150 : TableAdapter
    {
        #region Construtores

        /// <summary>
        /// Both events are wired here, so every instance, whether built new or by copy, runs the
        /// same checks before an add or an update.
        /// </summary>
        public PisCofinsF150() :
            base(Definition.TableName, false)
        {
            this.OnBeforeAdd += this.PisCofinsF150_OnBeforeAdd;
            this.OnBeforeUpdate += this.PisCofinsF150_OnBeforeUpdate;
        }

        /// <summary>
        /// Adding and updating apply identical rules, so a change to what is required belongs in
        /// ValidarCampos to keep both paths in step.
        /// </summary>
        private void PisCofinsF150_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        private void PisCofinsF150_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one message is ever
        /// reported: with CstPis empty and AliquotaCofins at 0, the exception names CstPis.
        /// DataMov, ParcelaEstoqueAbertura, Descricao, ContaContabil, EntidadeId and
        /// PisCofinsSettingId are not checked at all.
        /// </summary>
        private void ValidarCampos()
        {
            // IsNullOrEmpty rejects only null and "", so a code made of spaces passes.
            if (string.IsNullOrEmpty(this.CodigoBaseCalculoEstoqueAbertura))
            {
                // Messages use the property name in brackets, not its Description label.
                throw new Exception("O campo [CodigoBaseCalculoEstoqueAbertura] é obrigatório");
            }

            // The decimal checks use <= 0, so zero fails as well as negatives; 0.00 counts as
            // missing.
            if (this.ValorTotalEstoqueAbertura <= 0)
            {
                throw new Exception("O campo [ValorTotalEstoqueAbertura] é obrigatório");
            }

            if (this.BaseCalculoCreditoEstoqueAbertura <= 0)
            {
                throw new Exception("O campo [BaseCalculoCreditoEstoqueAbertura] é obrigatório");
            }

            if (this.BaseCalculoMensalCreditoEstoqueAbertura <= 0)
            {
                throw new Exception("O campo [BaseCalculoMensalCreditoEstoqueAbertura] é obrigatório");
            }

            if (string.IsNullOrEmpty(this.CstPis))
            {
                throw new Exception("O campo [CstPis] é obrigatório");
            }

            // Rates are checked only for being positive; no upper bound applies, so 165 and 1.65
            // are both accepted.
            if (this.AliquotaPisPasep <= 0)
            {
                throw new Exception("O campo [AliquotaPisPasep] é obrigatório");
            }

            // The monthly presumed credit values are required on their own and are not compared
            // with base times rate here.
            if (this.ValorMensalCreditoPresumidoPis <= 0)
            {
                throw new Exception("O campo [ValorMensalCreditoPresumidoPis] é obrigatório");
            }

            // The COFINS checks mirror the PIS ones in the same order: code, then rate, then
            // monthly credit.
            if (string.IsNullOrEmpty(this.CstCofins))
            {
                throw new Exception("O campo [CstCofins] é obrigatório");
            }

            if (this.AliquotaCofins <= 0)
            {
                throw new Exception("O campo [AliquotaCofins] é obrigatório");
            }

            if (this.ValorMensalCreditoPresumidoCofins <= 0)
            {
                throw new Exception("O campo [ValorMensalCreditoPresumidoCofins] é obrigatório");
            }
        }

        /// <summary>
        /// this() runs first, so the copy gets the validation handlers before CopyBy fills it from
        /// the source.
        /// </summary>
        public PisCofinsF150(PisCofinsF150 pisCofinsF150) : this()
        {
            CopyBy(pisCofinsF150);
        }

        #endregion

        #region Campos


        /// <summary>
        /// Id alone uses the longer constructor overload; all other fields give a column name, a
        /// label and either a DbType or a number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, Description.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField m_EntidadeId =
            new TableAdapterField(FieldsName.EntidadeId, Description.EntidadeId, DbType.Int32);

        private TableAdapterField m_DataMov =
            new TableAdapterField(FieldsName.DataMov, PisCofinsF150.Description.DataMov, DbType.DateTime);

        /// <summary>
        /// String columns pass a number in place of a DbType: 5 here, 2 for the CST codes, 200 for
        /// Descricao and 60 for ContaContabil.
        /// </summary>
        private TableAdapterField m_CodigoBaseCalculoEstoqueAbertura =
            new TableAdapterField(FieldsName.CodigoBaseCalculoEstoqueAbertura,
                PisCofinsF150.Description.CodigoBaseCalculoEstoqueAbertura, 5);

        private TableAdapterField m_ValorTotalEstoqueAbertura =
            new TableAdapterField(FieldsName.ValorTotalEstoqueAbertura,
                PisCofinsF150.Description.ValorTotalEstoqueAbertura, DbType.Decimal);

        /// <summary>
        /// Stored and listed by ObterColunas but not among the validated fields, so zero is
        /// allowed.
        /// </summary>
        private TableAdapterField m_ParcelaEstoqueAbertura =
            new TableAdapterField(FieldsName.ParcelaEstoqueAbertura,
                PisCofinsF150.Description.ParcelaEstoqueAbertura, DbType.Decimal);

        private TableAdapterField m_BaseCalculoCreditoEstoqueAbertura =
            new TableAdapterField(FieldsName.BaseCalculoCreditoEstoqueAbertura,
                PisCofinsF150.Description.BaseCalculoCreditoEstoqueAbertura, DbType.Decimal);

        private TableAdapterField m_BaseCalculoMensalCreditoEstoqueAbertura =
            new TableAdapterField(FieldsName.BaseCalculoMensalCreditoEstoqueAbertura,
                PisCofinsF150.Description.BaseCalculoMensalCreditoEstoqueAbertura, DbType.Decimal);

        private TableAdapterField m_CstPis =
            new TableAdapterField(FieldsName.CstPis, PisCofinsF150.Description.CstPis, 2);

        private TableAdapterField m_AliquotaPisPasep =
            new TableAdapterField(FieldsName.AliquotaPisPasep, PisCofinsF150.Description.AliquotaPisPasep, DbType.Decimal);

        private TableAdapterField m_ValorMensalCreditoPresumidoPis =
            new TableAdapterField(FieldsName.ValorMensalCreditoPresumidoPis,
                PisCofinsF150.Description.ValorMensalCreditoPresumidoPis, DbType.Decimal);

        private TableAdapterField m_CstCofins =
            new TableAdapterField(FieldsName.CstCofins, PisCofinsF150.Description.CstCofins, 2);

        private TableAdapterField m_AliquotaCofins =
            new TableAdapterField(FieldsName.AliquotaCofins, PisCofinsF150.Description.AliquotaCofins, DbType.Decimal);

        private TableAdapterField m_ValorMensalCreditoPresumidoCofins =
            new TableAdapterField(FieldsName.ValorMensalCreditoPresumidoCofins,
                PisCofinsF150.Description.ValorMensalCreditoPresumidoCofins, DbType.Decimal);

        private TableAdapterField m_Descricao =
            new TableAdapterField(FieldsName.Descricao, PisCofinsF150.Description.Descricao, 200);


        private TableAdapterField m_ContaContabil =
            new TableAdapterField(FieldsName.ContaContabil, PisCofinsF150.Description.ContaContabil, 60);


        /// <summary>
        /// Settings reference kept out of ObterColunas, like Id and EntidadeId.
        /// </summary>
        private TableAdapterField m_PisCofinsSettingId =
            new TableAdapterField(FieldsName.PisCofinsSettingId, PisCofinsF150.Description.PisCofinsSettingId, DbType.Int32);



        #endregion

        #region Propriedades

        /// <summary>
        /// Nothing in this class sets or checks Id or EntidadeId.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataMov
        {
            get { return m_DataMov.GetDateTime(); }
            set { m_DataMov.Value = value; }
        }

        /// <summary>
        /// Read back through GetString; ValidarCampos treats a null or empty result as missing.
        /// </summary>
        public string CodigoBaseCalculoEstoqueAbertura
        {
            get { return m_CodigoBaseCalculoEstoqueAbertura.GetString(); }
            set { m_CodigoBaseCalculoEstoqueAbertura.Value = value; }
        }

        public decimal ValorTotalEstoqueAbertura
        {
            get { return m_ValorTotalEstoqueAbertura.GetDecimal(); }
            set { m_ValorTotalEstoqueAbertura.Value = value; }
        }

        /// <summary>
        /// Not compared with ValorTotalEstoqueAbertura here, so it may exceed it.
        /// </summary>
        public decimal ParcelaEstoqueAbertura
        {
            get { return m_ParcelaEstoqueAbertura.GetDecimal(); }
            set { m_ParcelaEstoqueAbertura.Value = value; }
        }

        public decimal BaseCalculoCreditoEstoqueAbertura
        {
            get { return m_BaseCalculoCreditoEstoqueAbertura.GetDecimal(); }
            set { m_BaseCalculoCreditoEstoqueAbertura.Value = value; }
        }

        /// <summary>
        /// Stored as set and not derived from BaseCalculoCreditoEstoqueAbertura in this class, so
        /// the monthly and total bases stay consistent only through whoever fills them.
        /// </summary>
        public decimal BaseCalculoMensalCreditoEstoqueAbertura
        {
            get { return m_BaseCalculoMensalCreditoEstoqueAbertura.GetDecimal(); }
            set { m_BaseCalculoMensalCreditoEstoqueAbertura.Value = value; }
        }

        /// <summary>
        /// CstPis and CstCofins are strings, so a code such as "01" keeps its leading zero.
        /// </summary>
        public string CstPis
        {
            get { return m_CstPis.GetString(); }
            set { m_CstPis.Value = value; }
        }

        public decimal AliquotaPisPasep
        {
            get { return m_AliquotaPisPasep.GetDecimal(); }
            set { m_AliquotaPisPasep.Value = value; }
        }

        public decimal ValorMensalCreditoPresumidoPis
        {
            get { return m_ValorMensalCreditoPresumidoPis.GetDecimal(); }
            set { m_ValorMensalCreditoPresumidoPis.Value = value; }
        }

        public string CstCofins
        {
            get { return m_CstCofins.GetString(); }
            set { m_CstCofins.Value = value; }
        }

        public decimal AliquotaCofins
        {
            get { return m_AliquotaCofins.GetDecimal(); }
            set { m_AliquotaCofins.Value = value; }
        }

        public decimal ValorMensalCreditoPresumidoCofins
        {
            get { return m_ValorMensalCreditoPresumidoCofins.GetDecimal(); }
            set { m_ValorMensalCreditoPresumidoCofins.Value = value; }
        }

        /// <summary>
        /// Descricao and ContaContabil are not validated and may be left null.
        /// </summary>
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }


        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }


        /// <summary>
        /// Builds a new dictionary on each call, keyed by FieldsName values with Description
        /// labels, so callers may change it freely. Keys must stay distinct, since a repeated key
        /// in this initializer throws ArgumentException when the method runs.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            // Fourteen entries, one for every data column except Id, EntidadeId and
            // PisCofinsSettingId.
            return new Dictionary<string, string>()
            {
                {FieldsName.DataMov,Description.DataMov},
                {FieldsName.CodigoBaseCalculoEstoqueAbertura,Description.CodigoBaseCalculoEstoqueAbertura},
                {FieldsName.ValorTotalEstoqueAbertura,Description.ValorTotalEstoqueAbertura},
                {FieldsName.ParcelaEstoqueAbertura,Description.ParcelaEstoqueAbertura},
                {FieldsName.BaseCalculoCreditoEstoqueAbertura,Description.BaseCalculoCreditoEstoqueAbertura},
                {FieldsName.BaseCalculoMensalCreditoEstoqueAbertura,Description.BaseCalculoMensalCreditoEstoqueAbertura},
                {FieldsName.CstPis,Description.CstPis},
                {FieldsName.AliquotaPisPasep,Description.AliquotaPisPasep},
                {FieldsName.ValorMensalCreditoPresumidoPis,Description.ValorMensalCreditoPresumidoPis},
                {FieldsName.CstCofins,Description.CstCofins},
                {FieldsName.AliquotaCofins,Description.AliquotaCofins},
                {FieldsName.ValorMensalCreditoPresumidoCofins,Description.ValorMensalCreditoPresumidoCofins},
                {FieldsName.Descricao,Description.Descricao},
                {FieldsName.ContaContabil,Description.ContaContabil}
            };
        }
        #endregion

        #region Nomes
        /// <summary>
        /// Table name given to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF150";
        }

        /// <summary>
        /// Column names shared by the field declarations and ObterColunas, so a rename here moves
        /// both the stored column and the dictionary key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMov = "DataMov";
            public static readonly string CodigoBaseCalculoEstoqueAbertura = "CodigoBaseCalculoEstoqueAbertura";
            public static readonly string ValorTotalEstoqueAbertura = "ValorTotalEstoqueAbertura";
            public static readonly string ParcelaEstoqueAbertura = "ParcelaEstoqueAbertura";
            public static readonly string BaseCalculoCreditoEstoqueAbertura = "BaseCalculoCreditoEstoqueAbertura";
            public static readonly string BaseCalculoMensalCreditoEstoqueAbertura = "BaseCalculoMensalCreditoEstoqueAbertura";
            public static readonly string CstPis = "CstPis";
            public static readonly string AliquotaPisPasep = "AliquotaPisPasep";
            public static readonly string ValorMensalCreditoPresumidoPis = "ValorMensalCreditoPresumidoPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string ValorMensalCreditoPresumidoCofins = "ValorMensalCreditoPresumidoCofins";
            public static readonly string Descricao = "Descricao";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";

        }

        /// <summary>
        /// Labels used both as field descriptions and as dictionary values. Some initializers
        /// qualify the struct as PisCofinsF150.Description and others do not, but both refer to
        /// this same struct.
        /// </summary>
        public struct Description
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMov = "Data Movimento";
            public static readonly string CodigoBaseCalculoEstoqueAbertura = "Código da Base de Cálculo do Crédito";
            public static readonly string ValorTotalEstoqueAbertura = "Valor Total do Estoque de Abertura";
            public static readonly string ParcelaEstoqueAbertura = "Parcela do estoque de abertura referente a bens";
            public static readonly string BaseCalculoCreditoEstoqueAbertura = "Valor da Base de Cálculo do Crédito sobre o Estoque";
            public static readonly string BaseCalculoMensalCreditoEstoqueAbertura = "Valor da Base de Cálculo Mensal do Crédito";
            public static readonly string CstPis = "Código referente ao PIS/PASEP";
            public static readonly string AliquotaPisPasep = "Alíquota do PIS/PASEP";
            public static readonly string ValorMensalCreditoPresumidoPis = "Valor Mensal do Crédito Presumido Apurado - PIS/PASEP";
            public static readonly string CstCofins = "Código referente ao COFINS";
            public static readonly string AliquotaCofins = "Alíquota do COFINS";
            public static readonly string ValorMensalCreditoPresumidoCofins = "Valor Mensal do Crédito Presumido Apurado - COFINS ";
            public static readonly string Descricao = "Descrição do estoque";
            public static readonly string ContaContabil = "Conta Analítica Contábil";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }

        #endregion
    }
}
