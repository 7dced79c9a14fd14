/*
 * Maps one provided-service document line of a DES Vitória bookkeeping to its own table through
 * typed properties, each reading and writing its own TableAdapterField. DESVitoriaEscrituracaoId
 * ties the line to a header. The header's save handler copies its Id into that field before saving
 * its lists, and the header's PreencherLinhas loads lines by matching that column. Alongside the
 * fiscal data (document number, AIDF number and year, issue date, situation, CNAE, amounts and the
 * taker's identifiers), DocEntry and ObjType hold two integers labelled as a document number and a
 * document type.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DES.DESVitoria.Dominio
{
    public class DESVitoriaServicoPrestado : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DESVitoriaServicoPrestado";
        }

        /// <summary>
        /// Column names, each equal to its property name. The header class reads
        /// DESVitoriaEscrituracaoId from this struct as the lookup column when it loads both kinds
        /// of line.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DESVitoriaEscrituracaoId = "DESVitoriaEscrituracaoId";
            public static readonly string NumeroDocumentoFiscal = "NumeroDocumentoFiscal";
            public static readonly string NumeroAIDF = "NumeroAIDF";
            public static readonly string AnoAIDF = "AnoAIDF";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string Situacao = "Situacao";
            public static readonly string CNAE = "CNAE";
            public static readonly string ValorDocumento = "ValorDocumento";
            public static readonly string ValorBaseCalculo = "ValorBaseCalculo";
            public static readonly string TipoPessoaTomador = "TipoPessoaTomador";
            public static readonly string ValorISSRetido = "ValorISSRetido";
            public static readonly string IMTomador = "IMTomador";
            public static readonly string CNPJTomador = "CNPJTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Display labels, paired by member name with the column names above. DocEntry and ObjType
        /// carry labels that differ in wording from their column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DESVitoriaEscrituracaoId = "Código Escrituração";
            public static readonly string NumeroDocumentoFiscal = "Numero Documento Fiscal";
            public static readonly string NumeroAIDF = "Número AIDF";
            public static readonly string AnoAIDF = "Ano AIDF";
            public static readonly string DataEmissao = "Data Emissão";
            public static readonly string Situacao = "Situação";
            public static readonly string CNAE = "CNAE";
            public static readonly string ValorDocumento = "Valor Documento";
            public static readonly string ValorBaseCalculo = "Valor Base Cálculo";
            public static readonly string TipoPessoaTomador = "Tipo Pessoa Tomador";
            public static readonly string ValorISSRetido = "Valor ISS Retido";
            public static readonly string IMTomador = "IM. Tomador";
            public static readonly string CNPJTomador = "CNPJ Tomador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Only Id passes the extra arguments 11, 0, true, true. Every other field here passes a
        /// name, a label and either one DbType or one number.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.Id,
            DESVitoriaServicoPrestado.FieldsDescription.Id,
            DbType.Int32, 11, 0, true, true);


        /// <summary>
        /// For a line held in a header's list, the header's save handler overwrites this with the
        /// header's Id. A value set here beforehand does not survive that save.
        /// </summary>
        public int DESVitoriaEscrituracaoId
        {
            get { return _DESVitoriaEscrituracaoId.GetInt32(); }
            set { _DESVitoriaEscrituracaoId.Value = value; }
        }

        private readonly TableAdapterField _DESVitoriaEscrituracaoId = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.DESVitoriaEscrituracaoId,
            DESVitoriaServicoPrestado.FieldsDescription.DESVitoriaEscrituracaoId,
            DbType.Int32);


        public int NumeroAIDF
        {
            get { return _NumeroAIDF.GetInt32(); }
            set { _NumeroAIDF.Value = value; }
        }

        private readonly TableAdapterField _NumeroAIDF = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.NumeroAIDF,
            DESVitoriaServicoPrestado.FieldsDescription.NumeroAIDF,
            DbType.Int32);


        /// <summary>
        /// Stored as Int32, so a document number must fit in an int and cannot keep leading zeros
        /// or letters.
        /// </summary>
        public int NumeroDocumentoFiscal
        {
            get { return _NumeroDocumentoFiscal.GetInt32(); }
            set { _NumeroDocumentoFiscal.Value = value; }
        }

        private readonly TableAdapterField _NumeroDocumentoFiscal = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.NumeroDocumentoFiscal,
            DESVitoriaServicoPrestado.FieldsDescription.NumeroDocumentoFiscal,
            DbType.Int32);


        public int AnoAIDF
        {
            get { return _AnoAIDF.GetInt32(); }
            set { _AnoAIDF.Value = value; }
        }

        private readonly TableAdapterField _AnoAIDF = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.AnoAIDF,
            DESVitoriaServicoPrestado.FieldsDescription.AnoAIDF,
            DbType.Int32);


        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }

        private readonly TableAdapterField _DataEmissao = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.DataEmissao,
            DESVitoriaServicoPrestado.FieldsDescription.DataEmissao,
            DbType.DateTime);


        public string Situacao
        {
            get { return _Situacao.GetString(); }
            set { _Situacao.Value = value; }
        }

        /// <summary>
        /// Text field given 50 in place of a DbType. Nothing in this class limits it to the
        /// situation labels in ConstantesDESVitoria.
        /// </summary>
        private readonly TableAdapterField _Situacao = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.Situacao,
            DESVitoriaServicoPrestado.FieldsDescription.Situacao, 50);


        public string CNAE
        {
            get { return _CNAE.GetString(); }
            set { _CNAE.Value = value; }
        }

        /// <summary>
        /// CNAE is kept as text (given 20) rather than as a number, so separators and leading zeros
        /// stay exactly as assigned.
        /// </summary>
        private readonly TableAdapterField _CNAE = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.CNAE,
            DESVitoriaServicoPrestado.FieldsDescription.CNAE, 20);


        public decimal ValorDocumento
        {
            get { return _ValorDocumento.GetDecimal(); }
            set { _ValorDocumento.Value = value; }
        }

        private readonly TableAdapterField _ValorDocumento = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.ValorDocumento,
            DESVitoriaServicoPrestado.FieldsDescription.ValorDocumento,
            DbType.Decimal);


        public decimal ValorBaseCalculo
        {
            get { return _ValorBaseCalculo.GetDecimal(); }
            set { _ValorBaseCalculo.Value = value; }
        }

        /// <summary>
        /// The base and retained amounts are stored independently of each other. Nothing here
        /// derives ValorISSRetido from ValorBaseCalculo or checks either one against
        /// ValorDocumento.
        /// </summary>
        private readonly TableAdapterField _ValorBaseCalculo = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.ValorBaseCalculo,
            DESVitoriaServicoPrestado.FieldsDescription.ValorBaseCalculo,
            DbType.Decimal);


        public string TipoPessoaTomador
        {
            get { return _TipoPessoaTomador.GetString(); }
            set { _TipoPessoaTomador.Value = value; }
        }

        /// <summary>
        /// Text given 50. No check in this class ties it to a fixed set of values.
        /// </summary>
        private readonly TableAdapterField _TipoPessoaTomador = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.TipoPessoaTomador,
            DESVitoriaServicoPrestado.FieldsDescription.TipoPessoaTomador, 50);


        public decimal ValorISSRetido
        {
            get { return _ValorISSRetido.GetDecimal(); }
            set { _ValorISSRetido.Value = value; }
        }

        private readonly TableAdapterField _ValorISSRetido = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.ValorISSRetido,
            DESVitoriaServicoPrestado.FieldsDescription.ValorISSRetido,
            DbType.Decimal);


        public string IMTomador
        {
            get { return _IMTomador.GetString(); }
            set { _IMTomador.Value = value; }
        }

        /// <summary>
        /// IMTomador and CNPJTomador are text fields given 30 each, so punctuation in the taker's
        /// identifiers is kept as assigned.
        /// </summary>
        private readonly TableAdapterField _IMTomador = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.IMTomador,
            DESVitoriaServicoPrestado.FieldsDescription.IMTomador, 30);


        public string CNPJTomador
        {
            get { return _CNPJTomador.GetString(); }
            set { _CNPJTomador.Value = value; }
        }

        private readonly TableAdapterField _CNPJTomador = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.CNPJTomador,
            DESVitoriaServicoPrestado.FieldsDescription.CNPJTomador, 30);

        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }

        /// <summary>
        /// DocEntry and ObjType are plain Int32 columns. Neither header handler sets them, so the
        /// code that builds the line must fill them.
        /// </summary>
        private readonly TableAdapterField _DocEntry = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.DocEntry,
            DESVitoriaServicoPrestado.FieldsDescription.DocEntry, DbType.Int32);


        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        private readonly TableAdapterField _ObjType = new TableAdapterField(
            DESVitoriaServicoPrestado.FieldsName.ObjType,
            DESVitoriaServicoPrestado.FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Binds the instance to the DESVitoriaServicoPrestado table, passing false to the base as
        /// the header class does. No add, update or remove handlers are attached here, so saving or
        /// removing a line affects only that line.
        /// </summary>
        public DESVitoriaServicoPrestado() : base(DESVitoriaServicoPrestado.Definition.TableName, false)
        {

        }

    }

}
