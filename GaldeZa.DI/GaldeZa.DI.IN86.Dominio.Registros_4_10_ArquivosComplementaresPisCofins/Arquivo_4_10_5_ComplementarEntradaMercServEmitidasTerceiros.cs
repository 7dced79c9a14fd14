/*
 * Holds one record of a complementary PIS/COFINS entry file for documents issued by third parties,
 * describing each column's name, display label, database type and size, and exposing the values as
 * typed properties. Every property reads and writes a private TableAdapterField, so those field
 * objects hold the record's only state. The parameterless constructor hands the table name to the
 * TableAdapter base, while the copying constructor fills the new record from another one through
 * the inherited CopyBy. The nested structs supply the strings that the field declarations reuse.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins
{
    /// <summary>
    /// The class is not marked partial and defines no CopyBy or Get* methods, so those come from
    /// TableAdapter or from TableAdapterField, and their behaviour is not visible here.
    /// </summary>
    public class Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros : TableAdapter
    {
        /// <summary>
        /// The single TableName string is passed to the base by the parameterless constructor and
        /// is not referenced anywhere else in this class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros";
        }

        /// <summary>
        /// Each string here is spelled exactly like the property that uses it, so a property, its
        /// field and its name entry share one identifier. A rename has to change all three together
        /// to keep them matching.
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
            public static readonly string CodParticipante = "CodParticipante";
            public static readonly string NumeroItem = "NumeroItem";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string AliquotaPis = "AliquotaPis";
            public static readonly string BaseCalculoPIS = "BaseCalculoPIS";
            public static readonly string ValorPisExportacao = "ValorPisExportacao";
            public static readonly string ValorPisTributadaMercadoInterno = "ValorPisTributadaMercadoInterno";
            public static readonly string ValorPisNaoTributadaMercadoInterno = "ValorPisNaoTributadaMercadoInterno";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string ValorCofinsExportacao = "ValorCofinsExportacao";
            public static readonly string ValorCofinsTributadaMercadoInterno = "ValorCofinsTributadaMercadoInterno";
            public static readonly string ValorCofinsNaoTributadaMercadoInterno = "ValorCofinsNaoTributadaMercadoInterno";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string DataApropriacao = "DataApropriacao";
        }

        /// <summary>
        /// These are readable labels, with accents, for the same fields. Id, IN86ApuracaoId and
        /// ObjType reuse the raw name as their label, whereas DocEntry gets a label that differs
        /// from its name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
            public static readonly string ModeloDocumento = "Modelo Documento";
            public static readonly string SerieSubserie = "Série Subserie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string CodParticipante = "Código Participante";
            public static readonly string NumeroItem = "Número Item";
            public static readonly string CSTPIS = "Cst Pis";
            public static readonly string AliquotaPis = "Aliq. Pis";
            public static readonly string BaseCalculoPIS = "Base PIS";
            public static readonly string ValorPisExportacao = "Valor Pis Exportacão";
            public static readonly string ValorPisTributadaMercadoInterno = "Valor Pis Tributada Mercado Interno";
            public static readonly string ValorPisNaoTributadaMercadoInterno = "Valor Pis Não Tributada Mercado Interno";
            public static readonly string ValorPIS = "Valor PIS";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string AliquotaCofins = "Aliq. Cofins";
            public static readonly string BaseCalculoCofins = "Base Calculo Cofins";
            public static readonly string ValorCofinsExportacao = "Valor Cofins Exportacão";
            public static readonly string ValorCofinsTributadaMercadoInterno = "Valor Cofins Tributada Mercado Interno";
            public static readonly string ValorCofinsNaoTributadaMercadoInterno = "Valor Cofins Não Tributada Mercado Interno";
            public static readonly string ValorCofins = "Valor Cofins";
            public static readonly string DataApropriacao = "Data Apropriacão";
        }

        /// <summary>
        /// _Id is the only field built with the extra arguments 11, 0, true, true. Every other
        /// field uses one of the shorter constructor shapes below.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Integer and date fields pass only a DbType, with no size or scale numbers after it.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// String fields pass a single number and no DbType. That number is 2 for the model and
        /// both CST codes, 5 for series, and 14 for participant code.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// The emission date and the appropriation date further down both use DbType.DateTime and
        /// are exposed as non-nullable DateTime properties.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        private TableAdapterField _CodParticipante = new TableAdapterField(FieldsName.CodParticipante, FieldsDescription.CodParticipante, 14);
        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem, FieldsDescription.NumeroItem, DbType.Int32);
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 2);
        /// <summary>
        /// Both rates, PIS here and COFINS below, use the pair 8, 4. The two calculation bases use
        /// 17, 3, and every monetary value field uses 17, 2.
        /// </summary>
        private TableAdapterField _AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal, 8, 4);
        private TableAdapterField _BaseCalculoPIS = new TableAdapterField(FieldsName.BaseCalculoPIS, FieldsDescription.BaseCalculoPIS, DbType.Decimal, 17, 3);
        /// <summary>
        /// The PIS block and the COFINS block declare the same set of fields in the same order:
        /// CST, rate, base, export value, taxed domestic value, untaxed domestic value and total.
        /// Any change to one block should be matched in the other.
        /// </summary>
        private TableAdapterField _ValorPisExportacao = new TableAdapterField(FieldsName.ValorPisExportacao, FieldsDescription.ValorPisExportacao, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPisTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisTributadaMercadoInterno, FieldsDescription.ValorPisTributadaMercadoInterno, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPisNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisNaoTributadaMercadoInterno, FieldsDescription.ValorPisNaoTributadaMercadoInterno, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal, 17, 2);
        private TableAdapterField _CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private TableAdapterField _AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal, 8, 4);
        private TableAdapterField _BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal, 17, 3);
        private TableAdapterField _ValorCofinsExportacao = new TableAdapterField(FieldsName.ValorCofinsExportacao, FieldsDescription.ValorCofinsExportacao, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofinsTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsTributadaMercadoInterno, FieldsDescription.ValorCofinsTributadaMercadoInterno, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofinsNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsNaoTributadaMercadoInterno, FieldsDescription.ValorCofinsNaoTributadaMercadoInterno, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal, 17, 2);
        private TableAdapterField _DataApropriacao = new TableAdapterField(FieldsName.DataApropriacao, FieldsDescription.DataApropriacao, DbType.DateTime);

        /// <summary>
        /// The second argument to the base constructor is the literal false. Its meaning belongs to
        /// TableAdapter.
        /// </summary>
        public Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// This overload has no explicit base call, so C# runs TableAdapter's parameterless
        /// constructor instead of the one that receives Definition.TableName. All field
        /// initializers above still run before CopyBy.
        /// </summary>
        public Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros(Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros arquivoComplementar)
        {
            // CopyBy receives the source record directly with no null check here. What happens for
            // a null argument depends on the inherited method.
            CopyBy(arquivoComplementar);
        }

        /// <summary>
        /// Every property follows this pattern: the getter converts the field's stored Value
        /// through a typed Get method, and the setter assigns the raw value to Value. No
        /// validation, rounding or length check happens in this class.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int IN86ApuracaoId { get => _IN86ApuracaoId.GetInt32(); set => _IN86ApuracaoId.Value = value; }
        /// <summary>
        /// DocEntry and ObjType are declared as DbType.Int32 fields but are read through GetDecimal
        /// and exposed as decimal. Values assigned here are therefore boxed decimals, while
        /// NumeroDocumento and NumeroItem use int.
        /// </summary>
        public decimal DocEntry { get => _DocEntry.GetDecimal(); set => _DocEntry.Value = value; }
        public decimal ObjType { get => _ObjType.GetDecimal(); set => _ObjType.Value = value; }
        /// <summary>
        /// String setters store the value as given. The sizes 2, 5 and 14 are only passed to the
        /// field constructors, and no truncation happens in these properties.
        /// </summary>
        public string ModeloDocumento { get => _ModeloDocumento.GetString(); set => _ModeloDocumento.Value = value; }
        public string SerieSubserie { get => _SerieSubserie.GetString(); set => _SerieSubserie.Value = value; }
        public int NumeroDocumento { get => _NumeroDocumento.GetInt32(); set => _NumeroDocumento.Value = value; }
        /// <summary>
        /// The getter returns a non-nullable DateTime, so what an unset date yields depends on
        /// GetDateTime.
        /// </summary>
        public DateTime DataEmissaoDocumento { get => _DataEmissaoDocumento.GetDateTime(); set => _DataEmissaoDocumento.Value = value; }
        public string CodParticipante { get => _CodParticipante.GetString(); set => _CodParticipante.Value = value; }
        public int NumeroItem { get => _NumeroItem.GetInt32(); set => _NumeroItem.Value = value; }
        /// <summary>
        /// The property is spelled CSTPIS in capitals, while its COFINS counterpart is CstCofins.
        /// Both are two-character string fields.
        /// </summary>
        public string CSTPIS { get => _CSTPIS.GetString(); set => _CSTPIS.Value = value; }
        public decimal AliquotaPis { get => _AliquotaPis.GetDecimal(); set => _AliquotaPis.Value = value; }
        public decimal BaseCalculoPIS { get => _BaseCalculoPIS.GetDecimal(); set => _BaseCalculoPIS.Value = value; }
        public decimal ValorPisExportacao { get => _ValorPisExportacao.GetDecimal(); set => _ValorPisExportacao.Value = value; }
        public decimal ValorPisTributadaMercadoInterno { get => _ValorPisTributadaMercadoInterno.GetDecimal(); set => _ValorPisTributadaMercadoInterno.Value = value; }
        public decimal ValorPisNaoTributadaMercadoInterno { get => _ValorPisNaoTributadaMercadoInterno.GetDecimal(); set => _ValorPisNaoTributadaMercadoInterno.Value = value; }
        /// <summary>
        /// ValorPIS is stored independently of the three split PIS values and the base. This class
        /// computes no total from the others, so callers must set each one.
        /// </summary>
        public decimal ValorPIS { get => _ValorPIS.GetDecimal(); set => _ValorPIS.Value = value; }
        /// <summary>
        /// CstCofins begins the COFINS properties, which mirror the PIS ones in type and order.
        /// Here, too, the total ValorCofins is set directly and not derived.
        /// </summary>
        public string CstCofins { get => _CstCofins.GetString(); set => _CstCofins.Value = value; }
        public decimal AliquotaCofins { get => _AliquotaCofins.GetDecimal(); set => _AliquotaCofins.Value = value; }
        public decimal BaseCalculoCofins { get => _BaseCalculoCofins.GetDecimal(); set => _BaseCalculoCofins.Value = value; }
        public decimal ValorCofinsExportacao { get => _ValorCofinsExportacao.GetDecimal(); set => _ValorCofinsExportacao.Value = value; }
        public decimal ValorCofinsTributadaMercadoInterno { get => _ValorCofinsTributadaMercadoInterno.GetDecimal(); set => _ValorCofinsTributadaMercadoInterno.Value = value; }
        public decimal ValorCofinsNaoTributadaMercadoInterno { get => _ValorCofinsNaoTributadaMercadoInterno.GetDecimal(); set => _ValorCofinsNaoTributadaMercadoInterno.Value = value; }
        public decimal ValorCofins { get => _ValorCofins.GetDecimal(); set => _ValorCofins.Value = value; }
        /// <summary>
        /// DataApropriacao is the last property and the second date field. Like
        /// DataEmissaoDocumento it is read through GetDateTime, and no ordering between the two
        /// dates is checked in this class.
        /// </summary>
        public DateTime DataApropriacao { get => _DataApropriacao.GetDateTime(); set => _DataApropriacao.Value = value; }

    }
}
