/*
 * Maps one flat record onto a TableAdapter. Twenty-five TableAdapterField instances are each
 * declared with a name constant, a description constant and a type. Each one is wrapped by a typed
 * property whose getter reads through GetInt32, GetString, GetDateTime or GetDecimal and whose
 * setter writes the field's Value. The nested structs supply the table name and the per-field name
 * and description strings, so the constructor and the field initializers share the same literals.
 * Nothing in the class derives one value from another: every setter hands its argument straight to
 * the field's Value.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.Framework;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial
{
    /// <summary>
    /// Each TableAdapterField below is an instance field, so every object of this class gets its
    /// own set. C# runs these initializers before the base constructor call, so they already exist
    /// when base(Definition.TableName, false) executes.
    /// </summary>
    public class Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ : TableAdapter
    {
        /// <summary>
        /// Id alone passes the extra arguments 11, 0, true, true; the other fields use shorter
        /// overloads. If another field must take the same extra settings, copy this form rather
        /// than theirs.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Integer fields pass DbType.Int32 and are read back with GetInt32, as the matching
        /// properties do. Changing a DbType here without changing the getter would leave the
        /// declared type and the reader disagreeing.
        /// </summary>
        TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// The two text fields pass a number where the others pass a DbType, which picks another
        /// constructor overload: ModeloDocumento passes 2 and SerieSubserie passes 5.
        /// </summary>
        TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        /// <summary>
        /// From here to the end the fields are decimals, grouped by name into rate, base and amount
        /// for each withholding. Nothing in the class calculates an amount from its rate and base.
        /// </summary>
        TableAdapterField _AliquotaRetencaoPIS = new TableAdapterField(FieldsName.AliquotaRetencaoPIS, FieldsDescription.AliquotaRetencaoPIS, DbType.Decimal);
        TableAdapterField _BaseCalculoRetencaoPIS = new TableAdapterField(FieldsName.BaseCalculoRetencaoPIS, FieldsDescription.BaseCalculoRetencaoPIS, DbType.Decimal);
        TableAdapterField _ValorPISRetido = new TableAdapterField(FieldsName.ValorPISRetido, FieldsDescription.ValorPISRetido, DbType.Decimal);
        TableAdapterField _AliquotaRetencaoCOFINS = new TableAdapterField(FieldsName.AliquotaRetencaoCOFINS, FieldsDescription.AliquotaRetencaoCOFINS, DbType.Decimal);
        TableAdapterField _BaseCalculoRetencaoCOFINS = new TableAdapterField(FieldsName.BaseCalculoRetencaoCOFINS, FieldsDescription.BaseCalculoRetencaoCOFINS, DbType.Decimal);
        TableAdapterField _ValorCOFINSRetido = new TableAdapterField(FieldsName.ValorCOFINSRetido, FieldsDescription.ValorCOFINSRetido, DbType.Decimal);
        TableAdapterField _AliquotaIRRF = new TableAdapterField(FieldsName.AliquotaIRRF, FieldsDescription.AliquotaIRRF, DbType.Decimal);
        TableAdapterField _BaseCalculoIRRF = new TableAdapterField(FieldsName.BaseCalculoIRRF, FieldsDescription.BaseCalculoIRRF, DbType.Decimal);
        TableAdapterField _ValorIRRF = new TableAdapterField(FieldsName.ValorIRRF, FieldsDescription.ValorIRRF, DbType.Decimal);
        TableAdapterField _AliquotaRetencaoCSLL = new TableAdapterField(FieldsName.AliquotaRetencaoCSLL, FieldsDescription.AliquotaRetencaoCSLL, DbType.Decimal);
        TableAdapterField _BaseCalculoRetencaoCSLL = new TableAdapterField(FieldsName.BaseCalculoRetencaoCSLL, FieldsDescription.BaseCalculoRetencaoCSLL, DbType.Decimal);
        TableAdapterField _ValorCSLLRetido = new TableAdapterField(FieldsName.ValorCSLLRetido, FieldsDescription.ValorCSLLRetido, DbType.Decimal);
        /// <summary>
        /// This group declares only a base and an amount, with no rate field beside them.
        /// </summary>
        TableAdapterField _BaseCalculoRetencaoPrevidenciaria = new TableAdapterField(FieldsName.BaseCalculoRetencaoPrevidenciaria, FieldsDescription.BaseCalculoRetencaoPrevidenciaria, DbType.Decimal);
        TableAdapterField _ValorRetencaoPrevidenciaria = new TableAdapterField(FieldsName.ValorRetencaoPrevidenciaria, FieldsDescription.ValorRetencaoPrevidenciaria, DbType.Decimal);
        TableAdapterField _AliquotaPrevidenciariaSobreProducaoRuralSubrogacao = new TableAdapterField(FieldsName.AliquotaPrevidenciariaSobreProducaoRuralSubrogacao, FieldsDescription.AliquotaPrevidenciariaSobreProducaoRuralSubrogacao, DbType.Decimal);
        TableAdapterField _BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao = new TableAdapterField(FieldsName.BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao, FieldsDescription.BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao, DbType.Decimal);
        TableAdapterField _ValorPrevidenciariaSobreProducaoRuralSubrogacao = new TableAdapterField(FieldsName.ValorPrevidenciariaSobreProducaoRuralSubrogacao, FieldsDescription.ValorPrevidenciariaSobreProducaoRuralSubrogacao, DbType.Decimal);

        /// <summary>
        /// Definition, FieldsName and FieldsDescription hold only static readonly strings. They act
        /// as named constant holders reached through the type name and are never instantiated in
        /// this class.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed as the table name to the base constructor; its text matches the class name.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ";
        }

        /// <summary>
        /// Each value is passed as the first argument of the matching TableAdapterField above and
        /// equals its member name. Renaming a member without its string, or the string without the
        /// member, leaves the two out of step.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string ModeloDocumento = "ModeloDocumento";
            public static readonly string SerieSubserie = "SerieSubserie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string AliquotaRetencaoPIS = "AliquotaRetencaoPIS";
            public static readonly string BaseCalculoRetencaoPIS = "BaseCalculoRetencaoPIS";
            public static readonly string ValorPISRetido = "ValorPISRetido";
            public static readonly string AliquotaRetencaoCOFINS = "AliquotaRetencaoCOFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "BaseCalculoRetencaoCOFINS";
            public static readonly string ValorCOFINSRetido = "ValorCOFINSRetido";
            public static readonly string AliquotaIRRF = "AliquotaIRRF";
            public static readonly string BaseCalculoIRRF = "BaseCalculoIRRF";
            public static readonly string ValorIRRF = "ValorIRRF";
            public static readonly string AliquotaRetencaoCSLL = "AliquotaRetencaoCSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "BaseCalculoRetencaoCSLL";
            public static readonly string ValorCSLLRetido = "ValorCSLLRetido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "BaseCalculoRetencaoPrevidenciaria";
            public static readonly string ValorRetencaoPrevidenciaria = "ValorRetencaoPrevidenciaria";
            public static readonly string AliquotaPrevidenciariaSobreProducaoRuralSubrogacao = "AliquotaPrevidenciariaSobreProducaoRuralSubrogacao";
            public static readonly string BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao = "BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao";
            public static readonly string ValorPrevidenciariaSobreProducaoRuralSubrogacao = "ValorPrevidenciariaSobreProducaoRuralSubrogacao";
        }

        /// <summary>
        /// Display texts passed as each field's second argument. Most are spaced Portuguese labels
        /// with accents, while Id, IN86ApuracaoId and ObjType reuse the bare name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
            public static readonly string ModeloDocumento = "Modelo Documento";
            public static readonly string SerieSubserie = "Série/Subsérie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string AliquotaRetencaoPIS = "Alíquota Retenção PIS";
            public static readonly string BaseCalculoRetencaoPIS = "Base Cálculo Retenção PIS";
            public static readonly string ValorPISRetido = "Valor PIS Retido";
            public static readonly string AliquotaRetencaoCOFINS = "Alíquota Retenção COFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "Base Cálculo Retenção COFINS";
            public static readonly string ValorCOFINSRetido = "Valor COFINS Retido";
            public static readonly string AliquotaIRRF = "Alíquota IRRF";
            public static readonly string BaseCalculoIRRF = "Base Cálculo IRRF";
            public static readonly string ValorIRRF = "Valor IRRF";
            public static readonly string AliquotaRetencaoCSLL = "Alíquota Retenção CSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "Base Cálculo Retenção CSLL";
            public static readonly string ValorCSLLRetido = "Valor CSLL Retido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "Base de Cálculo Retenção Previdenciária";
            public static readonly string ValorRetencaoPrevidenciaria = "Valor Contr. Previdenciária Retida";
            public static readonly string AliquotaPrevidenciariaSobreProducaoRuralSubrogacao = "Alíq. Contr. Prev. Produção Rural-Subrogação";
            public static readonly string BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao = "Base Cálculo Contr. Prev. Produção Rural-Subrogação";
            public static readonly string ValorPrevidenciariaSobreProducaoRuralSubrogacao = "Valor da Contr. Prev. Produção Rural-Subrogação";
        }

        /// <summary>
        /// Parameterless constructor: binds the object to Definition.TableName and passes false for
        /// the base's second parameter.
        /// </summary>
        public Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copy constructor. It has no explicit base call, so C# runs TableAdapter's parameterless
        /// constructor instead of base(Definition.TableName, false), then hands the source object
        /// to CopyBy. Whatever table binding and values the copy ends up with therefore come from
        /// that base constructor and CopyBy, not from this body.
        /// </summary>
        public Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ(Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ)
        {
            // CopyBy is generic and its type argument names this class, so it has to change along
            // with the class name.
            CopyBy<Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ>(arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ);
        }

        #region Propriedades

        /// <summary>
        /// Every property follows one pattern: the getter reads the backing field through the
        /// converter that matches its declared type, and the setter assigns the argument to the
        /// field's Value, with no range or null checks here.
        /// </summary>
        public Int32 Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public Int32 IN86ApuracaoId
        {
            get { return _IN86ApuracaoId.GetInt32(); }
            set { _IN86ApuracaoId.Value = value; }
        }
        public Int32 DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        public Int32 ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }
        /// <summary>
        /// String properties read through GetString. The setter accepts any string, and nothing in
        /// this class checks it against the numbers 2 and 5 given when the fields were made.
        /// </summary>
        public string ModeloDocumento
        {
            get { return _ModeloDocumento.GetString(); }
            set { _ModeloDocumento.Value = value; }
        }
        public string SerieSubserie
        {
            get { return _SerieSubserie.GetString(); }
            set { _SerieSubserie.Value = value; }
        }
        public Int32 NumeroDocumento
        {
            get { return _NumeroDocumento.GetInt32(); }
            set { _NumeroDocumento.Value = value; }
        }
        /// <summary>
        /// The only DateTime column, declared with DbType.DateTime and read through GetDateTime.
        /// Nothing in this class strips a time-of-day part a caller sets.
        /// </summary>
        public DateTime DataEmissaoDocumento
        {
            get { return _DataEmissaoDocumento.GetDateTime(); }
            set { _DataEmissaoDocumento.Value = value; }
        }
        /// <summary>
        /// Rate, base and amount are separate setters. Setting AliquotaRetencaoPIS to 0.65 and
        /// BaseCalculoRetencaoPIS to 1000 leaves ValorPISRetido at whatever it held before, so the
        /// caller must set the amount itself.
        /// </summary>
        public decimal AliquotaRetencaoPIS
        {
            get { return _AliquotaRetencaoPIS.GetDecimal(); }
            set { _AliquotaRetencaoPIS.Value = value; }
        }
        public decimal BaseCalculoRetencaoPIS
        {
            get { return _BaseCalculoRetencaoPIS.GetDecimal(); }
            set { _BaseCalculoRetencaoPIS.Value = value; }
        }
        public decimal ValorPISRetido
        {
            get { return _ValorPISRetido.GetDecimal(); }
            set { _ValorPISRetido.Value = value; }
        }
        public decimal AliquotaRetencaoCOFINS
        {
            get { return _AliquotaRetencaoCOFINS.GetDecimal(); }
            set { _AliquotaRetencaoCOFINS.Value = value; }
        }
        public decimal BaseCalculoRetencaoCOFINS
        {
            get { return _BaseCalculoRetencaoCOFINS.GetDecimal(); }
            set { _BaseCalculoRetencaoCOFINS.Value = value; }
        }
        public decimal ValorCOFINSRetido
        {
            get { return _ValorCOFINSRetido.GetDecimal(); }
            set { _ValorCOFINSRetido.Value = value; }
        }
        public decimal AliquotaIRRF
        {
            get { return _AliquotaIRRF.GetDecimal(); }
            set { _AliquotaIRRF.Value = value; }
        }
        public decimal BaseCalculoIRRF
        {
            get { return _BaseCalculoIRRF.GetDecimal(); }
            set { _BaseCalculoIRRF.Value = value; }
        }
        public decimal ValorIRRF
        {
            get { return _ValorIRRF.GetDecimal(); }
            set { _ValorIRRF.Value = value; }
        }
        public decimal AliquotaRetencaoCSLL
        {
            get { return _AliquotaRetencaoCSLL.GetDecimal(); }
            set { _AliquotaRetencaoCSLL.Value = value; }
        }
        public decimal BaseCalculoRetencaoCSLL
        {
            get { return _BaseCalculoRetencaoCSLL.GetDecimal(); }
            set { _BaseCalculoRetencaoCSLL.Value = value; }
        }
        public decimal ValorCSLLRetido
        {
            get { return _ValorCSLLRetido.GetDecimal(); }
            set { _ValorCSLLRetido.Value = value; }
        }
        /// <summary>
        /// Paired with ValorRetencaoPrevidenciaria below, this group has no rate property, matching
        /// its two field declarations.
        /// </summary>
        public decimal BaseCalculoRetencaoPrevidenciaria
        {
            get { return _BaseCalculoRetencaoPrevidenciaria.GetDecimal(); }
            set { _BaseCalculoRetencaoPrevidenciaria.Value = value; }
        }
        public decimal ValorRetencaoPrevidenciaria
        {
            get { return _ValorRetencaoPrevidenciaria.GetDecimal(); }
            set { _ValorRetencaoPrevidenciaria.Value = value; }
        }
        /// <summary>
        /// The last group follows the same rate, base and amount order as the PIS, COFINS, IRRF and
        /// CSLL groups.
        /// </summary>
        public decimal AliquotaPrevidenciariaSobreProducaoRuralSubrogacao
        {
            get { return _AliquotaPrevidenciariaSobreProducaoRuralSubrogacao.GetDecimal(); }
            set { _AliquotaPrevidenciariaSobreProducaoRuralSubrogacao.Value = value; }
        }
        public decimal BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao
        {
            get { return _BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao.GetDecimal(); }
            set { _BaseCalculoPrevidenciariaSobreProducaoRuralSubrogacao.Value = value; }
        }
        /// <summary>
        /// Last property. A new column needs a field declaration, a FieldsName entry, a
        /// FieldsDescription entry and a property like this one, all kept in step.
        /// </summary>
        public decimal ValorPrevidenciariaSobreProducaoRuralSubrogacao
        {
            get { return _ValorPrevidenciariaSobreProducaoRuralSubrogacao.GetDecimal(); }
            set { _ValorPrevidenciariaSobreProducaoRuralSubrogacao.Value = value; }
        }
        #endregion
    }
}
