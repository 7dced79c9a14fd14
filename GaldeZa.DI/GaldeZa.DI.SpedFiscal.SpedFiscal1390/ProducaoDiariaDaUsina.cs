/*
 * Persistent daily production row that belongs to a ControleDeProducaoDeUsina through
 * ControleDeProducaoId. Each column is backed by a TableAdapterField, which its property reads and
 * writes. The central rule is a stock balance: final stock must equal initial stock plus
 * production, anhydrous alcohol inflow and other inflows, minus losses, consumption, output to
 * transformation and outflows. CalcularEstoqueFinal computes that sum, ObterEstoqueFinal stores
 * it, and ValidarNovoRegistro throws when the stored value differs. The parent calls that
 * validation for each row before saving its list.
 */
using System;
using System.Data;
using Obberel.DI;


namespace GaldeZa.DI.SpedFiscal.SpedFiscal1390
{
    public class ProducaoDiariaDaUsina : TableAdapter
    {
        /// <summary>
        /// Public, writable static that sets the text length of the TipoResiduoProduzido column.
        /// The field initializer reads it as each instance is built, so a change affects only rows
        /// created afterwards.
        /// </summary>
        public static int TAMANHO_CAMPO_TIPORESIDUOPRODUCAO = 2;
        #region Structs de propriedades

        /// <summary>
        /// Table name passed to the base constructor, following the same pattern as the parent
        /// class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ProducaoDiariaDaUsina";
        }

        /// <summary>
        /// Column names. ControleDeProducaoId is also the key the parent uses to query its daily
        /// rows, so renaming it changes that lookup too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ControleDeProducaoId = "ControleDeProducaoId";
            public static readonly string DataDeProducao = "DataDeProducao";
            public static readonly string QtdCanaMoida = "QtdCanaMoida";
            public static readonly string EstoqueInicial = "EstoqueInicial";
            public static readonly string QtdProduzida = "QtdProduzida";
            public static readonly string EntradaDeAlcoolAnidro = "EntradaDeAlcoolAnidro";
            public static readonly string OutrasEntradas = "OutrasEntradas";
            public static readonly string Perdas = "Perdas";
            public static readonly string Consumos = "Consumos";
            public static readonly string SaidaParaTransformacao = "SaidaParaTransformacao";
            public static readonly string Saidas = "Saidas";
            public static readonly string EstoqueFinal = "EstoqueFinal";
            public static readonly string EstoqueInicialDeMelResidual = "EstoqueInicialDeMelResidual";
            public static readonly string ProducaoDeMelResidual = "ProducaoDeMelResidual";
            public static readonly string SaidaDeMelResidual = "SaidaDeMelResidual";
            public static readonly string ProdAlcoolProvMelResidual = "ProdAlcoolProvMelResidual";
            public static readonly string Observacao = "Observacao";
            public static readonly string CodigoItem = "CodigoItem";

