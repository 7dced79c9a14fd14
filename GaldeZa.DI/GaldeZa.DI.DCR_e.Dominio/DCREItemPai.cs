/*
 * Maps a DCR-E parent item row, with its establishment, representative, product and period
 * columns, and keeps two child collections, modelos diferentes and itens filhos, in step with it.
 * The constructor subscribes handlers to the base class's add, update and remove events. After an
 * add or update, the children get the parent's ID and are written through SaveLines. After a
 * remove, each child held in memory is removed too. PreencherLinhas loads both collections from
 * the database by ID and marks them Modified, so it has to run before the lines are worked on.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DCR_e.Dominio
{
    public class DCREItemPai : TableAdapter
    {
        /// <summary>
        /// Table name passed to the base constructor; FieldsName lists the column names and
        /// FieldsDescription the labels shown for each column.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DCREItemPai";
        }
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string CnpjEstabelecimento = "CnpjEstabelecimento";
            public static readonly string CPFRepresentante = "CPFRepresentante";
            public static readonly string PPB = "PPB";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string NCM = "NCM";
            public static readonly string UNVenda = "UNVenda";
            public static readonly string PesoBruto = "PesoBruto";
            public static readonly string SalariosOrdenados = "SalariosOrdenados";
            public static readonly string EngargosSociaisTrabalhistas = "EngargosSociaisTrabalhistas";
            public static readonly string TipoDCRE = "TipoDCRE";
            public static readonly string NumDCREAnterior = "NumDCREAnterior";
            public static readonly string NumProcesso = "NumProcesso";
            public static readonly string NumVersaoPGD = "NumVersaoPGD";
            public static readonly string IndicadorOrigemDCRE = "IndicadorOrigemDCRE";
            public static readonly string TipoCoeficienteDCR = "TipoCoeficienteDCR";
            public static readonly string EntidadeID = "EntidadeID";
            public static readonly string DataDocumento = "DataDocumento";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string NumDCRE = "NumDCRE";
            public static readonly string IgnorarCustoZero = "IgnorarCustoZero";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string CnpjEstabelecimento = "CNPJ do Estabelecimento do(s) DCR-E";
            public static readonly string CPFRepresentante = "CPF do Representante Legal";
            public static readonly string PPB = "Iden. Processo Produtivo Básico do Produto";
            public static readonly string CodigoItem = "Cod. Item";
            public static readonly string DescricaoItem = "Descrição Item";
            public static readonly string NCM = "NCM";
            public static readonly string UNVenda = "Unid. Venda";
            public static readonly string PesoBruto = "Peso Bruto";
            public static readonly string SalariosOrdenados = "Salarios Ordenados";
            public static readonly string EngargosSociaisTrabalhistas = "Engargos Sociais Trabalhistas";
            public static readonly string TipoDCRE = "Tipo DCRE";
            public static readonly string NumDCREAnterior = "Nº DCRE Anterior";
            public static readonly string NumProcesso = "Nº Processo";
            public static readonly string NumVersaoPGD = "Nº Versão PGD";
            public static readonly string IndicadorOrigemDCRE = "Ind. Origem DCRE";
            public static readonly string TipoCoeficienteDCR = "Tipo Coeficiente DCR";
            public static readonly string EntidadeID = "Nº Entidade";
            public static readonly string DataDocumento = "Data do Documento";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string NumDCRE = "Nº DCR-e";
            public static readonly string IgnorarCustoZero = "Ignorar Custo Zero";
        }

        /// <summary>
        /// ID is the only field declared with the extra arguments after its type; the other fields
        /// give either a DbType or, for text columns, a single size number.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// 18 and 14 are the lengths of a CNPJ and a CPF written with their usual punctuation.
        /// </summary>
        private TableAdapterField _CnpjEstabelecimento = new TableAdapterField(FieldsName.CnpjEstabelecimento, FieldsDescription.CnpjEstabelecimento, 18);
        private TableAdapterField _CPFRepresentante = new TableAdapterField(FieldsName.CPFRepresentante, FieldsDescription.CPFRepresentante, 14);
        private TableAdapterField _PPB = new TableAdapterField(FieldsName.PPB, FieldsDescription.PPB, 80);
        private TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 20);
        private TableAdapterField _DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, FieldsDescription.DescricaoItem, 100);
        private TableAdapterField _NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, 15);
        private TableAdapterField _UNVenda = new TableAdapterField(FieldsName.UNVenda, FieldsDescription.UNVenda, 80);
        /// <summary>
        /// The three weight and cost columns are Decimal and are read back through GetDecimal in
        /// the properties below.
        /// </summary>
        private TableAdapterField _PesoBruto = new TableAdapterField(FieldsName.PesoBruto, FieldsDescription.PesoBruto, System.Data.DbType.Decimal);
        private TableAdapterField _SalariosOrdenados = new TableAdapterField(FieldsName.SalariosOrdenados, FieldsDescription.SalariosOrdenados, System.Data.DbType.Decimal);
        private TableAdapterField _EngargosSociaisTrabalhistas = new TableAdapterField(FieldsName.EngargosSociaisTrabalhistas, FieldsDescription.EngargosSociaisTrabalhistas, System.Data.DbType.Decimal);
        private TableAdapterField _TipoDCRE = new TableAdapterField(FieldsName.TipoDCRE, FieldsDescription.TipoDCRE, 1);
        private TableAdapterField _NumDCREAnterior = new TableAdapterField(FieldsName.NumDCREAnterior, FieldsDescription.NumDCREAnterior, 10);
        private TableAdapterField _NumProcesso = new TableAdapterField(FieldsName.NumProcesso, FieldsDescription.NumProcesso, 17);
        private TableAdapterField _NumVersaoPGD = new TableAdapterField(FieldsName.NumVersaoPGD, FieldsDescription.NumVersaoPGD, 4);
        private TableAdapterField _IndicadorOrigemDCRE = new TableAdapterField(FieldsName.IndicadorOrigemDCRE, FieldsDescription.IndicadorOrigemDCRE, System.Data.DbType.Int32);
        private TableAdapterField _TipoCoeficienteDCR = new TableAdapterField(FieldsName.TipoCoeficienteDCR, FieldsDescription.TipoCoeficienteDCR, 1);
        private TableAdapterField _EntidadeID = new TableAdapterField(FieldsName.EntidadeID, FieldsDescription.EntidadeID, System.Data.DbType.Int32);
        private TableAdapterField _DataDocumento = new TableAdapterField(FieldsName.DataDocumento, FieldsDescription.DataDocumento, System.Data.DbType.DateTime);
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        private TableAdapterField _NumDCRE = new TableAdapterField(FieldsName.NumDCRE, FieldsDescription.NumDCRE, 100);
        private TableAdapterField _IgnorarCustoZero = new TableAdapterField(FieldsName.IgnorarCustoZero, FieldsDescription.IgnorarCustoZero, System.Data.DbType.Boolean);

        /// <summary>
        /// Both lists are created before the handlers are attached, so the handlers can call
        /// ForEach on a new object without a null check.
        /// </summary>
        public DCREItemPai() : base(Definition.TableName, false)
        {

            DCREItemModelosDiferentes = new List<DCREItemModeloDiferente>();
            DCREItensFilhos = new List<DCREItemFilho>();

            // Add and update share one handler, so an insert and an update of the parent both push
            // its ID into the children and save them.
            OnAfterAdd += DCREItemPai_OnAfterSave;
            OnAfterUpdate += DCREItemPai_OnAfterSave;
            // Removal goes to a separate handler that removes the in-memory children instead of
            // saving them.
            OnAfterRemove += DCREItemPai_OnAfterRemove;
        }

        /// <summary>
        /// Calls the parameterless constructor first, so the copy gets its own empty lists and its
        /// own handler subscriptions before CopyBy runs.
        /// </summary>
        public DCREItemPai(DCREItemPai dCREItemPai) : this()
        {
            CopyBy(dCREItemPai);
        }


        /// <summary>
        /// Removes only the children currently held in the lists; lines never loaded with
        /// PreencherLinhas are not touched by this handler.
        /// </summary>
        private void DCREItemPai_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.DCREItemModelosDiferentes.ForEach(c => c.Remove());
            this.DCREItensFilhos.ForEach(c => c.Remove());
        }
        /// <summary>
        /// Each line gets whatever value ID holds when the event fires; the link is written before
        /// SaveLines so the lines are saved already pointing at this parent.
        /// </summary>
        private void DCREItemPai_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.DCREItemModelosDiferentes.ForEach(c => c.DCREItemPaiID = this.ID);
            this.DCREItensFilhos.ForEach(c => c.DCREItemPaiID = this.ID);
            SaveLines<DCREItemModeloDiferente>(DCREItemModelosDiferentes);
            SaveLines<DCREItemFilho>(DCREItensFilhos);
            // After SaveLines, every line is reset to Unchanged, clearing the Modified state that
            // PreencherLinhas gives loaded lines.
            this.DCREItemModelosDiferentes.ForEach(x => x.StateRecord = eState.Unchanged);
            this.DCREItensFilhos.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        #region Properties

        /// <summary>
        /// Key column; PreencherLinhas and the save handler both use it to link the lines to this
        /// parent.
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }
        public string CnpjEstabelecimento
        {
            get { return _CnpjEstabelecimento.GetString(); }
            set { _CnpjEstabelecimento.Value = value; }
        }
        public string CPFRepresentante
        {
            get { return _CPFRepresentante.GetString(); }
            set { _CPFRepresentante.Value = value; }
        }
        public string PPB
        {
            get { return _PPB.GetString(); }
            set { _PPB.Value = value; }
        }
        public string CodigoItem
        {
            get { return _CodigoItem.GetString(); }
            set { _CodigoItem.Value = value; }
        }
        public string DescricaoItem
        {
            get { return _DescricaoItem.GetString(); }
            set { _DescricaoItem.Value = value; }
        }
        public string NCM
        {
            get { return _NCM.GetString(); }
            set { _NCM.Value = value; }
        }
        public string UNVenda
        {
            get { return _UNVenda.GetString(); }
            set { _UNVenda.Value = value; }
        }
        /// <summary>
        /// PesoBruto, SalariosOrdenados and EngargosSociaisTrabalhistas expose the Decimal columns
        /// directly, with no rounding applied in this class.
        /// </summary>
        public decimal PesoBruto
        {
            get { return _PesoBruto.GetDecimal(); }
            set { _PesoBruto.Value = value; }
        }
        public decimal SalariosOrdenados
        {
            get { return _SalariosOrdenados.GetDecimal(); }
            set { _SalariosOrdenados.Value = value; }
        }
        public decimal EngargosSociaisTrabalhistas
        {
            get { return _EngargosSociaisTrabalhistas.GetDecimal(); }
            set { _EngargosSociaisTrabalhistas.Value = value; }
        }
        public string TipoDCRE
        {
            get { return _TipoDCRE.GetString(); }
            set { _TipoDCRE.Value = value; }
        }
        public string NumDCREAnterior
        {
            get { return _NumDCREAnterior.GetString(); }
            set { _NumDCREAnterior.Value = value; }
        }
        public string NumProcesso
        {
            get { return _NumProcesso.GetString(); }
            set { _NumProcesso.Value = value; }
        }
        public string NumVersaoPGD
        {
            get { return _NumVersaoPGD.GetString(); }
            set { _NumVersaoPGD.Value = value; }
        }
        /// <summary>
        /// Stored as a plain integer; IndicadorOrigemDCREEnum below gives the same value as an enum
        /// member name.
        /// </summary>
        public int IndicadorOrigemDCRE
        {
            get { return _IndicadorOrigemDCRE.GetInt32(); }
            set { _IndicadorOrigemDCRE.Value = value; }
        }
        /// <summary>
        /// Read-only view of IndicadorOrigemDCRE: the integer is cast to IndicadorOrigemDCREEnum
        /// and the member name is returned, while an integer with no matching member comes back as
        /// its decimal digits.
        /// </summary>
        public string IndicadorOrigemDCREEnum
        {
            get { return ((IndicadorOrigemDCREEnum)_IndicadorOrigemDCRE.GetInt32()).ToString(); }
        }
        public string TipoCoeficienteDCR
        {
            get { return _TipoCoeficienteDCR.GetString(); }
            set { _TipoCoeficienteDCR.Value = value; }
        }
        public int EntidadeID
        {
            get { return _EntidadeID.GetInt32(); }
            set { _EntidadeID.Value = value; }
        }
        public System.DateTime DataDocumento
        {
            get { return _DataDocumento.GetDateTime(); }
            set { _DataDocumento.Value = value; }
        }
        /// <summary>
        /// Start of the period pair formed with DataFinal; each is its own DateTime column and this
        /// class compares neither.
        /// </summary>
        public System.DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }
        public System.DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }
        /// <summary>
        /// NumDCRE is a text column of size 100, separate from NumDCREAnterior, which has size 10.
        /// </summary>
        public string NumDCRE
        {
            get { return _NumDCRE.GetString(); }
            set { _NumDCRE.Value = value; }
        }
        /// <summary>
        /// Stored as a Boolean column and read through GetBool; this class only carries the flag
        /// and does not act on it.
        /// </summary>
        public bool IgnorarCustoZero
        {
            get { return _IgnorarCustoZero.GetBool(); }
            set { _IgnorarCustoZero.Value = value; }
        }
        /// <summary>
        /// The two line lists have no table field of their own; they must not be set to null while
        /// the object can still be saved or removed, because both handlers call ForEach on them.
        /// </summary>
        public List<DCREItemModeloDiferente> DCREItemModelosDiferentes { get; set; }
        public List<DCREItemFilho> DCREItensFilhos { get; set; }
        /// <summary>
        /// Entidade is a plain auto-property with no TableAdapterField behind it, unlike EntidadeID
        /// above.
        /// </summary>
        public string Entidade { get; set; }
        #endregion

        #region Methods


        /// <summary>
        /// Replaces both lists with what the database holds for the current ID, dropping any lines
        /// kept only in memory, so call it after ID is set and before making changes. Each child
        /// then loads its own lines, and all loaded lines are marked Modified; the modelos
        /// diferentes are loaded but are not asked to fill anything further.
        /// </summary>
        public void PreencherLinhas()
        {
            DCREItensFilhos = DBGaldeZa.GetAll<DCREItemFilho>(this.ID, DCREItemFilho.FieldsName.DCREItemPaiID).ToList();
            DCREItemModelosDiferentes = DBGaldeZa.GetAll<DCREItemModeloDiferente>(this.ID, DCREItemModeloDiferente.FieldsName.DCREItemPaiID).ToList();


            DCREItensFilhos.ForEach(linha => linha.PreencherLinhas());
            DCREItensFilhos.ForEach(c => c.StateRecord = eState.Modified);
            DCREItemModelosDiferentes.ForEach(c => c.StateRecord = eState.Modified);
        }

        #endregion

    }
}
