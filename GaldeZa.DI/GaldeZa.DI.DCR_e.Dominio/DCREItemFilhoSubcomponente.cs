/*
 * Represents one subcomponent record under a DCR-e child item as a TableAdapter bound to the table
 * named in Definition. Column names and report or filter labels are kept as static strings in two
 * nested structs, and each private TableAdapterField is built from a matching pair of them plus
 * either a DbType or a bare number. The public properties send reads to the field's typed getter
 * and writes to its Value, so the fields hold all row state. The copy constructor runs the
 * parameterless one before copying. EImportacaoDireta turns one indicator column into a boolean.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DCR_e.Dominio
{
    /// <summary>
    /// Subcomponentes do item filho do DCR-e.
    /// </summary>
    public class DCREItemFilhoSubcomponente : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base constructor together with false, so every
        /// instance, copies included, binds to this same name.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela no banco de dados.
            /// </summary>
            public static readonly string TableName = "DCREItemFilhoSubcomponente";
        }

        /// <summary>
        /// Nome dos campos no banco de dados.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each string here equals its member name and is the column name given to the matching
            /// TableAdapterField below. Changing a value changes the column that field maps to,
            /// while the property name stays the same.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string ItemPaiID = "ItemPaiID";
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
            /// <summary>
            /// IdicadorImpDireta keeps this spelling and is a separate column from
            /// IndicadorImportDireta further down; EImportacaoDireta reads only the latter.
            /// </summary>
            public static readonly string IdicadorImpDireta = "IdicadorImpDireta";
            public static readonly string IndicadorUtilizacaoComSuspensao = "IndicadorUtilizacaoComSuspensao";
            public static readonly string NumDI = "NumDI";
            public static readonly string NumAdicaoDI = "NumAdicaoDI";
            public static readonly string IndicadorReducaoII = "IndicadorReducaoII";
            public static readonly string NumComponenteImportado = "NumComponenteImportado";
            public static readonly string IndicadorBaseCalculoII = "IndicadorBaseCalculoII";
            public static readonly string IndicadorImportDireta = "IndicadorImportDireta";
            public static readonly string LineNum = "LineNum";
        }

        /// <summary>
        /// Descrição dos campos para mostrar no relatório ou no filtro.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Each label is passed as the second argument of a TableAdapterField, next to the
            /// FieldsName column that has the same member name.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string ItemPaiID = "Nº Item Pai";
            public static readonly string CodigoItem = "Código Item";
            public static readonly string DescricaoItem = "Descrição Item";
            public static readonly string NumNotaFiscalEntrada = "Num. NFE";
            public static readonly string NumSerieNFE = "Num. Serie NFE";
            public static readonly string CNPJFornecedor = "CNPJ Fornecedor";
            public static readonly string InscricaoEstadualFornecedor = "Inscricao Estadual Fornecedor";
            public static readonly string DataEmissaoNFE = "Data Emissao NFE";
            public static readonly string UnidadeCompra = "Unidade Venda";
            public static readonly string NCM = "NCM";
            public static readonly string QuantidadeUtilizada = "Quantidade Utilizada";
            public static readonly string CustoUnitario = "Custo Unitario";
            /// <summary>
            /// IdicadorImpDireta has no readable label and repeats its column name here.
            /// </summary>
            public static readonly string IdicadorImpDireta = "IdicadorImpDireta";
            public static readonly string IndicadorUtilizacaoComSuspensao = "Indicador Utilização Regime Com Suspensão de Impostos";
            public static readonly string NumDI = "Número da DI de entrada";
            public static readonly string NumAdicaoDI = "Número da Adição da DI de entrada";
            public static readonly string IndicadorReducaoII = "Indicador Utilização Coeficiente II";
            public static readonly string NumComponenteImportado = "Número do Componente Importado.";
            public static readonly string IndicadorBaseCalculoII = "Indicador Inclusão Cálculo II. ";
            public static readonly string IndicadorImportDireta = "Indicador Importação Direta";
            public static readonly string LineNum = "Número da Linha";

        }

        /// <summary>
        /// _ID is the only field built with the seven-argument constructor; every other field takes
        /// either a DbType or a single number after its label.
        /// </summary>
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        TableAdapterField _ItemPaiID = new TableAdapterField(FieldsName.ItemPaiID, FieldsDescription.ItemPaiID, DbType.Int32);
        /// <summary>
        /// Fields given a number instead of a DbType are read by their properties through
        /// GetString, so callers always see them as text. The DbType fields use GetInt32,
        /// GetDecimal or GetDateTime to match their type.
        /// </summary>
        TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 20);
        TableAdapterField _DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, FieldsDescription.DescricaoItem, 100);
        TableAdapterField _NumNotaFiscalEntrada = new TableAdapterField(FieldsName.NumNotaFiscalEntrada, FieldsDescription.NumNotaFiscalEntrada, DbType.Int32);
        TableAdapterField _NumSerieNFE = new TableAdapterField(FieldsName.NumSerieNFE, FieldsDescription.NumSerieNFE, DbType.Int32);
        TableAdapterField _CNPJFornecedor = new TableAdapterField(FieldsName.CNPJFornecedor, FieldsDescription.CNPJFornecedor, 18);
        TableAdapterField _InscricaoEstadualFornecedor = new TableAdapterField(FieldsName.InscricaoEstadualFornecedor, FieldsDescription.InscricaoEstadualFornecedor, 20);
        TableAdapterField _DataEmissaoNFE = new TableAdapterField(FieldsName.DataEmissaoNFE, FieldsDescription.DataEmissaoNFE, DbType.DateTime);
        TableAdapterField _UnidadeCompra = new TableAdapterField(FieldsName.UnidadeCompra, FieldsDescription.UnidadeCompra, 20);
        TableAdapterField _NCM = new TableAdapterField(FieldsName.NCM, FieldsDescription.NCM, 16);
        /// <summary>
        /// Only the raw quantity and unit cost are stored; this class keeps no total derived from
        /// them.
        /// </summary>
        TableAdapterField _QuantidadeUtilizada = new TableAdapterField(FieldsName.QuantidadeUtilizada, FieldsDescription.QuantidadeUtilizada, DbType.Decimal);
        TableAdapterField _CustoUnitario = new TableAdapterField(FieldsName.CustoUnitario, FieldsDescription.CustoUnitario, DbType.Decimal);
        TableAdapterField _IdicadorImpDireta = new TableAdapterField(FieldsName.IdicadorImpDireta, FieldsDescription.IdicadorImpDireta, 1);
        TableAdapterField _IndicadorUtilizacaoComSuspensao = new TableAdapterField(FieldsName.IndicadorUtilizacaoComSuspensao, FieldsDescription.IndicadorUtilizacaoComSuspensao, 1);
        /// <summary>
        /// NumDI, NumAdicaoDI and NumComponenteImportado are string properties even though they
        /// hold numbers, unlike NumNotaFiscalEntrada and NumSerieNFE, which are Int32.
        /// </summary>
        TableAdapterField _NumDI = new TableAdapterField(FieldsName.NumDI, FieldsDescription.NumDI, 10);
        TableAdapterField _NumAdicaoDI = new TableAdapterField(FieldsName.NumAdicaoDI, FieldsDescription.NumAdicaoDI, 3);
        TableAdapterField _IndicadorReducaoII = new TableAdapterField(FieldsName.IndicadorReducaoII, FieldsDescription.IndicadorReducaoII, 1);
        TableAdapterField _NumComponenteImportado = new TableAdapterField(FieldsName.NumComponenteImportado, FieldsDescription.NumComponenteImportado, 4);
        TableAdapterField _IndicadorBaseCalculoII = new TableAdapterField(FieldsName.IndicadorBaseCalculoII, FieldsDescription.IndicadorBaseCalculoII, 1);
        TableAdapterField _IndicadorImportDireta = new TableAdapterField(FieldsName.IndicadorImportDireta, FieldsDescription.IndicadorImportDireta, 1);
        TableAdapterField _LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32);

        /// <summary>
        /// Inicia uma nova instância de DCREItemFilhoSubcomponente.
        /// </summary>
        public DCREItemFilhoSubcomponente() : base(Definition.TableName, false) { }

        /// <summary>
        /// Recebe o valor para iniciar o objeto.
        /// </summary>
        public DCREItemFilhoSubcomponente(DCREItemFilhoSubcomponente dcreItemFilhoSubcomponente) : this()
        {
            // this() has already run at this point, so the table name and every field exist before
            // CopyBy fills them from the source instance.
            CopyBy<DCREItemFilhoSubcomponente>(dcreItemFilhoSubcomponente);
        }
        /// <summary>
        /// Every property is a thin pass-through: the getter converts the field's stored value with
        /// a typed Get method and the setter assigns Value. No validation, trimming or length check
        /// happens at this level.
        /// </summary>
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int ItemPaiID { get { return _ItemPaiID.GetInt32(); } set { _ItemPaiID.Value = value; } }
        public string CodigoItem { get { return _CodigoItem.GetString(); } set { _CodigoItem.Value = value; } }
        public string DescricaoItem { get { return _DescricaoItem.GetString(); } set { _DescricaoItem.Value = value; } }
        public int NumNotaFiscalEntrada { get { return _NumNotaFiscalEntrada.GetInt32(); } set { _NumNotaFiscalEntrada.Value = value; } }
        public int NumSerieNFE { get { return _NumSerieNFE.GetInt32(); } set { _NumSerieNFE.Value = value; } }
        public string CNPJFornecedor { get { return _CNPJFornecedor.GetString(); } set { _CNPJFornecedor.Value = value; } }
        public string InscricaoEstadualFornecedor { get { return _InscricaoEstadualFornecedor.GetString(); } set { _InscricaoEstadualFornecedor.Value = value; } }
        /// <summary>
        /// DataEmissaoNFE is a non-nullable DateTime, so callers can't read an absent date as null
        /// through this property.
        /// </summary>
        public DateTime DataEmissaoNFE { get { return _DataEmissaoNFE.GetDateTime(); } set { _DataEmissaoNFE.Value = value; } }
        public string UnidadeCompra { get { return _UnidadeCompra.GetString(); } set { _UnidadeCompra.Value = value; } }
        public string NCM { get { return _NCM.GetString(); } set { _NCM.Value = value; } }
        public decimal QuantidadeUtilizada { get { return _QuantidadeUtilizada.GetDecimal(); } set { _QuantidadeUtilizada.Value = value; } }
        public decimal CustoUnitario { get { return _CustoUnitario.GetDecimal(); } set { _CustoUnitario.Value = value; } }
        public string IdicadorImpDireta { get { return _IdicadorImpDireta.GetString(); } set { _IdicadorImpDireta.Value = value; } }
        public string IndicadorUtilizacaoComSuspensao { get { return _IndicadorUtilizacaoComSuspensao.GetString(); } set { _IndicadorUtilizacaoComSuspensao.Value = value; } }
        public string NumDI { get { return _NumDI.GetString(); } set { _NumDI.Value = value; } }
        public string NumAdicaoDI { get { return _NumAdicaoDI.GetString(); } set { _NumAdicaoDI.Value = value; } }
        public string IndicadorReducaoII { get { return _IndicadorReducaoII.GetString(); } set { _IndicadorReducaoII.Value = value; } }
        public string NumComponenteImportado { get { return _NumComponenteImportado.GetString(); } set { _NumComponenteImportado.Value = value; } }
        public string IndicadorBaseCalculoII { get { return _IndicadorBaseCalculoII.GetString(); } set { _IndicadorBaseCalculoII.Value = value; } }
        public string IndicadorImportDireta { get { return _IndicadorImportDireta.GetString(); } set { _IndicadorImportDireta.Value = value; } }
        public int LineNum { get { return _LineNum.GetInt32(); } set { _LineNum.Value = value; } }

        /// <summary>
        /// Returns true only when IndicadorImportDireta is exactly "S"; any other content, such as
        /// "s", "N" or "S " with a trailing space, gives false.
        /// </summary>
        public bool EImportacaoDireta()
        {
            // Equals is called on the string the property returns, with ordinal, case-sensitive
            // comparison, so that string must be non-null for the check to run.
            if (IndicadorImportDireta.Equals("S"))
            {
                return true;
            }

            return false;

        }



    }
}
