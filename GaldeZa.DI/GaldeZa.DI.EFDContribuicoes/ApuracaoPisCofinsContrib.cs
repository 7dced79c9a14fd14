/*
 * Holds one row of the ApuracaoPisCofinsContrib table as typed properties: PIS and COFINS bases,
 * rates, amounts and CSTs, plus the source document, CFOP, account and credit references. Each
 * column is a TableAdapterField built from the matching constants in FieldsName and
 * FieldsDescription. Every public property reads its field through a typed getter (GetInt32,
 * GetDecimal or GetString) and writes by assigning the field's Value, so the field objects hold
 * all row state. Explicit IApuracaoContribuicao members expose some of these fields, in places
 * under another name or type. DefinirValorReceitaBruta picks which stored amount counts as gross
 * revenue for a given register code.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1;

using SAPbobsCOM;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Infra;
using GaldeZa.Infra.DI.Imposto;
using GaldeZa.Infra.SAP;
using GaldeZa.Infra.Sped.EFD.SPED.Extensions;

namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>
    /// Row adapter whose columns are the private TableAdapterField instances declared below, one
    /// per FieldsName constant (32 in all). Callers can use it directly through the public
    /// properties, or only through the narrower IApuracaoContribuicao view, which reads the same
    /// fields.
    /// </summary>
    public class ApuracaoPisCofinsContrib : TableAdapter, IApuracaoContribuicao
    {

        #region NOMES

        /// <summary>
        /// Holds only the table name. The parameterless constructor passes it to TableAdapter,
        /// which binds the instance to the ApuracaoPisCofinsContrib table.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Changing this string changes the table the parameterless constructor binds to. The
            /// class name stays as it is.
            /// </summary>
            public static readonly string TableName = "ApuracaoPisCofinsContrib";
        }

        /// <summary>
        /// Column names, one per stored field and each spelled like its public property. Each
        /// TableAdapterField takes its name from here, so editing a value changes the column that
        /// field maps to while the property keeps its old name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string ChaveBaseApuracao = "ChaveBaseApuracao";
            public static readonly string ValorMercadoria = "ValorMercadoria";
            public static readonly string ValorMercadoriaCustoEstoque = "ValorMercadoriaCustoEstoque";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string ValorDesconto = "ValorDesconto";
            public static readonly string BasePIS = "BasePIS";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string QuantidadeBasePIS = "QuantidadeBasePIS";
            public static readonly string AliqPisValor = "AliqPisValor";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string BaseCOFINS = "BaseCOFINS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string QuantidadeBaseCOFINS = "QuantidadeBaseCOFINS";
            public static readonly string AliqCofinsValor = "AliqCofinsValor";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string IndOper = "IndOper";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string ValorReceitaBruta = "ValorReceitaBruta";
            public static readonly string Observacoes = "Observacoes";
            public static readonly string Cfop = "Cfop";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string TipoCreditoId = "TipoCreditoId";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string Registro = "Registro";
            public static readonly string TipoApuracao = "TipoApuracao";
            public static readonly string Modelo = "Modelo";
            public static readonly string BensGrupoId = "BensGrupoId";


        }

        /// <summary>
        /// Readable labels, paired one-to-one with FieldsName by member name. Each is passed as the
        /// second constructor argument of the matching TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "Pis Cofins SettingId";
            public static readonly string ChaveBaseApuracao = "Chave Base Apuracao";
            public static readonly string ValorMercadoria = "Valor Mercadoria";
            public static readonly string ValorMercadoriaCustoEstoque = "Valor Mercadoria Custo Estoque";
            public static readonly string ValorContabil = "Valor Contabil";
            public static readonly string ValorDesconto = "Valor Desconto";
            public static readonly string BasePIS = "Base PIS";
            public static readonly string AliqPIS = "Aliq PIS";
            public static readonly string ValorPIS = "Valor PIS";
            public static readonly string QuantidadeBasePIS = "Quantidade Base PIS";
            public static readonly string AliqPisValor = "Aliq Pis Valor";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string BaseCOFINS = "Base COFINS";
            public static readonly string AliqCOFINS = "Aliq COFINS";
            public static readonly string ValorCOFINS = "Valor COFINS";
            public static readonly string QuantidadeBaseCOFINS = "Quantidade Base COFINS";
            public static readonly string AliqCofinsValor = "Aliq Cofins Valor";
            public static readonly string CSTCOFINS = "CST COFINS";
            public static readonly string IndOper = "Indicação de Operação";
            public static readonly string ContaContabil = "Cont aContabil";
            public static readonly string ValorReceitaBruta = "Valor Receita Bruta";
            public static readonly string Observacoes = "Observações";
            public static readonly string Cfop = "Cfop";
            public static readonly string Utilizacao = "Utilizações";
            public static readonly string TipoCreditoId = "Tipo CreditoId";
            public static readonly string BaseCalculoCreditoId = "Base Calculo Credito Id";
            public static readonly string Registro = "Registro";
            public static readonly string TipoApuracao = "Tipo Apuração";
            public static readonly string Modelo = "Modelo";
            public static readonly string BensGrupoId = "Bens/Grupo";
        }

        #endregion



        /// <summary>
        /// ID
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// EntidadeId
        /// </summary>
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        /// <summary>
        /// PisCofinsSettingId
        /// </summary>
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        /// <summary>
        /// Utilizar um campo único para identificar o documento ou item de documento
        /// que gerou esse registro de apuração.
        /// Dependendo do Pis Cofins Setting.IsBasedOnNotaFiscal, deve ser utilizada
        /// a chave da nf, ou caso contrário, a chave do item de nota fiscal.
        /// Vai depender do tipo de apuração.
        /// </summary>
        private TableAdapterField _ChaveBaseApuracao = new TableAdapterField(FieldsName.ChaveBaseApuracao, FieldsDescription.ChaveBaseApuracao, 254);

        /// <summary>
        /// Unlike the other properties, this one sits beside its field rather than in the
        /// PROPRIEDADES region. The value is a free string with no format check, so the caller must
        /// supply whichever key the summary above describes.
        /// </summary>
        public string ChaveBaseApuracao
        {
            get => _ChaveBaseApuracao.GetString();
            set => _ChaveBaseApuracao.Value = value;
        }

        /// <summary>
        /// ValorMercadoria
        /// </summary>
        private TableAdapterField _ValorMercadoria = new TableAdapterField(FieldsName.ValorMercadoria, FieldsDescription.ValorMercadoria, DbType.Decimal);

        /// <summary>
        /// ValorMercadoriaCustoEstoque
        /// </summary>
        private TableAdapterField _ValorMercadoriaCustoEstoque = new TableAdapterField(FieldsName.ValorMercadoriaCustoEstoque, FieldsDescription.ValorMercadoriaCustoEstoque, DbType.Decimal);

        /// <summary>
        /// ValorContabil
        /// </summary>
        private TableAdapterField _ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, DbType.Decimal);

        /// <summary>
        /// ValorDesconto
        /// </summary>
        private TableAdapterField _ValorDesconto = new TableAdapterField(FieldsName.ValorDesconto, FieldsDescription.ValorDesconto, DbType.Decimal);

        /// <summary>
        /// BasePIS
        /// </summary>
        private TableAdapterField _BasePIS = new TableAdapterField(FieldsName.BasePIS, FieldsDescription.BasePIS, DbType.Decimal);

        /// <summary>
        /// AliqPIS
        /// </summary>
        private TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);

        /// <summary>
        /// ValorPIS
        /// </summary>
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal);

        /// <summary>
        /// QuantidadeBasePIS
        /// </summary>
        private TableAdapterField _QuantidadeBasePIS = new TableAdapterField(FieldsName.QuantidadeBasePIS, FieldsDescription.QuantidadeBasePIS, DbType.Decimal);

        /// <summary>
        /// AliqPisValor
        /// </summary>
        private TableAdapterField _AliqPisValor = new TableAdapterField(FieldsName.AliqPisValor, FieldsDescription.AliqPisValor, DbType.Decimal);

        /// <summary>
        /// CSTPIS
        /// </summary>
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 50);

        /// <summary>
        /// BaseCOFINS
        /// </summary>
        private TableAdapterField _BaseCOFINS = new TableAdapterField(FieldsName.BaseCOFINS, FieldsDescription.BaseCOFINS, DbType.Decimal);

        /// <summary>
        /// AliqCOFINS
        /// </summary>
        private TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);

        /// <summary>
        /// ValorCOFINS
        /// </summary>
        private TableAdapterField _ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, DbType.Decimal);

        /// <summary>
        /// QuantidadeBaseCOFINS
        /// </summary>
        private TableAdapterField _QuantidadeBaseCOFINS = new TableAdapterField(FieldsName.QuantidadeBaseCOFINS, FieldsDescription.QuantidadeBaseCOFINS, DbType.Decimal);

        /// <summary>
        /// AliqCofinsValor
        /// </summary>
        private TableAdapterField _AliqCofinsValor = new TableAdapterField(FieldsName.AliqCofinsValor, FieldsDescription.AliqCofinsValor, DbType.Decimal);

        /// <summary>
        /// CSTCOFINS
        /// </summary>
        private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 50);

        /// <summary>
        /// IndOper
        /// </summary>
        private TableAdapterField _IndOper = new TableAdapterField(FieldsName.IndOper, FieldsDescription.IndOper, 20);

        /// <summary>
        /// ContaContabil
        /// </summary>
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 254);

        /// <summary>
        /// ValorReceitaBruta
        /// </summary>
        private TableAdapterField _ValorReceitaBruta = new TableAdapterField(FieldsName.ValorReceitaBruta, FieldsDescription.ValorReceitaBruta, DbType.Decimal);

        /// <summary>
        /// Observacoes
        /// </summary>
        private TableAdapterField _Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 4000);

        /// <summary>
        /// Cfop
        /// </summary>
        private TableAdapterField _Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 50);

        /// <summary>
        /// Utilizacao
        /// </summary>
        private TableAdapterField _Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, 50);

        /// <summary>
        /// TipoCreditoId
        /// </summary>
        private TableAdapterField _TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);

        /// <summary>
        /// BaseCalculoCreditoId
        /// </summary>
        private TableAdapterField _BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);

        /// <summary>
        /// Registro
        /// </summary>
        private TableAdapterField _Registro = new TableAdapterField(FieldsName.Registro, FieldsDescription.Registro, 50);

        /// <summary>
        /// Modelo
        /// </summary>
        private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 6);

        /// <summary>
        /// Tipo da Apuração
        /// </summary>
        private TableAdapterField _TipoApuracao = new TableAdapterField(FieldsName.TipoApuracao, FieldsDescription.TipoApuracao, DbType.Int32);

        /// <summary>
        /// BensGrupoId
        /// </summary>
        private TableAdapterField _BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId, FieldsDescription.BensGrupoId, DbType.Int32);


        /// <summary>
        /// Construtor.
        /// </summary>
        public ApuracaoPisCofinsContrib() : base(Definition.TableName, false)
        {

        }


        /// <summary>
        /// Construtor C/C.
        /// </summary>
        public ApuracaoPisCofinsContrib(ApuracaoPisCofinsContrib apuracaoPisCofinsContrib)
        {
            // Declares no base initializer, so it chains implicitly to TableAdapter's
            // parameterless constructor instead of the one given Definition.TableName. The field
            // values come from CopyBy applied to the given instance.
            CopyBy(apuracaoPisCofinsContrib);
        }



        #region PROPRIEDADES

        /// <summary>
        /// _ID is the only field built with the longer constructor overload (11, 0, true, true);
        /// all other fields pass just a name, a label and a DbType or a number.
        /// </summary>
        public int ID { get => _ID.GetInt32(); set => _ID.Value = value; }

        public int EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }

        public int PisCofinsSettingId { get => _PisCofinsSettingId.GetInt32(); set => _PisCofinsSettingId.Value = value; }

        /// <summary>
        /// For the registers listed in DefinirValorReceitaBruta, this is the amount returned as
        /// gross revenue.
        /// </summary>
        public decimal ValorMercadoria { get => _ValorMercadoria.GetDecimal(); set => _ValorMercadoria.Value = value; }

        public decimal ValorMercadoriaCustoEstoque { get => _ValorMercadoriaCustoEstoque.GetDecimal(); set => _ValorMercadoriaCustoEstoque.Value = value; }

        /// <summary>
        /// Fallback amount returned by DefinirValorReceitaBruta for any register not in its list,
        /// including null or an empty code.
        /// </summary>
        public decimal ValorContabil { get => _ValorContabil.GetDecimal(); set => _ValorContabil.Value = value; }

        public decimal ValorDesconto { get => _ValorDesconto.GetDecimal(); set => _ValorDesconto.Value = value; }

        public decimal BasePIS { get => _BasePIS.GetDecimal(); set => _BasePIS.Value = value; }

        /// <summary>
        /// Reported unchanged through IApuracaoContribuicao.AliqPis, which only changes the casing
        /// of the name.
        /// </summary>
        public decimal AliqPIS { get => _AliqPIS.GetDecimal(); set => _AliqPIS.Value = value; }

        public decimal ValorPIS { get => _ValorPIS.GetDecimal(); set => _ValorPIS.Value = value; }

        public decimal QuantidadeBasePIS { get => _QuantidadeBasePIS.GetDecimal(); set => _QuantidadeBasePIS.Value = value; }

        public decimal AliqPisValor { get => _AliqPisValor.GetDecimal(); set => _AliqPisValor.Value = value; }

        /// <summary>
        /// Kept separately from CSTCOFINS, but IApuracaoContribuicao.Cst reports CSTCOFINS. Code
        /// that reads the interface never sees this value.
        /// </summary>
        public string CSTPIS { get => _CSTPIS.GetString(); set => _CSTPIS.Value = value; }

        public decimal BaseCOFINS { get => _BaseCOFINS.GetDecimal(); set => _BaseCOFINS.Value = value; }

        public decimal AliqCOFINS { get => _AliqCOFINS.GetDecimal(); set => _AliqCOFINS.Value = value; }

        public decimal ValorCOFINS { get => _ValorCOFINS.GetDecimal(); set => _ValorCOFINS.Value = value; }

        public decimal QuantidadeBaseCOFINS { get => _QuantidadeBaseCOFINS.GetDecimal(); set => _QuantidadeBaseCOFINS.Value = value; }

        public decimal AliqCofinsValor { get => _AliqCofinsValor.GetDecimal(); set => _AliqCofinsValor.Value = value; }

        public string CSTCOFINS { get => _CSTCOFINS.GetString(); set => _CSTCOFINS.Value = (value); }

        public string IndOper { get => _IndOper.GetString(); set => _IndOper.Value = (value); }

        public string ContaContabil { get => _ContaContabil.GetString(); set => _ContaContabil.Value = (value); }

        /// <summary>
        /// Stored on its own. DefinirValorReceitaBruta computes a revenue amount but does not write
        /// it here, so the caller must assign it if the row should persist it.
        /// </summary>
        public decimal ValorReceitaBruta { get => _ValorReceitaBruta.GetDecimal(); set => _ValorReceitaBruta.Value = value; }

        public string Observacoes { get => _Observacoes.GetString(); set => _Observacoes.Value = (value); }

        public string Cfop { get => _Cfop.GetString(); set => _Cfop.Value = (value); }

        /// <summary>
        /// Declared as a string here, while IApuracaoContribuicao.Utilizacao reads the same field
        /// with GetInt32. Both views share one stored value.
        /// </summary>
        public string Utilizacao { get => _Utilizacao.GetString(); set => _Utilizacao.Value = (value); }

        public int TipoCreditoId { get => _TipoCreditoId.GetInt32(); set => _TipoCreditoId.Value = value; }

        public int BaseCalculoCreditoId { get => _BaseCalculoCreditoId.GetInt32(); set => _BaseCalculoCreditoId.Value = value; }

        /// <summary>
        /// Stored register code, and also the value IApuracaoContribuicao.Registro returns.
        /// DefinirValorReceitaBruta does not read it; it takes its register code as an argument.
        /// </summary>
        public string Registro { get => _Registro.GetString(); set => _Registro.Value = (value); }

        public string Modelo
        {
            get => _Modelo.GetString(); 
            set => _Modelo.Value = (value);
        }

        /// <summary>
        /// Stored as an integer; no values are listed here, so any Int32 is accepted.
        /// </summary>
        public int TipoApuracao
        {
            get => _TipoApuracao.GetInt32();
            set => _TipoApuracao.Value = value;
        }

        public int BensGrupoId { get => _BensGrupoId.GetInt32(); set => _BensGrupoId.Value = value; }

        #endregion

        #region interface

        /// <summary>
        /// Explicit implementations, visible only through an IApuracaoContribuicao reference. Each
        /// one just forwards to a field or property of this class and adds no computation.
        /// </summary>
        string IApuracaoContribuicao.Registro => Registro;
        decimal IApuracaoContribuicao.AliqPis => AliqPIS;
        decimal IApuracaoContribuicao.AliqCofins => AliqCOFINS;
        /// <summary>
        /// Maps the single Cst member to the COFINS CST. With CSTPIS "50" and CSTCOFINS "70", this
        /// returns "70".
        /// </summary>
        string IApuracaoContribuicao.Cst => CSTCOFINS;
        int IApuracaoContribuicao.BensGrupoId => BensGrupoId;
        int IApuracaoContribuicao.EntidadeId => EntidadeId;
        string IApuracaoContribuicao.Cfop => Cfop;
        /// <summary>
        /// Bypasses the string property and reads the Utilizacao field as Int32. A row holding "2"
        /// yields 2 here and "2" through the public property.
        /// </summary>
        int IApuracaoContribuicao.Utilizacao => _Utilizacao.GetInt32();
        #endregion

        #region metodos 

        /// <summary>
        /// Returns ValorMercadoria when registro is one of five exact codes, otherwise
        /// ValorContabil. It sets nothing on the instance. For example, with ValorMercadoria 100
        /// and ValorContabil 120, "C170" returns 100 and "F100" returns 120.
        /// </summary>
        public decimal DefinirValorReceitaBruta(string registro)
        {
            // Uses string ==, which is ordinal and case-sensitive. "c170" or " C170" falls through
            // to ValorContabil, and a null registro matches none of the codes without throwing.
            if (registro == "C170" || //nota fiscal de entrada ou saida - mercadorias
                registro == "C870" || //cupom de venda - mercadorias 
                registro == "A170" || //documento eletronico de venda de mercadorias e serviços.
                registro == "D100" || //documento eletronico de transporte.
                registro == "C175" //nfce
                )
            {
                // The goods amount serves as gross revenue only for these five register codes.
                return ValorMercadoria;
            }

            // Every other code, null or empty string included, reports the accounting value.
            return ValorContabil;
        }

        #endregion
    }



}