            public static readonly string TipoResiduoProduzido = "TipoResiduoProduzido";
            public static readonly string QtdResiduoProduzido = "QtdResiduoProduzido";
            public static readonly string QtdResiduoProduzidoDdg = "QtdResiduoProduzidoDdg";
            public static readonly string QtdResiduoProduzidoWdg = "QtdResiduoProduzidoWdg";
            public static readonly string QtdResiduoProduzidoCana = "QtdResiduoProduzidoCana";
        }

        /// <summary>
        /// Human-readable labels, paired one-to-one with the names above and passed as the second
        /// argument of each field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string ControleDeProducaoId = "ControleDeProducaoId";
            public static readonly string DataDeProducao = "Data De Produção";
            public static readonly string QtdCanaMoida = "Qtd. de Cana Moida";
            public static readonly string EstoqueInicial = "Estoque Inicial";
            public static readonly string QtdProduzida = "Qtd. Produzida";
            public static readonly string EntradaDeAlcoolAnidro = "Entrada De Alcool Anidro";
            public static readonly string OutrasEntradas = "Outras Entradas";
            public static readonly string Perdas = "Perdas";
            public static readonly string Consumos = "Consumos";
            public static readonly string SaidaParaTransformacao = "Saída Para Transformação";
            public static readonly string Saidas = "Saídas";
            public static readonly string EstoqueFinal = "Estoque Final";
            public static readonly string EstoqueInicialDeMelResidual = "Estoque Inicial De Mel Residual";
            public static readonly string ProducaoDeMelResidual = "Produção De Mel Residual";
            public static readonly string SaidaDeMelResidual = "Saída De Mel Residual";
            public static readonly string ProdAlcoolProvMelResidual = "Produçao De Alcool Proveniente De Mel Residual";
            public static readonly string Observacao = "Observação";
            public static readonly string CodigoItem = "Codigo Item";

            public static readonly string TipoResiduoProduzido = "Tipo Residuo";
            public static readonly string QtdResiduoProduzido = "Qtd Residuo";
            public static readonly string QtdResiduoProduzidoDdg = "Qtd Residuo DDG";
            public static readonly string QtdResiduoProduzidoWdg = "Qtd Residuo WDG";
            public static readonly string QtdResiduoProduzidoCana = "Qtd Residuo CANA";
                                              
        }

        #endregion Structs de propriedades

        /// <summary>
        /// Built with the same extra arguments as the parent's Id field.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the parent's Id; the parent sets it just before saving, and this class never sets
        /// it.
        /// </summary>
        private readonly TableAdapterField m_ControleDeProducaoId = new TableAdapterField(FieldsName.ControleDeProducaoId, FieldsDescription.ControleDeProducaoId, DbType.Int32);
        /// <summary>
        /// Date of the day's production. The parent rejects two live rows with the same value, and
        /// DadosInformados tests it.
        /// </summary>
        private readonly TableAdapterField m_DataDeProducao = new TableAdapterField(FieldsName.DataDeProducao,FieldsDescription.DataDeProducao, DbType.DateTime);
        /// <summary>
        /// QtdCanaMoida is stored but takes no part in the stock balance.
        /// </summary>
        private readonly TableAdapterField m_QtdCanaMoida = new TableAdapterField(FieldsName.QtdCanaMoida, FieldsDescription.QtdCanaMoida, DbType.Decimal);
        /// <summary>
        /// The fields from here through m_EstoqueFinal feed the stock balance. They are decimal, so
        /// the sums and the equality check use exact decimal arithmetic rather than binary floating
        /// point.
        /// </summary>
        private readonly TableAdapterField m_EstoqueInicial = new TableAdapterField(FieldsName.EstoqueInicial, FieldsDescription.EstoqueInicial, DbType.Decimal);
        private readonly TableAdapterField m_QtdProduzida = new TableAdapterField(FieldsName.QtdProduzida, FieldsDescription.QtdProduzida, DbType.Decimal);
        private readonly TableAdapterField m_EntradaDeAlcoolAnidro = new TableAdapterField(FieldsName.EntradaDeAlcoolAnidro, FieldsDescription.EntradaDeAlcoolAnidro, DbType.Decimal);
        private readonly TableAdapterField m_OutrasEntradas = new TableAdapterField(FieldsName.OutrasEntradas, FieldsDescription.OutrasEntradas, DbType.Decimal);
        private readonly TableAdapterField m_Perdas = new TableAdapterField(FieldsName.Perdas, FieldsDescription.Perdas, DbType.Decimal);
        private readonly TableAdapterField m_Consumos = new TableAdapterField(FieldsName.Consumos, FieldsDescription.Consumos, DbType.Decimal);
        private readonly TableAdapterField m_SaidaParaTransformacao = new TableAdapterField(FieldsName.SaidaParaTransformacao, FieldsDescription.SaidaParaTransformacao, DbType.Decimal);
        private readonly TableAdapterField m_Saidas = new TableAdapterField(FieldsName.Saidas, FieldsDescription.Saidas, DbType.Decimal);
        private readonly TableAdapterField m_EstoqueFinal = new TableAdapterField(FieldsName.EstoqueFinal, FieldsDescription.EstoqueFinal, DbType.Decimal);
        /// <summary>
        /// These residual fields are stored and exposed, but they neither enter the balance nor are
        /// checked anywhere in this class.
        /// </summary>
        private readonly TableAdapterField m_EstoqueInicialDeMelResidual = new TableAdapterField(FieldsName.EstoqueInicialDeMelResidual, FieldsDescription.EstoqueInicialDeMelResidual, DbType.Decimal);
        private readonly TableAdapterField m_ProducaoDeMelResidual = new TableAdapterField(FieldsName.ProducaoDeMelResidual, FieldsDescription.ProducaoDeMelResidual, DbType.Decimal);
        private readonly TableAdapterField m_SaidaDeMelResidual = new TableAdapterField(FieldsName.SaidaDeMelResidual, FieldsDescription.SaidaDeMelResidual, DbType.Decimal);
        private readonly TableAdapterField m_ProdAlcoolProvMelResidual = new TableAdapterField(FieldsName.ProdAlcoolProvMelResidual, FieldsDescription.ProdAlcoolProvMelResidual, DbType.Decimal);
        /// <summary>
        /// Text columns use the overload that takes a length, here 100, in place of a DbType.
        /// </summary>
        private readonly TableAdapterField m_Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 100);
        private readonly TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 100);

        /// <summary>
        /// Its length comes from TAMANHO_CAMPO_TIPORESIDUOPRODUCAO, read when this instance is
        /// constructed.
        /// </summary>
        private readonly TableAdapterField m_TipoResiduoProduzido = new TableAdapterField(FieldsName.TipoResiduoProduzido, FieldsDescription.TipoResiduoProduzido, TAMANHO_CAMPO_TIPORESIDUOPRODUCAO);
        /// <summary>
        /// Like the residual fields, these residue quantities are not validated in this class.
        /// </summary>
        private readonly TableAdapterField m_QtdResiduoProduzido = new TableAdapterField(FieldsName.QtdResiduoProduzido, FieldsDescription.QtdResiduoProduzido, DbType.Decimal);
        private readonly TableAdapterField m_QtdResiduoProduzidoDdg = new TableAdapterField(FieldsName.QtdResiduoProduzidoDdg, FieldsDescription.QtdResiduoProduzidoDdg, DbType.Decimal);
        private readonly TableAdapterField m_QtdResiduoProduzidoWdg = new TableAdapterField(FieldsName.QtdResiduoProduzidoWdg, FieldsDescription.QtdResiduoProduzidoWdg, DbType.Decimal);
        private readonly TableAdapterField m_QtdResiduoProduzidoCana = new TableAdapterField(FieldsName.QtdResiduoProduzidoCana, FieldsDescription.QtdResiduoProduzidoCana, DbType.Decimal);


        /// <summary>
        /// Unlike the parent, this constructor attaches no event handlers, so saving a daily row
        /// does not validate it; validation happens only through the parent or an explicit call.
        /// </summary>
        public ProducaoDiariaDaUsina() : base(Definition.TableName, false)
        {
        }
    
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
    
        /// <summary>
        /// The parent overwrites this with its own Id in its after-add and after-update handler.
        /// </summary>
        public int ControleDeProducaoId
        {
            get { return this.m_ControleDeProducaoId.GetInt32(); }
            set { this.m_ControleDeProducaoId.Value = value; }
        }
    
        /// <summary>
        /// The parent's duplicate check compares this as a full DateTime, so two values on the same
        /// day at different times count as distinct.
        /// </summary>
        public DateTime DataDeProducao
        {
            get { return this.m_DataDeProducao.GetDateTime(); }
            set { this.m_DataDeProducao.Value = value; }
        }
    
        public decimal QtdCanaMoida
        {
            get { return this.m_QtdCanaMoida.GetDecimal(); }
            set { this.m_QtdCanaMoida.Value = value; }
        }
    
        /// <summary>
        /// Added in CalcularEstoqueFinal, as are QtdProduzida, EntradaDeAlcoolAnidro and
        /// OutrasEntradas.
        /// </summary>
        public decimal EstoqueInicial
        {
            get { return this.m_EstoqueInicial.GetDecimal(); }
            set { this.m_EstoqueInicial.Value = value; }
        }
    
        public decimal QtdProduzida
        {
            get { return this.m_QtdProduzida.GetDecimal(); }
            set { this.m_QtdProduzida.Value = value; }
        }
    
        public decimal EntradaDeAlcoolAnidro
        {
            get { return this.m_EntradaDeAlcoolAnidro.GetDecimal(); }
            set { this.m_EntradaDeAlcoolAnidro.Value = value; }
        }
    
        public decimal OutrasEntradas
        {
            get { return this.m_OutrasEntradas.GetDecimal(); }
            set { this.m_OutrasEntradas.Value = value; }
        }
    
        /// <summary>
        /// Subtracted in CalcularEstoqueFinal together with Consumos, SaidaParaTransformacao and
        /// Saidas, so a negative value here raises the computed final stock.
        /// </summary>
        public decimal Perdas
        {
            get { return this.m_Perdas.GetDecimal(); }
            set { this.m_Perdas.Value = value; }
        }
    
        public decimal Consumos
        {
            get { return this.m_Consumos.GetDecimal(); }
            set { this.m_Consumos.Value = value; }
        }
    
        public decimal SaidaParaTransformacao
        {
            get { return this.m_SaidaParaTransformacao.GetDecimal(); }
            set { this.m_SaidaParaTransformacao.Value = value; }
        }
    
        public decimal Saidas
        {
            get { return this.m_Saidas.GetDecimal(); }
            set { this.m_Saidas.Value = value; }
        }
    
        /// <summary>
        /// Holds whatever value was last set. It matches the balance only after ObterEstoqueFinal,
        /// or when the caller computed it with the same sum.
        /// </summary>
        public decimal EstoqueFinal
        {
            get { return this.m_EstoqueFinal.GetDecimal(); }
            set { this.m_EstoqueFinal.Value = value; }
        }
    
        public decimal EstoqueInicialDeMelResidual
        {
            get { return this.m_EstoqueInicialDeMelResidual.GetDecimal(); }
            set { this.m_EstoqueInicialDeMelResidual.Value = value; }
        }
    
        public decimal ProducaoDeMelResidual
        {
            get { return this.m_ProducaoDeMelResidual.GetDecimal(); }
            set { this.m_ProducaoDeMelResidual.Value = value; }
        }
    
        public decimal SaidaDeMelResidual
        {
            get { return this.m_SaidaDeMelResidual.GetDecimal(); }
            set { this.m_SaidaDeMelResidual.Value = value; }
        }
    
        public decimal ProdAlcoolProvMelResidual
        {
            get { return this.m_ProdAlcoolProvMelResidual.GetDecimal(); }
            set { this.m_ProdAlcoolProvMelResidual.Value = value; }
        }
    
        public string Observacao
        {
            get { return this.m_Observacao.GetString(); }
            set { this.m_Observacao.Value = value; }
        }

        public string CodigoItem
        {
            get { return this.m_CodigoItem.GetString(); }
            set { this.m_CodigoItem.Value = value; }
        }

        public string TipoResiduoProduzido
        {
            get { return this.m_TipoResiduoProduzido.GetString(); }
            set { this.m_TipoResiduoProduzido.Value = value; }
        }

        public decimal QtdResiduoProduzido
        {
            get { return this.m_QtdResiduoProduzido.GetDecimal(); }
            set { this.m_QtdResiduoProduzido.Value = value; }
        }

        public decimal QtdResiduoProduzidoDdg
        {
            get { return this.m_QtdResiduoProduzidoDdg.GetDecimal(); }
            set { this.m_QtdResiduoProduzidoDdg.Value = value; }
        }

        public decimal QtdResiduoProduzidoWdg
        {
            get { return this.m_QtdResiduoProduzidoWdg.GetDecimal(); }
            set { this.m_QtdResiduoProduzidoWdg.Value = value; }
        }

        public decimal QtdResiduoProduzidoCana
        {
            get { return this.m_QtdResiduoProduzidoCana.GetDecimal(); }
            set { this.m_QtdResiduoProduzidoCana.Value = value; }
        }

        /// <summary>
        /// Compares the stored EstoqueFinal with the recomputed sum using exact decimal equality,
        /// so any difference, even 0.01, throws; no field is changed either way.
        /// </summary>
        public void ValidarNovoRegistro()
        {
            decimal estoquefinal = CalcularEstoqueFinal();
            if (EstoqueFinal != estoquefinal)
            {
                throw new Exception(@"O valor do estoque final deve ser igual à soma do estoque inicial mais a quantidade produzida mais a entrada de álcool decorrente de transformação mais outras entradas menos a evaporação, o consumo, a saída para transformação e a saída.");
            }
        }

        /// <summary>
        /// Overwrites EstoqueFinal with the computed balance, so a later ValidarNovoRegistro
        /// compares the value against the same sum it was set from.
        /// </summary>
        public void ObterEstoqueFinal()
        {
            EstoqueFinal = CalcularEstoqueFinal();
        }

        private decimal CalcularEstoqueFinal()
        {
            // Example: 100 + 50 + 10 + 5 - (3 + 2 + 20 + 40) = 165 - 65 = 100. The inflows are
            // added first and the four outflows are subtracted as one group. A result beyond the
            // decimal range throws OverflowException instead of wrapping.
            return EstoqueInicial + QtdProduzida + EntradaDeAlcoolAnidro + OutrasEntradas - (Perdas + Consumos + SaidaParaTransformacao + Saidas);
        }

        public bool DadosInformados()
        {
            // Only a date later than DateTime.MinValue counts as informed, so a row whose date
            // equals that minimum is treated as empty.
            return DataDeProducao > DateTime.MinValue;
        }
    }    
}
