/*
 * Maps one row of the PisCofinsM625 table onto TableAdapter properties. The row carries a
 * PisCofinsM620Id together with a contribution value, a CST, a base, a rate, a date, a
 * description, an account and a note. Fields are readonly TableAdapterField objects, so each
 * instance keeps the same field objects while the setters change their Value. ObterColunasExcel
 * returns a column-to-header map that reuses most labels from FieldsDescription but replaces two
 * of them. Unlike PisCofinsM611 and PisCofinsM615, this class has no copy constructor.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Obberel.DI;
using TaxOne.Tipos;
using GaldeZa.Dominio;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM625 : TableAdapter
    {
        /// <summary>
        /// Binds the instance to Definition.TableName. The static field is initialised before its
        /// first use, so it does not matter that the struct is declared after this constructor.
        /// </summary>
        public PisCofinsM625() : base(Definition.TableName)
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM625";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM620Id = "PisCofinsM620Id";
            public static readonly string DetalhamentoValorContribuicao = "DetalhamentoValorContribuicao";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string DetalhamentoBaseCalculo = "DetalhamentoBaseCalculo";
            public static readonly string DetalhamentoAliquota = "DetalhamentoAliquota";
            public static readonly string DataOperacao = "DataOperacao";
            public static readonly string Descricao = "Descricao";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM620Id = "Nº PisCofinsM620";
            public static readonly string DetalhamentoValorContribuicao = "Detalhamento Valor Contribuição";
            public static readonly string CSTCOFINS = "CST COFINS";
            public static readonly string DetalhamentoBaseCalculo = "Detalhamento Base Cálculo";
            public static readonly string DetalhamentoAliquota = "Detalhamento Alíquota";
            public static readonly string DataOperacao = "Data Operação";
            public static readonly string Descricao = "Descrição";
            public static readonly string ContaContabil = "Conta Contabil";
            public static readonly string InformacaoComplementar = "Informação Complementar";
        }

        /// <summary>
        /// Id is the only field built with the longer constructor and its four extra arguments.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _PisCofinsM620Id = new TableAdapterField(FieldsName.PisCofinsM620Id, FieldsDescription.PisCofinsM620Id, DbType.Int32);
        private readonly TableAdapterField _DetalhamentoValorContribuicao = new TableAdapterField(FieldsName.DetalhamentoValorContribuicao, FieldsDescription.DetalhamentoValorContribuicao, DbType.Decimal);
        /// <summary>
        /// The CST here is declared with 3 as its numeric argument, while PisCofinsM615 declares
        /// its CST column with 4.
        /// </summary>
        private readonly TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 3);
        private readonly TableAdapterField _DetalhamentoBaseCalculo = new TableAdapterField(FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo, DbType.Decimal);
        private readonly TableAdapterField _DetalhamentoAliquota = new TableAdapterField(FieldsName.DetalhamentoAliquota, FieldsDescription.DetalhamentoAliquota, DbType.Decimal);
        private readonly TableAdapterField _DataOperacao = new TableAdapterField(FieldsName.DataOperacao, FieldsDescription.DataOperacao, DbType.DateTime);
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private readonly TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 100);
        /// <summary>
        /// Declared with 255, but the setter below cuts its input to 254 characters.
        /// </summary>
        private readonly TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 255);

        #region Campos Propriedades
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int PisCofinsM620Id
        {
            get { return _PisCofinsM620Id.GetInt32(); }
            set { _PisCofinsM620Id.Value = value; }
        }

        /// <summary>
        /// The detail amount, base and rate are independent decimal columns. Nothing in this class
        /// computes one from the others.
        /// </summary>
        public decimal DetalhamentoValorContribuicao
        {
            get { return _DetalhamentoValorContribuicao.GetDecimal(); }
            set { _DetalhamentoValorContribuicao.Value = value; }
        }
        public string CSTCOFINS
        {
            get { return _CSTCOFINS.GetString(); }
            set { _CSTCOFINS.Value = value; }
        }
        public decimal DetalhamentoBaseCalculo
        {
            get { return _DetalhamentoBaseCalculo.GetDecimal(); }
            set { _DetalhamentoBaseCalculo.Value = value; }
        }
        public decimal DetalhamentoAliquota
        {
            get { return _DetalhamentoAliquota.GetDecimal(); }
            set { _DetalhamentoAliquota.Value = value; }
        }
        public DateTime DataOperacao
        {
            get { return _DataOperacao.GetDateTime(); }
            set { _DataOperacao.Value = value; }
        }
        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }
        public string ContaContabil
        {
            get { return _ContaContabil.GetString(); }
            set { _ContaContabil.Value = value; }
        }
        public string InformacaoComplementar
        {
            get { return _InformacaoComplementar.GetString(); }
            // Strings over 254 characters keep only their first 254; for example, a 300-character
            // value stores 254. value.Length is read without a null check, so assigning null
            // throws NullReferenceException instead of clearing the field.
            set { if (value.Length > 254) { _InformacaoComplementar.Value = value.Substring(0, 254); return; } else { _InformacaoComplementar.Value = value; }; }
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on every call, so a caller can change it without affecting other
        /// callers. Keys are column names and values are header texts. Id and PisCofinsM620Id are
        /// left out, CSTCOFINS is labelled plain "CST", and Descricao gets its own label instead of
        /// FieldsDescription.Descricao.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            // The collection initializer calls Add for each entry, so a repeated key here would
            // throw ArgumentException every time the method runs.
            return new Dictionary<string, string>
            {
                { FieldsName.DetalhamentoValorContribuicao, FieldsDescription.DetalhamentoValorContribuicao },
                { FieldsName.CSTCOFINS, "CST" },
                { FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo },
                { FieldsName.DetalhamentoAliquota, FieldsDescription.DetalhamentoAliquota },
                { FieldsName.DataOperacao, FieldsDescription.DataOperacao },
                { FieldsName.Descricao, "Descrição Operações (Chave da Nfe)" },
                { FieldsName.ContaContabil, FieldsDescription.ContaContabil },
                { FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar }
            };
        }
    }
}
