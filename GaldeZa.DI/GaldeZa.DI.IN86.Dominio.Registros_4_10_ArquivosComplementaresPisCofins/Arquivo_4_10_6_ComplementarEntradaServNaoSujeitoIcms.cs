/*
 * Maps one table row of complementary PIS and COFINS data per document item to a typed object,
 * with a participant code and each tax amount split into export, taxed home market and untaxed
 * home market parts beside a total. Column names and labels in nested structs feed one private
 * TableAdapterField per column, and each public property reads or writes its column only through
 * that field, with the Get method that matches its type. An instance is made either empty and
 * bound to the table name in Definition, or from another instance through CopyBy. No member
 * computes or checks one value from another, so the split amounts, totals, rates and bases are all
 * stored exactly as callers set them.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins
{
    public class Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms : TableAdapter
    {
        #region INFORMAÇÍES DA TABELA DINAMICA
        public struct Definition
        {
            /// <summary>
            /// The table name matches the class name exactly, unlike the ArquivoRegistro-prefixed
            /// name of the 4.10.1 row, so both must be kept in step by hand if either is renamed.
            /// </summary>
            public static readonly string TableName = "Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms";
        }
        /// <summary>
        /// Column names are used as written, mixed casing included: CSTPIS, BaseCalculoPIS and
        /// ValorPIS sit next to AliquotaPis and CstCofins. Changing the case changes the string
        /// passed to TableAdapterField, so these should not be normalized without also changing the
        /// table.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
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
        /// Labels paired one for one with FieldsName; CSTPIS shows as Cst Pis and BaseCalculoPIS as
        /// Base PIS, while Id, IN86ApuracaoId and ObjType reuse their column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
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
        #endregion

        #region MAPEAMENTO TABELA
        /// <summary>
        /// Id is the only field built with the longer overload: DbType.Int32 followed by 11, 0 and
        /// two true flags. Every other column passes just a DbType, a DbType with two numbers, or a
        /// SizeFields value.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id,
                                                                FieldsDescription.Id,
                                                                DbType.Int32, 11,
                                                                0, true, true);
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId,
                                                        FieldsDescription.IN86ApuracaoId,
                                                        DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry,
                                                                FieldsDescription.DocEntry,
                                                                DbType.Int32);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType,
                                                                FieldsDescription.ObjType,
                                                                DbType.Int32);
        /// <summary>
        /// This row has no ModeloDocumento column, so SerieSubserie, sized with SizeFields.Cinco,
        /// is the first text column.
        /// </summary>
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie,
                                                                FieldsDescription.SerieSubserie,
                                                                SizeFields.Cinco);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento,
                                                                FieldsDescription.NumeroDocumento,
                                                                DbType.Int32);
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento,
                                                                FieldsDescription.DataEmissaoDocumento,
                                                                DbType.DateTime);
        /// <summary>
        /// CodParticipante is the only column sized with SizeFields.Quatorze; CSTPIS and CstCofins
        /// use SizeFields.Dois.
        /// </summary>
        private TableAdapterField _CodParticipante = new TableAdapterField(FieldsName.CodParticipante,
                                                                FieldsDescription.CodParticipante,
                                                                SizeFields.Quatorze);
        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem,
                                                                FieldsDescription.NumeroItem,
                                                                DbType.Int32);
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS,
                                                                FieldsDescription.CSTPIS,
                                                                SizeFields.Dois);
        /// <summary>
        /// Rates take 8 and 4 after DbType.Decimal, bases 17 and 3, and all eight amount columns 17
        /// and 2. The COFINS fields below repeat these pairs, so a change to one tax should be
        /// mirrored in the other.
        /// </summary>
        private TableAdapterField _AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis,
                                                                FieldsDescription.AliquotaPis,
                                                                DbType.Decimal, 8, 4);
        private TableAdapterField _BaseCalculoPIS = new TableAdapterField(FieldsName.BaseCalculoPIS,
                                                                FieldsDescription.BaseCalculoPIS,
                                                                DbType.Decimal, 17, 3);
        /// <summary>
        /// Three split PIS amounts precede the ValorPIS total. All four share the 17 and 2 pair,
        /// and no code here adds the parts or compares them with the total.
        /// </summary>
        private TableAdapterField _ValorPisExportacao = new TableAdapterField(FieldsName.ValorPisExportacao,
                                                                FieldsDescription.ValorPisExportacao,
                                                                DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPisTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisTributadaMercadoInterno,
                                                                FieldsDescription.ValorPisTributadaMercadoInterno,
                                                                DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPisNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisNaoTributadaMercadoInterno,
                                                                FieldsDescription.ValorPisNaoTributadaMercadoInterno,
                                                        DbType.Decimal, 17, 2);
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS,
                                                                FieldsDescription.ValorPIS,
                                                                DbType.Decimal, 17, 2);
        private TableAdapterField _CstCofins = new TableAdapterField(FieldsName.CstCofins,
                                                                 FieldsDescription.CstCofins,
                                                                 SizeFields.Dois);
        private TableAdapterField _AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins,
                                                                 FieldsDescription.AliquotaCofins,
                                                                 DbType.Decimal, 8, 4);
        private TableAdapterField _BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins,
                                                                 FieldsDescription.BaseCalculoCofins,
                                                                 DbType.Decimal, 17, 3);
        /// <summary>
        /// COFINS repeats the PIS layout: export, taxed home market and untaxed home market
        /// amounts, then the ValorCofins total, each stored independently.
        /// </summary>
        private TableAdapterField _ValorCofinsExportacao = new TableAdapterField(FieldsName.ValorCofinsExportacao,
                                                                 FieldsDescription.ValorCofinsExportacao,
                                                                 DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofinsTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsTributadaMercadoInterno,
                                                                 FieldsDescription.ValorCofinsTributadaMercadoInterno,
                                                                 DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofinsNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsNaoTributadaMercadoInterno,
                                                             FieldsDescription.ValorCofinsNaoTributadaMercadoInterno,
                                                             DbType.Decimal, 17, 2);
        private TableAdapterField _ValorCofins = new TableAdapterField(FieldsName.ValorCofins,
                                                             FieldsDescription.ValorCofins,
                                                             DbType.Decimal, 17, 2);
        /// <summary>
        /// Last mapped column, a DateTime like DataEmissaoDocumento and read back through
        /// GetDateTime.
        /// </summary>
        private TableAdapterField _DataApropriacao = new TableAdapterField(FieldsName.DataApropriacao,
                                                             FieldsDescription.DataApropriacao,
                                                             DbType.DateTime);

        /// <summary>
        /// Creates an empty row bound to Definition.TableName. C# runs the field initializers above
        /// before this base call, so every TableAdapterField already exists when the base
        /// constructor runs.
        /// </summary>
        public Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms()
            : base(Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms.Definition.TableName)
        {

        }
        /// <summary>
        /// Builds an instance from an existing one. No table name is passed to the base here;
        /// CopyBy gets the source only after this instance's own fields have been created by their
        /// initializers.
        /// </summary>
        public Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms(Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms arquivoComplementar)
        {
            base.CopyBy(arquivoComplementar);
        }

        /// <summary>
        /// Every property follows one pattern: the setter stores value in the field's Value, and
        /// the getter converts it back with the Get method for the property type. The
        /// TableAdapterField is the only place a column value lives, so the properties add no
        /// caching or checks.
        /// </summary>
        public Int32 Id
        {
            set
            {
                _Id.Value = value;
            }
            get
            {
                return _Id.GetInt32();
            }
        }
        public Int32 IN86ApuracaoId
        {
            set
            {
                _IN86ApuracaoId.Value = value;
            }
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }
        }
        public Decimal DocEntry
        {
            set
            {
                _DocEntry.Value = value;
            }
            get
            {
                return _DocEntry.GetDecimal();
            }
        }
        public Decimal ObjType
        {
            set
            {
                _ObjType.Value = value;
            }
            get
            {
                return _ObjType.GetDecimal();
            }
        }
        public String SerieSubserie
        {
            set
            {
                _SerieSubserie.Value = value;
            }
            get
            {
                return _SerieSubserie.GetString();
            }
        }
        public Int32 NumeroDocumento
        {
            set
            {
                _NumeroDocumento.Value = value;
            }
            get
            {
                return _NumeroDocumento.GetInt32();
            }
        }
        public DateTime DataEmissaoDocumento
        {
            set
            {
                _DataEmissaoDocumento.Value = value;
            }
            get
            {
                return _DataEmissaoDocumento.GetDateTime();
            }
        }
        /// <summary>
        /// Participant code as String over the SizeFields.Quatorze field; the property itself
        /// applies no length check.
        /// </summary>
        public String CodParticipante
        {
            set
            {
                _CodParticipante.Value = value;
            }
            get
            {
                return _CodParticipante.GetString();
            }
        }
        public Int32 NumeroItem
        {
            set
            {
                _NumeroItem.Value = value;
            }
            get
            {
                return _NumeroItem.GetInt32();
            }
        }
        /// <summary>
        /// The property name keeps the CSTPIS casing of its column, so callers must use it exactly
        /// as written.
        /// </summary>
        public String CSTPIS
        {
            set
            {
                _CSTPIS.Value = value;
            }
            get
            {
                return _CSTPIS.GetString();
            }
        }
        /// <summary>
        /// The PIS rate is stored on its own; nothing here multiplies it by BaseCalculoPIS or
        /// compares the result with ValorPIS.
        /// </summary>
        public Decimal AliquotaPis
        {
            set
            {
                _AliquotaPis.Value = value;
            }
            get
            {
                return _AliquotaPis.GetDecimal();
            }
        }
        public Decimal BaseCalculoPIS
        {
            set
            {
                _BaseCalculoPIS.Value = value;
            }
            get
            {
                return _BaseCalculoPIS.GetDecimal();
            }
        }
        /// <summary>
        /// First of the three PIS parts. Setting it leaves ValorPIS unchanged, so callers that fill
        /// the parts must also set the total.
        /// </summary>
        public Decimal ValorPisExportacao
        {
            set
            {
                _ValorPisExportacao.Value = value;
            }
            get
            {
                return _ValorPisExportacao.GetDecimal();
            }
        }
        public Decimal ValorPisTributadaMercadoInterno
        {
            set
            {
                _ValorPisTributadaMercadoInterno.Value = value;
            }
            get
            {
                return _ValorPisTributadaMercadoInterno.GetDecimal();
            }
        }
        /// <summary>
        /// Untaxed home market part; like the other two parts it has no link to ValorPIS in this
        /// class.
        /// </summary>
        public Decimal ValorPisNaoTributadaMercadoInterno
        {
            set
            {
                _ValorPisNaoTributadaMercadoInterno.Value = value;
            }
            get
            {
                return _ValorPisNaoTributadaMercadoInterno.GetDecimal();
            }
        }
        /// <summary>
        /// The PIS total is written as given. For parts of 10.00, 5.00 and 0.00 the total stays
        /// whatever the caller sets, 15.00 or anything else.
        /// </summary>
        public Decimal ValorPIS
        {
            set
            {
                _ValorPIS.Value = value;
            }
            get
            {
                return _ValorPIS.GetDecimal();
            }
        }
        /// <summary>
        /// The COFINS code mirrors CSTPIS but uses CstCofins casing for both the column and the
        /// property.
        /// </summary>
        public String CstCofins
        {
            set
            {
                _CstCofins.Value = value;
            }
            get
            {
                return _CstCofins.GetString();
            }
        }
        public Decimal AliquotaCofins
        {
            set
            {
                _AliquotaCofins.Value = value;
            }
            get
            {
                return _AliquotaCofins.GetDecimal();
            }
        }
        public Decimal BaseCalculoCofins
        {
            set
            {
                _BaseCalculoCofins.Value = value;
            }
            get
            {
                return _BaseCalculoCofins.GetDecimal();
            }
        }
        /// <summary>
        /// First of the three COFINS parts; setting it leaves ValorCofins unchanged, exactly as
        /// with the PIS parts.
        /// </summary>
        public Decimal ValorCofinsExportacao
        {
            set
            {
                _ValorCofinsExportacao.Value = value;
            }
            get
            {
                return _ValorCofinsExportacao.GetDecimal();
            }
        }
        public Decimal ValorCofinsTributadaMercadoInterno
        {
            set
            {
                _ValorCofinsTributadaMercadoInterno.Value = value;
            }
            get
            {
                return _ValorCofinsTributadaMercadoInterno.GetDecimal();
            }
        }
        public Decimal ValorCofinsNaoTributadaMercadoInterno
        {
            set
            {
                _ValorCofinsNaoTributadaMercadoInterno.Value = value;
            }
            get
            {
                return _ValorCofinsNaoTributadaMercadoInterno.GetDecimal();
            }
        }
        /// <summary>
        /// The COFINS total is stored independently of its three parts, rate and base; nothing here
        /// recomputes or checks it.
        /// </summary>
        public Decimal ValorCofins
        {
            set
            {
                _ValorCofins.Value = value;
            }
            get
            {
                return _ValorCofins.GetDecimal();
            }
        }
        /// <summary>
        /// Closes the column list; any column added after it needs the same name, label, field and
        /// property set as those above.
        /// </summary>
        public DateTime DataApropriacao
        {
            set
            {
                _DataApropriacao.Value = value;
            }
            get
            {
                return _DataApropriacao.GetDateTime();
            }
        }
        #endregion
    }
}
