/*
 * Maps one row of the MemoriaCalculoFCI table, which is a stored calculation record for one pair
 * of parent item and child item. The row holds quantities, entry and average values, the source
 * percentage and the imported portion, and it is tagged with a date and cost and deposit origins.
 * Each column is a TableAdapterField, and each property reads or writes the matching field through
 * GetString, GetDecimal, GetInt32 or GetDateTime. The FieldsDescription labels name the formula
 * letters, but this class only stores the numbers and does no arithmetic on them.
 * MemoriaCalculoRepositorio queries these rows by ItemCodePai and by a range of Data.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.DI.FCI
{
    public class MemoriaCalculoFCI : TableAdapter
    {
        /// <summary>
        /// The key field is built with the same extra arguments as ArquivoFci's Id field, unlike
        /// every other column here.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(MemoriaCalculoFCI.FieldsName.Id
                                                                        , MemoriaCalculoFCI.FieldsDescription.Id
                                                                        , DbType.Int32, 10, 0, true, true);

        /// <summary>
        /// The parent item is identified by code and name, and the child item by ItemCodeFilho and
        /// ItemNameFilho below. Together the two pairs tell which component of which product this
        /// row describes.
        /// </summary>
        private readonly TableAdapterField _ItemCodePai = new TableAdapterField(MemoriaCalculoFCI.FieldsName.ItemCodePai
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ItemCodePai, 40 );

        private readonly TableAdapterField _ItemNamePai = new TableAdapterField(MemoriaCalculoFCI.FieldsName.ItemNamePai
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ItemNamePai, 100 );

        private readonly TableAdapterField _ItemCodeFilho = new TableAdapterField(MemoriaCalculoFCI.FieldsName.ItemCodeFilho
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ItemCodeFilho, 40 );

        private readonly TableAdapterField _ItemNameFilho = new TableAdapterField(MemoriaCalculoFCI.FieldsName.ItemNameFilho
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ItemNameFilho, 100 );

        /// <summary>
        /// This field uses the m_ prefix while the rest use _. Like every field built without a
        /// DbType here, it backs a string property.
        /// </summary>
        private readonly TableAdapterField m_FonteDoProduto = new TableAdapterField( MemoriaCalculoFCI.FieldsName.FonteDoProduto
                                                                                    , MemoriaCalculoFCI.FieldsDescription.FonteDoProduto, 2 );

        private readonly TableAdapterField _QuantidadeItemVenda = new TableAdapterField( MemoriaCalculoFCI.FieldsName.QuantidadeItemVenda
                                                                                    , MemoriaCalculoFCI.FieldsDescription.QuantidadeItemVenda, DbType.Decimal);

        /// <summary>
        /// QuantidadeItemVenda and QuantidadeItemVendaProducao are separate decimal columns, each
        /// with its own property.
        /// </summary>
        private readonly TableAdapterField _QuantidadeItemVendaProducao = new TableAdapterField( MemoriaCalculoFCI.FieldsName.QuantidadeItemVendaProducao
                                                                                    , MemoriaCalculoFCI.FieldsDescription.QuantidadeItemVendaProducao, DbType.Decimal);

        private readonly TableAdapterField _QuantidadeComponentesProducao = new TableAdapterField( MemoriaCalculoFCI.FieldsName.QuantidadeComponentesProducao
                                                                                    , MemoriaCalculoFCI.FieldsDescription.QuantidadeComponentesProducao, DbType.Decimal);

        /// <summary>
        /// This is quantity (A) in the labelled formula, as is QuantidadeComponentesProducao. Both
        /// descriptions carry the letter A.
        /// </summary>
        private readonly TableAdapterField _QuantidadeEstrutura = new TableAdapterField( MemoriaCalculoFCI.FieldsName.QuantidadeEstrutura
                                                                                    , MemoriaCalculoFCI.FieldsDescription.QuantidadeEstrutura, DbType.Decimal);

        /// <summary>
        /// This is value (B), labelled as the entry invoice value. It is the numerator of the
        /// average price D.
        /// </summary>
        private readonly TableAdapterField _ValorImportacao = new TableAdapterField( MemoriaCalculoFCI.FieldsName.ValorImportacao
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ValorImportacao, DbType.Decimal);

        /// <summary>
        /// This is quantity (C), the acquisition quantity that divides B to give D.
        /// </summary>
        private readonly TableAdapterField _QuantidadeAquisicao = new TableAdapterField( MemoriaCalculoFCI.FieldsName.QuantidadeAquisicao
                                                                                    , MemoriaCalculoFCI.FieldsDescription.QuantidadeAquisicao, DbType.Decimal);

        /// <summary>
        /// This is (D = B/C). It is stored as given and is not recomputed when ValorImportacao or
        /// QuantidadeAquisicao change. For example, B = 1000 and C = 250 give D = 4.
        /// </summary>
        private readonly TableAdapterField _PrecoMedio = new TableAdapterField(MemoriaCalculoFCI.FieldsName.PrecoMedio
                                                                                , MemoriaCalculoFCI.FieldsDescription.PrecoMedio, DbType.Decimal);

        /// <summary>
        /// This is (A * D * E). It is stored, not derived on read. For example, with A = 3 and D =
        /// 4 it should hold 12 times the percentage E.
        /// </summary>
        private readonly TableAdapterField _ValorParcelaImportada = new TableAdapterField( MemoriaCalculoFCI.FieldsName.ValorParcelaImportada
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ValorParcelaImportada, DbType.Decimal);


        private readonly TableAdapterField _ValorMedioSaidas = new TableAdapterField( MemoriaCalculoFCI.FieldsName.ValorMedioSaidas
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ValorMedioSaidas, DbType.Decimal);

        private readonly TableAdapterField _ValorMedioEntrada = new TableAdapterField( MemoriaCalculoFCI.FieldsName.ValorMedioEntrada
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ValorMedioEntrada, DbType.Decimal);

        /// <summary>
        /// This column is separate from ValorParcelaImportada. Its name is spelled
        /// ValorPardelaUsandoMedia in the field, the column name and the property alike, so any
        /// rename must change all three.
        /// </summary>
        private readonly TableAdapterField _ValorPardelaUsandoMedia = new TableAdapterField(MemoriaCalculoFCI.FieldsName.ValorPardelaUsandoMedia
                                                                                    , MemoriaCalculoFCI.FieldsDescription.ValorPardelaUsandoMedia, DbType.Decimal);
   

        /// <summary>
        /// This is the percentage (E) used in the imported-portion formula.
        /// </summary>
        private readonly TableAdapterField _PercentualFonte = new TableAdapterField(MemoriaCalculoFCI.FieldsName.PercentualFonte
            , MemoriaCalculoFCI.FieldsDescription.PercentualFonte, DbType.Decimal);

        /// <summary>
        /// The repository filters on this column with a Between condition to find one period's
        /// calculation rows.
        /// </summary>
        private readonly TableAdapterField _Data = new TableAdapterField(MemoriaCalculoFCI.FieldsName.Data
                                                                                    , MemoriaCalculoFCI.FieldsDescription.Data, DbType.DateTime);

        private readonly TableAdapterField _OrigemCusto = new TableAdapterField(MemoriaCalculoFCI.FieldsName.OrigemCusto
            , MemoriaCalculoFCI.FieldsDescription.OrigemCusto, DbType.Int32);

        /// <summary>
        /// This is a text column, unlike OrigemCusto, which is stored as an Int32.
        /// </summary>
        private readonly TableAdapterField _OrigemDeposito = new TableAdapterField(MemoriaCalculoFCI.FieldsName.OrigemDeposito                                                             , MemoriaCalculoFCI.FieldsDescription.OrigemDeposito, 50);

        public struct Definition
        {
            public static readonly string TableName = "MemoriaCalculoFCI";
        }

        /// <summary>
        /// These strings are the database column names. The repository uses them as keys into
        /// memoria.Collumns when it builds its filters.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ItemCodePai = "ItemCodePai";
            public static readonly string ItemNamePai = "ItemNamePai";
            public static readonly string ItemCodeFilho = "ItemCodeFilho";
            public static readonly string ItemNameFilho = "ItemNameFilho";
            public static readonly string FonteDoProduto = "FonteDoProduto";
            public static readonly string QuantidadeItemVenda = "QuantidadeItemVenda";
			public static readonly string QuantidadeItemVendaProducao = "QuantidadeItemVendaProducao";
            public static readonly string QuantidadeComponentesProducao = "QuantidadeComponentesProducao";            
            public static readonly string QuantidadeEstrutura = "QuantidadeEstrutura";
            public static readonly string ValorImportacao = "ValorImportacao";
            public static readonly string QuantidadeAquisicao = "QuantidadeAquisicao";
            public static readonly string PrecoMedio = "PrecoMedio";
            public static readonly string PercentualFonte = "PercentualFonte";
            public static readonly string ValorParcelaImportada = "ValorParcelaImportada";
            public static readonly string ValorMedioSaidas = "ValorMedioSaidas";
            public static readonly string ValorMedioEntrada = "ValorMedioEntrada";
            public static readonly string ValorPardelaUsandoMedia = "ValorPardelaUsandoMedia";
            public static readonly string Data = "Data";
            public static readonly string OrigemCalculo = "OrigemCalculo";
            public static readonly string OrigemCusto = "OrigemCusto";
            public static readonly string OrigemDeposito = "OrigemDeposito";


        }

        /// <summary>
        /// These are the display labels. The letters in parentheses (A to E) tie the columns into
        /// the price and imported-portion formula.
        /// </summary>
        public struct FieldsDescription
        {
   
            public static readonly string Id = "Id";
            public static readonly string ItemCodePai = "Cód.Item Pai";
            public static readonly string ItemNamePai = "Desc. Item Pai";
            public static readonly string ItemCodeFilho = "Cód. Item Filho";
            public static readonly string ItemNameFilho = "Desc. Item Filho";
            public static readonly string FonteDoProduto = "Fonte do Produto";
            public static readonly string QuantidadeItemVenda = "Quantidade Item Venda";
			public static readonly string QuantidadeItemVendaProducao = "Quantidade Item Venda Produção";
            /// <summary>
            /// Two columns carry the same (A) label: this one and QuantidadeEstrutura below.
            /// </summary>
            public static readonly string QuantidadeComponentesProducao = "(A) Quantidade Componentes Produção";
            public static readonly string QuantidadeEstrutura = "(A) Quantidade da Estrutura";
            public static readonly string ValorImportacao = "(B) Valor NF Entrada";
            public static readonly string QuantidadeAquisicao = "(C) Quantidade Aquisição";
            public static readonly string PrecoMedio = "(D = B/C) Preço Médio";
            public static readonly string PercentualFonte = "(E) % Fonte";
            public static readonly string ValorParcelaImportada = "(A * D * E) Valor Parcela Importada";
            public static readonly string ValorMedioSaidas = "Valor Médio Saídas";
            public static readonly string ValorMedioEntrada = "Valor Médio Entrada";
            public static readonly string ValorPardelaUsandoMedia = "Valor Parcela Usando Média";
            public static readonly string Data = "Data";
            public static readonly string OrigemCusto = "Origem Custo";
                       public static readonly string OrigemDeposito = "Origem Depósito";

        }

        /// <summary>
        /// Passes the table name to the base TableAdapter. Unlike ArquivoFci, this class hooks no
        /// events, so it has no child rows.
        /// </summary>
        public MemoriaCalculoFCI() : base(MemoriaCalculoFCI.Definition.TableName,false)
        {
            
        }

        /// <summary>
        /// Runs this() first so the table name is set, then copies the field values from the given
        /// record.
        /// </summary>
        public MemoriaCalculoFCI(MemoriaCalculoFCI memoriaCalculoFCI) : this()
        {
            this.CopyBy(memoriaCalculoFCI);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public string ItemCodePai
        {
            get { return _ItemCodePai.GetString(); }
            set { _ItemCodePai.Value = value; }
        }

        public string ItemNamePai
        {
            get { return _ItemNamePai.GetString(); }
            set { _ItemNamePai.Value = value; }
        }

        public string ItemCodeFilho
        {
            get { return _ItemCodeFilho.GetString(); }
            set { _ItemCodeFilho.Value = value; }
        }

        public string ItemNameFilho
        {
            get { return _ItemNameFilho.GetString(); }
            set { _ItemNameFilho.Value = value; }
        }

        public string FonteDoProduto
        {
            get {  return m_FonteDoProduto.GetString(); }
            set { m_FonteDoProduto.Value = value; }
        }

        public decimal QuantidadeItemVenda
        {
            get { return _QuantidadeItemVenda.GetDecimal(); }
            set { _QuantidadeItemVenda.Value = value; }
        }

        public decimal QuantidadeItemVendaProducao
        {
            get { return _QuantidadeItemVendaProducao.GetDecimal(); }
            set { _QuantidadeItemVendaProducao.Value = value; }
        }

        public decimal QuantidadeEstrutura
        {
            get { return _QuantidadeEstrutura.GetDecimal(); }
            set { _QuantidadeEstrutura.Value = value; }
        }

        public decimal ValorImportacao
        {
            get { return _ValorImportacao.GetDecimal(); }
            set { _ValorImportacao.Value = value; }
        }

        public decimal QuantidadeAquisicao
        {
            get { return _QuantidadeAquisicao.GetDecimal(); }
            set { _QuantidadeAquisicao.Value = value; }
        }

        /// <summary>
        /// This returns whatever was stored. Nothing here keeps it equal to ValorImportacao divided
        /// by QuantidadeAquisicao.
        /// </summary>
        public decimal PrecoMedio
        {
            get { return _PrecoMedio.GetDecimal(); }
            set { _PrecoMedio.Value = value; }
        }

        /// <summary>
        /// This is also a stored value, so the caller that fills a row has to compute it before
        /// saving.
        /// </summary>
        public decimal ValorParcelaImportada
        {
            get { return _ValorParcelaImportada.GetDecimal(); }
            set { _ValorParcelaImportada.Value = value; }
        }

        public decimal ValorMedioSaidas
        {
            get { return _ValorMedioSaidas.GetDecimal(); }
            set { _ValorMedioSaidas.Value = value; }
        }

        public decimal ValorMedioEntrada
        {
            get { return _ValorMedioEntrada.GetDecimal(); }
            set { _ValorMedioEntrada.Value = value; }
        }

        public decimal ValorPardelaUsandoMedia
        {
            get { return _ValorPardelaUsandoMedia.GetDecimal(); }
            set { _ValorPardelaUsandoMedia.Value = value; }
        }

        public DateTime Data
        {
            get { return _Data.GetDateTime(); }
            set { _Data.Value = value; }
        }


        /// <summary>
        /// This is the other (A) quantity. Its property sits apart from the related quantity
        /// properties above.
        /// </summary>
        public decimal QuantidadeComponentesProducao
        {
            get { return _QuantidadeComponentesProducao.GetDecimal(); }
            set { _QuantidadeComponentesProducao.Value = value; }
        }

        public decimal PercentualFonte
        {
            get { return _PercentualFonte.GetDecimal(); }
            set { _PercentualFonte.Value = value; }
        }

        /// <summary>
        /// A code stored as an Int32. This class gives no meaning to its values.
        /// </summary>
        public int OrigemCusto
        {
            get { return _OrigemCusto.GetInt32(); }
            set { _OrigemCusto.Value = value; }
        }

        public string OrigemDeposito
        {
            get { return _OrigemDeposito.GetString(); }
            set { _OrigemDeposito.Value = value; }
        }



    }
}
