/*
 * Holds the closing totals for one escrituração: a detail line count and four decimal sums, plus
 * its own Id and the Id of its escrituração. Values sit in private TableAdapterField objects
 * behind typed properties, as in the other adapters. The class is internal, so only this assembly
 * can use it, for example through DESRecifeEscrituracao.Rodape. None of the totals is computed
 * here; each holds whatever a caller stores.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    using Obberel.DI;
    using System;
    using System.Data;

    internal class DESRecifeRodape : TableAdapter
    {
        /// <summary>
        /// Id again uses the longer constructor with 11, 0, true, true, unlike the six other fields
        /// here.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Like the cupom's field of the same name, this is never filled by the class itself. It
        /// must be set to match the parent record's Id.
        /// </summary>
        private readonly TableAdapterField _DESRecifeEscrituracaoId = new TableAdapterField(FieldsName.DESRecifeEscrituracaoId, FieldsDescription.DESRecifeEscrituracaoId, DbType.Int32);
        /// <summary>
        /// Nothing here counts the parent's lists. The number is whatever was assigned, and it goes
        /// stale if a list changes afterward.
        /// </summary>
        private readonly TableAdapterField _NumeroLinhasDetalhe = new TableAdapterField(FieldsName.NumeroLinhasDetalhe, FieldsDescription.NumeroLinhasDetalhe, DbType.Int32);
        /// <summary>
        /// This sum is not derived from the cupons. For example, two cupons with ValorServicos
        /// 100.00 and 50.50 leave this value untouched, not 150.50, until code assigns it.
        /// </summary>
        private readonly TableAdapterField _ValorTotalServicos = new TableAdapterField(FieldsName.ValorTotalServicos, FieldsDescription.ValorTotalServicos, DbType.Decimal);
        private readonly TableAdapterField _ValorTotalDeducoes = new TableAdapterField(FieldsName.ValorTotalDeducoes, FieldsDescription.ValorTotalDeducoes, DbType.Decimal);
        /// <summary>
        /// Conditional and unconditional discounts are kept as separate decimals, so a total of
        /// both must be computed by the caller.
        /// </summary>
        private readonly TableAdapterField _ValorTotalDescontosCondicionados = new TableAdapterField(FieldsName.ValorTotalDescontosCondicionados, FieldsDescription.ValorTotalDescontosCondicionados, DbType.Decimal);
        private readonly TableAdapterField _ValorTotalDescontosIncondicionados = new TableAdapterField(FieldsName.ValorTotalDescontosIncondicionados, FieldsDescription.ValorTotalDescontosIncondicionados, DbType.Decimal);

        /// <summary>
        /// The table name comes from Definition, and field initializers have already run when this
        /// base call executes.
        /// </summary>
        public DESRecifeRodape() : base(Definition.TableName, false)
        {
        }

        public int DESRecifeEscrituracaoId
        {
            get => 
                this._DESRecifeEscrituracaoId.GetInt32();
            set => 
                this._DESRecifeEscrituracaoId.Value = value;
        }

        public int Id
        {
            get => 
                this._Id.GetInt32();
            set => 
                this._Id.Value = value;
        }

        public int NumeroLinhasDetalhe
        {
            get => 
                this._NumeroLinhasDetalhe.GetInt32();
            set => 
                this._NumeroLinhasDetalhe.Value = value;
        }

        public decimal ValorTotalDeducoes
        {
            get => 
                this._ValorTotalDeducoes.GetDecimal();
            set => 
                this._ValorTotalDeducoes.Value = value;
        }

        public decimal ValorTotalDescontosCondicionados
        {
            get => 
                this._ValorTotalDescontosCondicionados.GetDecimal();
            set => 
                this._ValorTotalDescontosCondicionados.Value = value;
        }

        public decimal ValorTotalDescontosIncondicionados
        {
            get => 
                this._ValorTotalDescontosIncondicionados.GetDecimal();
            set => 
                this._ValorTotalDescontosIncondicionados.Value = value;
        }

        public decimal ValorTotalServicos
        {
            get => 
                this._ValorTotalServicos.GetDecimal();
            set => 
                this._ValorTotalServicos.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "DESRecifeRodape";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// These labels are passed as each field's second argument and do not affect the names
            /// in FieldsName.
            /// </summary>
            public static readonly string Id = "Código";
            public static readonly string DESRecifeEscrituracaoId = "Código Escrituração";
            public static readonly string NumeroLinhasDetalhe = "Número de linhas dos detalhes";
            public static readonly string ValorTotalServicos = "Valor total dos serviços";
            public static readonly string ValorTotalDeducoes = "Valor total das deduções";
            public static readonly string ValorTotalDescontosCondicionados = "Valor total dos descontos condicionados";
            public static readonly string ValorTotalDescontosIncondicionados = "Valor total dos descontos incondicionados";
        }

        /// <summary>
        /// Each value matches its property name and becomes the first argument of the corresponding
        /// TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DESRecifeEscrituracaoId = "DESRecifeEscrituracaoId";
            public static readonly string NumeroLinhasDetalhe = "NumeroLinhasDetalhe";
            public static readonly string ValorTotalServicos = "ValorTotalServicos";
            public static readonly string ValorTotalDeducoes = "ValorTotalDeducoes";
            public static readonly string ValorTotalDescontosCondicionados = "ValorTotalDescontosCondicionados";
            public static readonly string ValorTotalDescontosIncondicionados = "ValorTotalDescontosIncondicionados";
        }
    }
}
