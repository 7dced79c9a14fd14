/*
 * Describes one record per document (model, series, number and issue date) carrying withheld PIS,
 * COFINS, IRRF, CSLL and social security values, as a TableAdapter subclass. Each column is a
 * private TableAdapterField built from a name in FieldsName and a label in FieldsDescription. Each
 * public property reads and writes that field's Value, so the properties and the base class work
 * on the same per-instance field objects. The table name in Definition goes to the base
 * constructor, while the copy constructor takes its state from another instance through CopyBy. No
 * value is calculated here; callers set every column.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial
{
    /// <summary>
    /// Every instance gets its own set of TableAdapterField objects from the field initializers
    /// below, which run before any constructor body, so both constructors find them already in
    /// place.
    /// </summary>
    public class Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos : TableAdapter
    {
        /// <summary>
        /// Holds only a static string; the struct is never instantiated here and just groups the
        /// table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos";
        }

        /// <summary>
        /// Each string equals the name of the member it labels and is the first argument of the
        /// matching TableAdapterField below; changing a value here changes the name that field is
        /// created with, not the property name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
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
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Portuguese labels, one per entry in FieldsName under the same member names, passed as
        /// the second argument of each TableAdapterField; they have no effect on the property
        /// types.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string IN86ApuracaoId = "Nº Apuração";
            public static readonly string DocEntry = "Nº Interno";
            public static readonly string ModeloDocumento = "Modelo Documento";
            public static readonly string SerieSubserie = "Serie/Subsérie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string AliquotaRetencaoPIS = "Alíquota Retenção PIS";
            public static readonly string BaseCalculoRetencaoPIS = "Base Retenção PIS";
            public static readonly string ValorPISRetido = "Valor PIS Retido";
            public static readonly string AliquotaRetencaoCOFINS = "Alíquota Retenção COFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "Base Cálculo Retenção COFINS";
            public static readonly string ValorCOFINSRetido = "Valor COFINS Retido";
            public static readonly string AliquotaIRRF = "Alíquota IRRF";
            public static readonly string BaseCalculoIRRF = "Base Calculo IRRF";
            public static readonly string ValorIRRF = "Valor IRRF";
            public static readonly string AliquotaRetencaoCSLL = "Alíquota Retenção CSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "Base Calculo Retenção CSLL";
            public static readonly string ValorCSLLRetido = "Valor CSLL Retido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "Base Cálculo Retenção Previdenciária";
            public static readonly string ValorRetencaoPrevidenciaria = "Valor Retenção Previdenciária";
            public static readonly string ObjType = "Tipo Objeto";
        }

        /// <summary>
        /// Id is the only field created through the longer overload with extra numeric and boolean
        /// arguments; every other field gets just a name, a label and a type or an integer.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);                
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// ModeloDocumento and SerieSubserie use the overload that takes an integer instead of a
        /// DbType, and their properties read back through GetString.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        /// <summary>
        /// The decimal fields come in groups per tax: rate, calculation base, then withheld amount,
        /// for PIS, COFINS, IRRF and CSLL in that order. Each value is stored on its own, and the
        /// amount is never derived from the rate and the base.
        /// </summary>
        private TableAdapterField _AliquotaRetencaoPIS = new TableAdapterField(FieldsName.AliquotaRetencaoPIS, FieldsDescription.AliquotaRetencaoPIS, DbType.Decimal);
        private TableAdapterField _BaseCalculoRetencaoPIS = new TableAdapterField(FieldsName.BaseCalculoRetencaoPIS, FieldsDescription.BaseCalculoRetencaoPIS, DbType.Decimal);
        private TableAdapterField _ValorPISRetido = new TableAdapterField(FieldsName.ValorPISRetido, FieldsDescription.ValorPISRetido, DbType.Decimal);
        private TableAdapterField _AliquotaRetencaoCOFINS = new TableAdapterField(FieldsName.AliquotaRetencaoCOFINS, FieldsDescription.AliquotaRetencaoCOFINS, DbType.Decimal);
        private TableAdapterField _BaseCalculoRetencaoCOFINS = new TableAdapterField(FieldsName.BaseCalculoRetencaoCOFINS, FieldsDescription.BaseCalculoRetencaoCOFINS, DbType.Decimal);
        private TableAdapterField _ValorCOFINSRetido = new TableAdapterField(FieldsName.ValorCOFINSRetido, FieldsDescription.ValorCOFINSRetido, DbType.Decimal);
        private TableAdapterField _AliquotaIRRF = new TableAdapterField(FieldsName.AliquotaIRRF, FieldsDescription.AliquotaIRRF, DbType.Decimal);
        private TableAdapterField _BaseCalculoIRRF = new TableAdapterField(FieldsName.BaseCalculoIRRF, FieldsDescription.BaseCalculoIRRF, DbType.Decimal);
        private TableAdapterField _ValorIRRF = new TableAdapterField(FieldsName.ValorIRRF, FieldsDescription.ValorIRRF, DbType.Decimal);
        private TableAdapterField _AliquotaRetencaoCSLL = new TableAdapterField(FieldsName.AliquotaRetencaoCSLL, FieldsDescription.AliquotaRetencaoCSLL, DbType.Decimal);
        private TableAdapterField _BaseCalculoRetencaoCSLL = new TableAdapterField(FieldsName.BaseCalculoRetencaoCSLL, FieldsDescription.BaseCalculoRetencaoCSLL, DbType.Decimal);
        private TableAdapterField _ValorCSLLRetido = new TableAdapterField(FieldsName.ValorCSLLRetido, FieldsDescription.ValorCSLLRetido, DbType.Decimal);
        /// <summary>
        /// The social security group has only a base and an amount, with no rate field, unlike the
        /// four tax groups above.
        /// </summary>
        private TableAdapterField _BaseCalculoRetencaoPrevidenciaria = new TableAdapterField(FieldsName.BaseCalculoRetencaoPrevidenciaria, FieldsDescription.BaseCalculoRetencaoPrevidenciaria, DbType.Decimal);
        private TableAdapterField _ValorRetencaoPrevidenciaria = new TableAdapterField(FieldsName.ValorRetencaoPrevidenciaria, FieldsDescription.ValorRetencaoPrevidenciaria, DbType.Decimal);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        /// <summary>
        /// Passes the table name from Definition to the base class. The field objects above already
        /// exist at this point because instance field initializers run before the base constructor
        /// call.
        /// </summary>
        public Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos() : base(Definition.TableName, false) { }

        /// <summary>
        /// No base constructor is named here, so by C# rules TableAdapter's parameterless
        /// constructor runs and Definition.TableName is not handed to the base on this path.
        /// </summary>
        public Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos(Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos arquivo4_11_1ComplementarRegistroSaidaMercadoriasServicos)
        {
            // Runs after this instance's own field objects were created, so whatever CopyBy
            // transfers from the source lands on a fully initialized set of fields.
            CopyBy<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>(arquivo4_11_1ComplementarRegistroSaidaMercadoriasServicos);
        }

        /// <summary>
        /// Each property is a thin wrapper: the getter converts the field's stored value with the
        /// typed Get method, and the setter stores the value in Value, so a read right after a
        /// write goes through that conversion.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int IN86ApuracaoId { get => _IN86ApuracaoId.GetInt32(); set => _IN86ApuracaoId.Value = value; }        
        public decimal DocEntry { get => _DocEntry.GetDecimal(); set => _DocEntry.Value = value; }
        public string ModeloDocumento { get => _ModeloDocumento.GetString(); set => _ModeloDocumento.Value = value; }
        public string SerieSubserie { get => _SerieSubserie.GetString(); set => _SerieSubserie.Value = value; }
        public int NumeroDocumento { get => _NumeroDocumento.GetInt32(); set => _NumeroDocumento.Value = value; }
        /// <summary>
        /// The property type is non-nullable DateTime, so it can never hand back null; whatever
        /// GetDateTime returns for a missing value is what callers see.
        /// </summary>
        public DateTime DataEmissaoDocumento { get => _DataEmissaoDocumento.GetDateTime(); set => _DataEmissaoDocumento.Value = value; }
        /// <summary>
        /// Example: setting AliquotaRetencaoPIS to 0.65m and BaseCalculoRetencaoPIS to 1000m leaves
        /// ValorPISRetido unchanged until it is set itself.
        /// </summary>
        public decimal AliquotaRetencaoPIS { get => _AliquotaRetencaoPIS.GetDecimal(); set => _AliquotaRetencaoPIS.Value = value; }
        public decimal BaseCalculoRetencaoPIS { get => _BaseCalculoRetencaoPIS.GetDecimal(); set => _BaseCalculoRetencaoPIS.Value = value; }
        public decimal ValorPISRetido { get => _ValorPISRetido.GetDecimal(); set => _ValorPISRetido.Value = value; }
        public decimal AliquotaRetencaoCOFINS { get => _AliquotaRetencaoCOFINS.GetDecimal(); set => _AliquotaRetencaoCOFINS.Value = value; }
        public decimal BaseCalculoRetencaoCOFINS { get => _BaseCalculoRetencaoCOFINS.GetDecimal(); set => _BaseCalculoRetencaoCOFINS.Value = value; }
        public decimal ValorCOFINSRetido { get => _ValorCOFINSRetido.GetDecimal(); set => _ValorCOFINSRetido.Value = value; }
        public decimal AliquotaIRRF { get => _AliquotaIRRF.GetDecimal(); set => _AliquotaIRRF.Value = value; }
        public decimal BaseCalculoIRRF { get => _BaseCalculoIRRF.GetDecimal(); set => _BaseCalculoIRRF.Value = value; }
        public decimal ValorIRRF { get => _ValorIRRF.GetDecimal(); set => _ValorIRRF.Value = value; }
        public decimal AliquotaRetencaoCSLL { get => _AliquotaRetencaoCSLL.GetDecimal(); set => _AliquotaRetencaoCSLL.Value = value; }
        public decimal BaseCalculoRetencaoCSLL { get => _BaseCalculoRetencaoCSLL.GetDecimal(); set => _BaseCalculoRetencaoCSLL.Value = value; }
        public decimal ValorCSLLRetido { get => _ValorCSLLRetido.GetDecimal(); set => _ValorCSLLRetido.Value = value; }
        /// <summary>
        /// Like the tax groups, these two are independent setters; nothing ties
        /// ValorRetencaoPrevidenciaria to its base.
        /// </summary>
        public decimal BaseCalculoRetencaoPrevidenciaria { get => _BaseCalculoRetencaoPrevidenciaria.GetDecimal(); set => _BaseCalculoRetencaoPrevidenciaria.Value = value; }
        public decimal ValorRetencaoPrevidenciaria { get => _ValorRetencaoPrevidenciaria.GetDecimal(); set => _ValorRetencaoPrevidenciaria.Value = value; }
        /// <summary>
        /// ObjType is declared as Int32 like Id and NumeroDocumento and is read back through
        /// GetInt32.
        /// </summary>
        public int ObjType { get => _ObjType.GetInt32(); set => _ObjType.Value = value; }
    }
}
