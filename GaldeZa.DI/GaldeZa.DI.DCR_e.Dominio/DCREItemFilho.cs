/*
 * Maps one row of the DCREItemFilho table to typed properties and keeps two child collections,
 * entry notes and subcomponents, in step with it. Each private TableAdapterField pairs a column
 * name from FieldsName with a label from FieldsDescription, and each public property reads or
 * writes the matching field. PreencherLinhas loads the children whose key column equals this
 * record's ID and marks them eState.Update. After the base class adds or updates the row, a
 * handler stamps ID into each child, saves both lists through SaveLines and marks the children
 * eState.Select. After a remove, it calls Remove on each child still held in the lists.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.EcfIntegrado.Dominio;
using TaxOne.Scf.Dominio;
using GaldeZa.Dominio;
using TaxOne.Popup.Dominio;
using GaldeZa.Dominio.Security;
using NFe.Dominio;

namespace GaldeZa.DI.DCR_e.Dominio
{
    /// <summary>
    /// The constructor passes Definition.TableName to the base and attaches the save and remove
    /// handlers. The copy constructor chains to it, so every instance gets the same wiring.
    /// </summary>
    public class DCREItemFilho : TableAdapter
    {
        #region Instanciamentos

        /// <summary>
        /// _ID is the only field given two trailing true flags after its type and numbers. Its
        /// value is the key that the save handler writes into DCRENotaEntrada.DCREItemFilhoID and
        /// DCREItemFilhoSubcomponente.ItemPaiID.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Nothing in this class assigns DCREItemPaiID, so it holds only what callers set.
        /// </summary>
        private TableAdapterField _DCREItemPaiID = new TableAdapterField(FieldsName.DCREItemPaiID, FieldsDescription.DCREItemPaiID, DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes a number in place of a DbType, while typed
        /// columns pass a DbType.
        /// </summary>
        private TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 20);
        private TableAdapterField _DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, FieldsDescription.DescricaoItem, 100);
        /// <summary>
        /// The note number is an Int32 column while its series, NumSerieNFE, is text, so the two
        /// are read back as an int and a string.
        /// </summary>
        private TableAdapterField _NumNotaFiscalEntrada = new TableAdapterField(FieldsName.NumNotaFiscalEntrada, FieldsDescription.NumNotaFiscalEntrada, DbType.Int32);
        private TableAdapterField _NumSerieNFE = new TableAdapterField(FieldsName.NumSerieNFE, FieldsDescription.NumSerieNFE, 10);
        private TableAdapterField _CNPJFornecedor = new TableAdapterField(FieldsName.CNPJFornecedor, FieldsDescription.CNPJFornecedor, 18);
        private TableAdapterField _InscricaoEstadualFornecedor = new TableAdapterField(FieldsName.InscricaoEstadualFornecedor, FieldsDescription.InscricaoEstadualFornecedor, 20);
        /// <summary>
        /// Read back through GetDateTime, so the property is a non-nullable DateTime.
        /// </summary>
        private TableAdapterField _DataEmissaoNFE = new TableAdapterField(FieldsName.DataEmissaoNFE, FieldsDescription.DataEmissaoNFE, DbType.DateTime);
        private TableAdapterField _UnidadeCompra = new TableAdapterField(FieldsName.UnidadeCompra, FieldsDescription.UnidadeCompra, 20);
        private TableAdapterField _NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, 16);
        /// <summary>
        /// QuantidadeUtilizada and CustoUnitario are decimal fields built without the two extra
        /// numbers that the later decimal fields pass.
        /// </summary>
        private TableAdapterField _QuantidadeUtilizada = new TableAdapterField(FieldsName.QuantidadeUtilizada, FieldsDescription.QuantidadeUtilizada, DbType.Decimal);
        private TableAdapterField _CustoUnitario = new TableAdapterField(FieldsName.CustoUnitario, FieldsDescription.CustoUnitario, DbType.Decimal);
        private TableAdapterField _TipoItem = new TableAdapterField(FieldsName.TipoItem, FieldsDescription.TipoItem, DbType.Int32);
        /// <summary>
        /// The field and its column constant keep the spelling IdicadorImpDireta, while the
        /// property uses IndicadorImpDireta. The string passed here is the column name, so renaming
        /// the constant changes the column the field maps to.
        /// </summary>
        private TableAdapterField _IdicadorImpDireta = new TableAdapterField(FieldsName.IdicadorImpDireta, FieldsDescription.IdicadorImpDireta, 1);
        private TableAdapterField _IndicadorUtilizacaoComSuspensao = new TableAdapterField(FieldsName.IndicadorUtilizacaoComSuspensao, FieldsDescription.IndicadorUtilizacaoComSuspensao, 1);
        /// <summary>
        /// NumDI, NumAdicaoDI and NumComponenteImportado are declared as text, so their properties
        /// keep values as strings and this class does not turn "001" into 1.
        /// </summary>
        private TableAdapterField _NumDI = new TableAdapterField(FieldsName.NumDI, FieldsDescription.NumDI, 10);
        private TableAdapterField _NumAdicaoDI = new TableAdapterField(FieldsName.NumAdicaoDI, FieldsDescription.NumAdicaoDI, 3);
        private TableAdapterField _IndicadorReducaoII = new TableAdapterField(FieldsName.IndicadorReducaoII, FieldsDescription.IndicadorReducaoII, 1);
        private TableAdapterField _NumComponenteImportado = new TableAdapterField(FieldsName.NumComponenteImportado, FieldsDescription.NumComponenteImportado, 4);
        /// <summary>
        /// The only Boolean column; its property reads it back through GetBool.
        /// </summary>
        private TableAdapterField _ItemEmpresaColigada = new TableAdapterField(FieldsName.ItemEmpresaColigada, FieldsDescription.ItemEmpresaColigada, DbType.Boolean);
        private TableAdapterField _LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32);
        /// <summary>
        /// From ValorUnitario onward, each decimal field passes 19 and 6 after DbType.Decimal. A
        /// new decimal column meant to match them needs the same two arguments.
        /// </summary>
        private TableAdapterField _ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal,19,6);
        private TableAdapterField _ValorTotalFreteDI = new TableAdapterField(FieldsName.ValorTotalFreteDI, FieldsDescription.ValorTotalFreteDI, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorTotalSeguroDI = new TableAdapterField(FieldsName.ValorTotalSeguroDI, FieldsDescription.ValorTotalSeguroDI, DbType.Decimal, 19, 6);
        private TableAdapterField _PesoLiquidoTotalDI = new TableAdapterField(FieldsName.PesoLiquidoTotalDI, FieldsDescription.PesoLiquidoTotalDI, DbType.Decimal, 19, 6);
        private TableAdapterField _PesoLiquidoAdicao = new TableAdapterField(FieldsName.PesoLiquidoAdicao, FieldsDescription.PesoLiquidoAdicao, DbType.Decimal, 19, 6);
        private TableAdapterField _QuantTotalItensAdicao = new TableAdapterField(FieldsName.QuantTotalItensAdicao, FieldsDescription.QuantTotalItensAdicao, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorFobUnitItem = new TableAdapterField(FieldsName.ValorFobUnitItem, FieldsDescription.ValorFobUnitItem, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorFreteUnitItem = new TableAdapterField(FieldsName.ValorFreteUnitItem, FieldsDescription.ValorFreteUnitItem, DbType.Decimal, 19, 6);
        private TableAdapterField _ValorSeguroUnitItem = new TableAdapterField(FieldsName.ValorSeguroUnitItem, FieldsDescription.ValorSeguroUnitItem, DbType.Decimal, 19, 6);

        #endregion Instanciamentos

        #region Definition / Fields
        /// <summary>
        /// TableName is the one place the table name is given; both constructors reach the base
        /// with it.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DCREItemFilho";

        }

        /// <summary>
        /// The field initializers above read these names. Because they are static readonly members
        /// of a nested struct, the runtime sets them before their first access, so the order of the
        /// regions does not matter.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string ID = "ID";
            public static readonly string DCREItemPaiID = "DCREItemPaiID";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string NumNotaFiscalEntrada = "NumNotaFiscalEntrada";
            public static readonly string NumSerieNFE = "NumSerieNFE";
            public static readonly string CNPJFornecedor = "CNPJFornecedor";
            public static readonly string InscricaoEstadualFornecedor = "InscricaoEstadualFornecedor";
            public static readonly string DataEmissaoNFE = "DataEmissaoNFE";
            public static readonly string UnidadeCompra = "UnidadeCompra";
            public static readonly string NCM = "NCM";
            public static readonly string QuantidadeUtilizada = "QuantidadeUtilizada"; 
            public static readonly string CustoUnitario = "CustoUnitario"; 
            public static readonly string TipoItem = "TipoItem"; 
            public static readonly string IdicadorImpDireta = "IdicadorImpDireta"; 
            public static readonly string IndicadorUtilizacaoComSuspensao = "IndicadorUtilizacaoComSuspensao";
            public static readonly string NumDI = "NumDI";
            public static readonly string NumAdicaoDI = "NumAdicaoDI";
            public static readonly string IndicadorReducaoII = "IndicadorReducaoII";
            public static readonly string NumComponenteImportado = "NumComponenteImportado";
            public static readonly string ItemEmpresaColigada = "ItemEmpresaColigada";
            public static readonly string LineNum = "LineNum";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorTotalFreteDI = "ValorTotalFreteDI";
            public static readonly string ValorTotalSeguroDI = "ValorTotalSeguroDI";
            public static readonly string PesoLiquidoTotalDI = "PesoLiquidoTotalDI";
            public static readonly string PesoLiquidoAdicao = "PesoLiquidoAdicao";
            public static readonly string QuantTotalItensAdicao = "QuantTotalItensAdicao";
            public static readonly string ValorFobUnitItem = "ValorFobUnitItem";
            public static readonly string ValorFreteUnitItem = "ValorFreteUnitItem";
            public static readonly string ValorSeguroUnitItem = "ValorSeguroUnitItem";

        }

        /// <summary>
        /// Labels paired with each column. From ValorUnitario on, each label is the same text as
        /// its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string DCREItemPaiID = "Nº Item Pai";
            public static readonly string CodigoItem = "Código Item";
            public static readonly string DescricaoItem = "Descrição do Item";
            public static readonly string NumNotaFiscalEntrada = "Num. NFE";
            public static readonly string NumSerieNFE = "Serie NFE";
            public static readonly string CNPJFornecedor = "CNPJ Fornecedor";
            public static readonly string InscricaoEstadualFornecedor = "Inscrição Estadual Fornecedor";
            public static readonly string DataEmissaoNFE = "Data Emissao NFE";
            public static readonly string UnidadeCompra = "Unidade Compra";
            public static readonly string NCM = "NCM";
            public static readonly string QuantidadeUtilizada = "Quantidade Utilizada"; 
            public static readonly string CustoUnitario = "Custo Unitário";
            public static readonly string TipoItem = "Tipo Item";
            public static readonly string IdicadorImpDireta = "Indicador Importação foi direta";
            public static readonly string IndicadorUtilizacaoComSuspensao = "Indicador Utilização Regime Com Suspensão de Impostos";
            public static readonly string NumDI = "Número da DI de entrada"; 
            public static readonly string NumAdicaoDI = "Número da Adição da DI de entrada";
            public static readonly string IndicadorReducaoII = "Indicador Utilização Coeficiente II";
            public static readonly string NumComponenteImportado = "Número do Componente Importado";
            public static readonly string ItemEmpresaColigada = "Item Empresa Coligada";
            public static readonly string LineNum = "Número da Linha";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorTotalFreteDI = "ValorTotalFreteDI";
            public static readonly string ValorTotalSeguroDI = "ValorTotalSeguroDI";
            public static readonly string PesoLiquidoTotalDI = "PesoLiquidoTotalDI";
            public static readonly string PesoLiquidoAdicao = "PesoLiquidoAdicao";
            public static readonly string QuantTotalItensAdicao = "QuantTotalItensAdicao";
            public static readonly string ValorFobUnitItem = "ValorFobUnitItem";
            public static readonly string ValorFreteUnitItem = "ValorFreteUnitItem";
            public static readonly string ValorSeguroUnitItem = "ValorSeguroUnitItem";

        }
        #endregion

        #region Propriedades

        /// <summary>
        /// ID is the value both child handlers and PreencherLinhas use to tie children to this
        /// item.
        /// </summary>
        public int ID
        {
            get
            {
                return this._ID.GetInt32();
            }
            set
            {
                this._ID.Value = value;
            }
        }

        public int DCREItemPaiID
        {
            get
            {
                return this._DCREItemPaiID.GetInt32();
            }
            set
            {
                this._DCREItemPaiID.Value = value;
            }
        }

        public string CodigoItem
        {
            get
            {
                return this._CodigoItem.GetString();
            }
            set
            {
                this._CodigoItem.Value = value;
            }
        }

        public string DescricaoItem
        {
            get
            {
                return this._DescricaoItem.GetString();
            }
            set
            {
                this._DescricaoItem.Value = value;
            }
        }

        public int NumNotaFiscalEntrada
        {
            get
            {
                return this._NumNotaFiscalEntrada.GetInt32();
            }
            set
            {
                this._NumNotaFiscalEntrada.Value = value;
            }
        }
        public string NumSerieNFE
        {
            get
            {
                return this._NumSerieNFE.GetString();
            }
            set
            {
                this._NumSerieNFE.Value = value;
            }
        }

        public string CNPJFornecedor
        {
            get
            {
                return this._CNPJFornecedor.GetString();
            }
            set
            {
                this._CNPJFornecedor.Value = value;
            }
        }

        public string InscricaoEstadualFornecedor
        {
            get
            {
                return this._InscricaoEstadualFornecedor.GetString();
            }
            set
            {
                this._InscricaoEstadualFornecedor.Value = value;
            }
        }

        public DateTime DataEmissaoNFE
        {
            get
            {
                return this._DataEmissaoNFE.GetDateTime();
            }
            set
            {
                this._DataEmissaoNFE.Value = value;
            }
        }

        public string UnidadeCompra
        {
            get
            {
                return this._UnidadeCompra.GetString();
            }
            set
            {
                this._UnidadeCompra.Value = value;
            }
        }

        public string NCM
        {
            get
            {
                return this._NCM.GetString();
            }
            set
            {
                this._NCM.Value = value;
            }
        }

        public decimal QuantidadeUtilizada
        {
            get
            {
                return this._QuantidadeUtilizada.GetDecimal();
            }
            set
            {
                this._QuantidadeUtilizada.Value = value;
            }
        }

        public decimal CustoUnitario
        {
            get
            {
                return this._CustoUnitario.GetDecimal();
            }
            set
            {
                this._CustoUnitario.Value = value;
            }
        }

        public int TipoItem
        {
            get
            {
                return this._TipoItem.GetInt32();
            }
            set
            {
                this._TipoItem.Value = value;
            }
        }

        /// <summary>
        /// EImportacaoDireta reads this property, which is backed by _IdicadorImpDireta.
        /// </summary>
        public string IndicadorImpDireta
        {
            get
            {
                return this._IdicadorImpDireta.GetString();
            }
            set
            {
                this._IdicadorImpDireta.Value = value;
            }
        }

        public string IndicadorUtilizacaoComSuspensao
        {
            get
            {
                return this._IndicadorUtilizacaoComSuspensao.GetString();
            }
            set
            {
                this._IndicadorUtilizacaoComSuspensao.Value = value;
            }
        }

        public string NumDI
        {
            get
            {
                return this._NumDI.GetString();
            }
            set
            {
                this._NumDI.Value = value;
            }
        }

        public string NumAdicaoDI
        {
            get
            {
                return this._NumAdicaoDI.GetString();
            }
            set
            {
                this._NumAdicaoDI.Value = value;
            }
        }

        public string IndicadorReducaoII
        {
            get
            {
                return this._IndicadorReducaoII.GetString();
            }
            set
            {
                this._IndicadorReducaoII.Value = value;
            }
        }

        public string NumComponenteImportado
        {
            get
            {
                return this._NumComponenteImportado.GetString();
            }
            set
            {
                this._NumComponenteImportado.Value = value;
            }
        }

        /// <summary>
        /// Backed by the Boolean column and read through GetBool.
        /// </summary>
        public Boolean ItemEmpresaColigada
        {
            get
            {
                return this._ItemEmpresaColigada.GetBool();
            }
            set
            {
                this._ItemEmpresaColigada.Value = value;
            }
        }
        public int LineNum
        {
            get
            {
                return this._LineNum.GetInt32();
            }
            set
            {
                this._LineNum.Value = value;
            }
        }

        public decimal ValorUnitario
        {
            get
            {
                return this._ValorUnitario.GetDecimal();
            }
            set
            {
                this._ValorUnitario.Value = value;
            }
        }
        public decimal ValorTotalFreteDI
        {
            get
            {
                return this._ValorTotalFreteDI.GetDecimal();
            }
            set
            {
                this._ValorTotalFreteDI.Value = value;
            }
        }
        public decimal ValorTotalSeguroDI
        {
            get
            {
                return this._ValorTotalSeguroDI.GetDecimal();
            }
            set
            {
                this._ValorTotalSeguroDI.Value = value;
            }
        }
        public decimal PesoLiquidoTotalDI
        {
            get
            {
                return this._PesoLiquidoTotalDI.GetDecimal();
            }
            set
            {
                this._PesoLiquidoTotalDI.Value = value;
            }
        }
        public decimal PesoLiquidoAdicao
        {
            get
            {
                return this._PesoLiquidoAdicao.GetDecimal();
            }
            set
            {
                this._PesoLiquidoAdicao.Value = value;
            }
        }
        public decimal QuantTotalItensAdicao
        {
            get
            {
                return this._QuantTotalItensAdicao.GetDecimal();
            }
            set
            {
                this._QuantTotalItensAdicao.Value = value;
            }
        }
        public decimal ValorFobUnitItem
        {
            get
            {
                return this._ValorFobUnitItem.GetDecimal();
            }
            set
            {
                this._ValorFobUnitItem.Value = value;
            }
        }
        public decimal ValorFreteUnitItem
        {
            get
            {
                return this._ValorFreteUnitItem.GetDecimal();
            }
            set
            {
                this._ValorFreteUnitItem.Value = value;
            }
        }
        public decimal ValorSeguroUnitItem
        {
            get
            {
                return this._ValorSeguroUnitItem.GetDecimal();
            }
            set
            {
                this._ValorSeguroUnitItem.Value = value;
            }
        }

        /// <summary>
        /// Subcomponents of this item. The constructor starts the list empty, and PreencherLinhas
        /// replaces it with the rows whose ItemPaiID equals ID. The save handler writes ID back
        /// into that same column before saving.
        /// </summary>
        public List<DCREItemFilhoSubcomponente> DCREItensFilhosSubcomponentes { get; set; }

        /// <summary>
        /// Entry notes of this item, handled like the subcomponents but keyed on
        /// DCRENotaEntrada.DCREItemFilhoID.
        /// </summary>
        public List<DCRENotaEntrada> DCRENotasEntradas { get; set; }

        #endregion

        #region construtores

        /// <summary>
        /// Both lists start empty, so the handlers can walk them even when PreencherLinhas was
        /// never called. OnAfterAdd and OnAfterUpdate share one handler, so inserts and updates
        /// save children the same way.
        /// </summary>
        public DCREItemFilho() : base(Definition.TableName, false)
        {
            this.DCREItensFilhosSubcomponentes = new List<DCREItemFilhoSubcomponente>();
            this.DCRENotasEntradas = new List<DCRENotaEntrada>();
            base.OnAfterAdd += this.DCREItemFilho_OnAfterSave;
            base.OnAfterUpdate += this.DCREItemFilho_OnAfterSave;
            base.OnAfterRemove += this.DCREItemFilho_OnAfterRemove;
        }

        /// <summary>
        /// Chaining to the parameterless constructor gives the copy its own empty lists and handler
        /// wiring before CopyBy runs with dcreItemFilho.
        /// </summary>
        public DCREItemFilho(DCREItemFilho dcreItemFilho) : this()
        {
            this.CopyBy<DCREItemFilho>(dcreItemFilho);
        }

        #endregion construtores

        #region Métodos

        /// <summary>
        /// Runs after the base removes this row and calls Remove on each child in both lists,
        /// subcomponents first, then notes. Children that were never loaded into the lists, for
        /// example when PreencherLinhas was not called, are not touched by this handler.
        /// </summary>
        private void DCREItemFilho_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.DCREItensFilhosSubcomponentes.ForEach(c => c.Remove());

            this.DCRENotasEntradas.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs after both add and update. Each child first gets this.ID in its key column, then
        /// both lists go to SaveLines, so the values handed to SaveLines already carry the parent
        /// key. Example: after item 42 is saved, each subcomponent gets ItemPaiID 42 and each note
        /// gets DCREItemFilhoID 42, and then SaveLines is called for the subcomponents and
        /// afterwards for the notes.
        /// </summary>
        private void DCREItemFilho_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.DCREItensFilhosSubcomponentes.ForEach(c => c.ItemPaiID = this.ID);
            this.DCRENotasEntradas.ForEach(c => c.DCREItemFilhoID = this.ID);


            this.SaveLines<DCREItemFilhoSubcomponente>(this.DCREItensFilhosSubcomponentes);
            this.SaveLines<DCRENotaEntrada>(this.DCRENotasEntradas);
            // The children are marked eState.Select only after both SaveLines calls. A later save
            // of this item therefore hands SaveLines children in that state, not the eState.Update
            // that PreencherLinhas gives them.
            this.DCREItensFilhosSubcomponentes.ForEach(c => c.StateRecord =  eState.Select);
            this.DCRENotasEntradas.ForEach(c => c.StateRecord = eState.Select);
        }

        /// <summary>
        /// Replaces both lists with fresh query results, so children added to the lists but not yet
        /// saved are dropped from them. ID must already hold this item's key, since both queries
        /// filter on it. Notes are matched on DCREItemFilhoID and subcomponents on ItemPaiID, the
        /// same columns the save handler fills. Example: with ID 42, it loads the notes and
        /// subcomponents whose key is 42 and marks each eState.Update.
        /// </summary>
        public void PreencherLinhas()
        {
            this.DCRENotasEntradas = DBTaxOne.GetAll<DCRENotaEntrada>(this.ID, DCRENotaEntrada.FieldsName.DCREItemFilhoID).ToList();
            this.DCREItensFilhosSubcomponentes = DBTaxOne.GetAll<DCREItemFilhoSubcomponente>(this.ID, DCREItemFilhoSubcomponente.FieldsName.ItemPaiID).ToList();
            this.DCRENotasEntradas.ForEach(c => c.StateRecord = eState.Update);
            this.DCREItensFilhosSubcomponentes.ForEach(c => c.StateRecord = eState.Update);
        }

        // S = Sim, N = Não 
        public Boolean EImportacaoDireta()
        {
            // Equals is exact and case-sensitive, so "S" gives true while "s", "N" or "S " give
            // false.
            if(IndicadorImpDireta.Equals("S"))
            {
                return true;
            }

            return false;
        }
        #endregion Metodos
    }
}
