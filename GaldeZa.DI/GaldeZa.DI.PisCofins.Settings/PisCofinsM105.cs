/*
 * Maps one row of the PisCofinsM105 table to typed properties, each backed by a TableAdapterField
 * built from the name and caption strings in the nested structs. A new instance gets a default
 * CodigoBaseCalculoCredito and hooks a handler that trims DescricaoCredito before the row is
 * added. The copy constructor runs that same setup before copying. The seven auto-properties at
 * the end hold values on the object with no field behind them.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM105 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer argument list; the others pass a DbType, or a
        /// number in its place for the string columns.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        private TableAdapterField _PisCofinsM100Id = new TableAdapterField(FieldsName.PisCofinsM100Id, FieldsDescription.PisCofinsM100Id, DbType.Int32);
        /// <summary>
        /// The string columns pass a size instead of a DbType: 12 here and for CstPis, and 60 for
        /// DescricaoCredito, whose Size ValidarCampos reads back when trimming.
        /// </summary>
        private TableAdapterField _CodigoBaseCalculoCredito = new TableAdapterField(FieldsName.CodigoBaseCalculoCredito, FieldsDescription.CodigoBaseCalculoCredito, 12);
        private TableAdapterField _CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 12);
        private TableAdapterField _ValorTotalBaseCalculo = new TableAdapterField(FieldsName.ValorTotalBaseCalculo, FieldsDescription.ValorTotalBaseCalculo, DbType.Decimal);
        private TableAdapterField _ParcelaValorTotalBaseCalculo = new TableAdapterField(FieldsName.ParcelaValorTotalBaseCalculo, FieldsDescription.ParcelaValorTotalBaseCalculo, DbType.Decimal);
        private TableAdapterField _ValorTotalBaseCalculoCredito = new TableAdapterField(FieldsName.ValorTotalBaseCalculoCredito, FieldsDescription.ValorTotalBaseCalculoCredito, DbType.Decimal);
        private TableAdapterField _ValorBaseCalculoCredito = new TableAdapterField(FieldsName.ValorBaseCalculoCredito, FieldsDescription.ValorBaseCalculoCredito, DbType.Decimal);
        private TableAdapterField _QuantidadeTotalBaseCalculoCredito = new TableAdapterField(FieldsName.QuantidadeTotalBaseCalculoCredito, FieldsDescription.QuantidadeTotalBaseCalculoCredito, DbType.Decimal);
        private TableAdapterField _ParcelaBaseCalculoCreditoQuantidade = new TableAdapterField(FieldsName.ParcelaBaseCalculoCreditoQuantidade, FieldsDescription.ParcelaBaseCalculoCreditoQuantidade, DbType.Decimal);
        private TableAdapterField _DescricaoCredito = new TableAdapterField(FieldsName.DescricaoCredito, FieldsDescription.DescricaoCredito, 60);

        public struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor.
            /// </summary>
            public static readonly string TableName = "PisCofinsM105";
        }

        /// <summary>
        /// Column names; each one is used as the first argument of the matching field initializer
        /// above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string PisCofinsM100Id = "PisCofinsM100Id";
            public static readonly string CodigoBaseCalculoCredito = "CodigoBaseCalculoCredito";
            public static readonly string CstPis = "CstPis";
            public static readonly string ValorTotalBaseCalculo = "ValorTotalBaseCalculo";
            public static readonly string ParcelaValorTotalBaseCalculo = "ParcelaValorTotalBaseCalculo";
            public static readonly string ValorTotalBaseCalculoCredito = "ValorTotalBaseCalculoCredito";
            public static readonly string ValorBaseCalculoCredito = "ValorBaseCalculoCredito";
            public static readonly string QuantidadeTotalBaseCalculoCredito = "QuantidadeTotalBaseCalculoCredito";
            public static readonly string ParcelaBaseCalculoCreditoQuantidade = "ParcelaBaseCalculoCreditoQuantidade";
            public static readonly string DescricaoCredito = "DescricaoCredito";
        }

        /// <summary>
        /// Captions paired with the column names; several simply repeat the column name unchanged.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string PisCofinsM100Id = "PisCofinsM100Id";
            public static readonly string CodigoBaseCalculoCredito = "Codigo Base Calculo Credito";
            public static readonly string CstPis = "CstPis";
            public static readonly string ValorTotalBaseCalculo = "Valor Total Base Calculo";
            public static readonly string ParcelaValorTotalBaseCalculo = "Parcela Valor Total BaseCalculo";
            public static readonly string ValorTotalBaseCalculoCredito = "Valor Total Base Calculo Credito";
            public static readonly string ValorBaseCalculoCredito = "Valor Base Calculo Credito";
            public static readonly string QuantidadeTotalBaseCalculoCredito = "Quantidade Total Base Calculo Credito";
            public static readonly string ParcelaBaseCalculoCreditoQuantidade = "Parcela Base Calculo Credito Quantidade";
            public static readonly string DescricaoCredito = "Descricao Credito";
        }

        public PisCofinsM105() : base(Definition.TableName, false)
        {
            // A new row starts with this code unless a caller overwrites it; in the copy
            // constructor, CopyBy runs after this line.
            CodigoBaseCalculoCredito = "00";
            // The handler is hooked in the constructor, so every instance, copies included,
            // validates before being added.
            OnBeforeAdd += new TableAdapterEventHandler(OnBeforeAddPisCofinsM105);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the default code and the OnBeforeAdd
        /// hook are in place before CopyBy receives the source.
        /// </summary>
        public PisCofinsM105(PisCofinsM105 ppisCofinsM105) : this()
        {
            CopyBy<PisCofinsM105>(ppisCofinsM105);
        }

        private void OnBeforeAddPisCofinsM105(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        private void ValidarCampos()
        {
            // Cuts DescricaoCredito to the field's declared Size and keeps the leading characters:
            // with a size of 60, a 75-character text keeps its first 60. Shorter text is left as
            // is.
            if (DescricaoCredito.Length > _DescricaoCredito.Size)
            {
                DescricaoCredito = DescricaoCredito.Substring(0, _DescricaoCredito.Size);
            }
        }

        #region Propriedades
        /// <summary>
        /// Every field-backed property below writes straight into its TableAdapterField on set and
        /// reads through the matching typed getter, with no checks of its own.
        /// </summary>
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

        public DateTime DocDate
        {
            get { return _DocDate.GetDateTime(); }
            set { _DocDate.Value = value; }
        }

        public int PisCofinsM100Id
        {
            get { return _PisCofinsM100Id.GetInt32(); }
            set { _PisCofinsM100Id.Value = value; }
        }

        public string CodigoBaseCalculoCredito
        {
            get { return _CodigoBaseCalculoCredito.GetString(); }
            set { _CodigoBaseCalculoCredito.Value = value; }
        }

        public string CstPis
        {
            get { return _CstPis.GetString(); }
            set { _CstPis.Value = value; }
        }

        public decimal ValorTotalBaseCalculo
        {
            get { return _ValorTotalBaseCalculo.GetDecimal(); }
            set { _ValorTotalBaseCalculo.Value = value; }
        }

        public decimal ParcelaValorTotalBaseCalculo
        {
            get { return _ParcelaValorTotalBaseCalculo.GetDecimal(); }
            set { _ParcelaValorTotalBaseCalculo.Value = value; }
        }

        public decimal ValorTotalBaseCalculoCredito
        {
            get { return _ValorTotalBaseCalculoCredito.GetDecimal(); }
            set { _ValorTotalBaseCalculoCredito.Value = value; }
        }

        public decimal ValorBaseCalculoCredito
        {
            get { return _ValorBaseCalculoCredito.GetDecimal(); }
            set { _ValorBaseCalculoCredito.Value = value; }
        }

        public decimal QuantidadeTotalBaseCalculoCredito
        {
            get { return _QuantidadeTotalBaseCalculoCredito.GetDecimal(); }
            set { _QuantidadeTotalBaseCalculoCredito.Value = value; }
        }

        public decimal ParcelaBaseCalculoCreditoQuantidade
        {
            get { return _ParcelaBaseCalculoCreditoQuantidade.GetDecimal(); }
            set { _ParcelaBaseCalculoCreditoQuantidade.Value = value; }
        }

        /// <summary>
        /// Setting this imposes no length limit; the trim happens only in ValidarCampos, when
        /// OnBeforeAdd fires.
        /// </summary>
        public string DescricaoCredito
        {
            get { return _DescricaoCredito.GetString(); }
            set { _DescricaoCredito.Value = value; }
        }

        /// <summary>
        /// From here on, the properties are plain auto-properties with no TableAdapterField, so
        /// nothing in this class ties them to a column.
        /// </summary>
        public decimal AliqPis { get; set; }

        public decimal AliqCofins { get; set; }

        public decimal AliqPisQuant { get; set; }

        public decimal AliqCofinsQuant { get; set; }

        public int TipoCredito { get; set; }

        public bool NaoConsiderarParcelaBaseCalculo { get; set; }

        public decimal BaseCalculoPIS { get; set; }

        #endregion Propriedades
    }

}
