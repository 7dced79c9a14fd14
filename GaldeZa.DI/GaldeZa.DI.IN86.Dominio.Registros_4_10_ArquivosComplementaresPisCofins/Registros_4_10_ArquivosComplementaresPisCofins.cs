/*
 * Defines two row classes for complementary PIS/COFINS records. Each derives from TableAdapter and
 * passes its table name to the base constructor. Each keeps one private TableAdapterField per
 * column: its public property reads the field through a typed getter and writes through Value, so
 * the field objects hold the row's data. Nested FieldsName and FieldsDescription structs give each
 * field its column name and display label. Neither class computes one value from another, so
 * bases, rates and amounts are stored exactly as callers set them.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;
using System.Xml.Serialization;


namespace GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins
{
    /// <summary>
    /// Row class for table ArquivoRegistro_4_10_2_ComplementarSaidaMercServNaoSujeitoIcms. It has
    /// one TableAdapterField per column, from Id through DataApropriacao. Compared with the 4.10.4
    /// class below, it has no ModeloDocumento and no export or internal-market value split, only
    /// one PIS and one COFINS amount.
    /// </summary>
    public class Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms : TableAdapter
    {
        /// <summary>
        /// Holds the table name in a static member, so code can read it without an instance. The
        /// default constructor passes it to the base class.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This string is not the class name: it starts with ArquivoRegistro_ and drops the
            /// Arquivo_4_10_2_Registro prefix arrangement. Code that builds the table name from the
            /// class name would not match it.
            /// </summary>
            public static readonly String TableName = "ArquivoRegistro_4_10_2_ComplementarSaidaMercServNaoSujeitoIcms";
        }

        /// <summary>
        /// Column names handed to each TableAdapterField constructor. Every value equals the name
        /// of the matching property. Renaming a property does not rename its column; the column
        /// only changes if this string changes.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// These are static readonly rather than const, so compiled callers read them at run
            /// time instead of embedding the text. Changing a value here therefore reaches other
            /// assemblies without recompiling them.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string SerieSubserie = "SerieSubserie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string NumeroItem = "NumeroItem";
            public static readonly string CstPisPasep = "CstPisPasep";
            public static readonly string AliquotaPisPasep = "AliquotaPisPasep";
            public static readonly string BaseCalculoPisPasep = "BaseCalculoPisPasep";
            public static readonly string ValorPisPasep = "ValorPisPasep";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string DataApropriacao = "DataApropriacao";
        }

        /// <summary>
        /// Display labels passed as the second TableAdapterField argument. They are kept apart from
        /// the column names, so editing a label, accents included, leaves the column names
        /// untouched.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            /// <summary>
            /// This label differs in wording from its column name DocEntry. The same label is used
            /// in the 4.10.4 class, so changing it in one place does not change it in the other.
            /// </summary>
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
            public static readonly string SerieSubserie = "Série Subserie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string NumeroItem = "Número Item";
            public static readonly string CstPisPasep = "Cst Pis Pasep";
            public static readonly string AliquotaPisPasep = "Aliq. Pis Pasep";
            public static readonly string BaseCalculoPisPasep = "Base Calculo Pis Pasep";
            public static readonly string ValorPisPasep = "Valor Pis Pasep";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string AliquotaCofins = "Aliq. Cofins";
            public static readonly string BaseCalculoCofins = "Base Calculo Cofins";
            public static readonly string ValorCofins = "Valor Cofins";
            public static readonly string DataApropriacao = "Data Apropriacão";
        }


        /// <summary>
        /// Passes Definition.TableName and false to the base constructor. Field initializers in C#
        /// run before the base constructor, so every TableAdapterField below already exists when
        /// the base constructor runs.
        /// </summary>
        public Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms() : base(Definition.TableName, false) { }
        /// <summary>
        /// Has no explicit base call, so C# chains to TableAdapter's parameterless constructor, not
        /// to the (TableName, false) one used above. Only CopyBy then fills this instance from the
        /// argument, which runs after all field initializers have created the fields.
        /// </summary>
        public Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms(Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms arquivoComplementar) { CopyBy(arquivoComplementar); }

        /// <summary>
        /// This is the only field in the class built with the extra numeric and boolean arguments
        /// (11, 0, true, true). The 4.10.4 class declares its Id field with the same arguments.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// The getter returns _Id.GetInt32(), so the value comes from the field object and not from
        /// a separate backing variable. Setting Id = 7 stores 7 in _Id.Value, and the next read
        /// goes through GetInt32 on that same field.
        /// </summary>
        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }

        /// <summary>
        /// Declared with only a DbType, like most integer columns here, and without the extra
        /// arguments that _Id carries.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);

        public int IN86ApuracaoId
        {
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }
            set
            {
                _IN86ApuracaoId.Value = value;
            }
        }

        /// <summary>
        /// Created with DbType.Int32, while the property below exposes it as decimal.
        /// </summary>
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        /// <summary>
        /// Callers see a decimal. The getter reads through GetDecimal and the setter assigns the
        /// decimal to Value unchanged. ObjType follows the same pattern.
        /// </summary>
        public decimal DocEntry
        {
            get
            {
                return _DocEntry.GetDecimal();
            }
            set
            {
                _DocEntry.Value = value;
            }
        }

        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        public decimal ObjType
        {
            get
            {
                return _ObjType.GetDecimal();
            }
            set
            {
                _ObjType.Value = value;
            }
        }

        /// <summary>
        /// Uses the TableAdapterField overload that takes a number instead of a DbType. The string
        /// columns in both classes (SerieSubserie, the CST codes, ModeloDocumento) use this
        /// overload.
        /// </summary>
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);

        public string SerieSubserie
        {
            get
            {
                return _SerieSubserie.GetString();
            }
            set
            {
                _SerieSubserie.Value = value;
            }
        }

        /// <summary>
        /// Integer column read with GetInt32. DocEntry and ObjType above use decimal instead, so
        /// the property types in this class are not uniform for integer columns.
        /// </summary>
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);

        public int NumeroDocumento
        {
            get
            {
                return _NumeroDocumento.GetInt32();
            }
            set
            {
                _NumeroDocumento.Value = value;
            }
        }

        /// <summary>
        /// Read back through GetDateTime, which returns a non-nullable DateTime. This class cannot
        /// show an unset date as null; whatever GetDateTime yields for an empty field is what
        /// callers get.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);

        public DateTime DataEmissaoDocumento
        {
            get
            {
                return _DataEmissaoDocumento.GetDateTime();
            }
            set
            {
                _DataEmissaoDocumento.Value = value;
            }
        }

        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem, FieldsDescription.NumeroItem, DbType.Int32);

        public int NumeroItem
        {
            get
            {
                return _NumeroItem.GetInt32();
            }
            set
            {
                _NumeroItem.Value = value;
            }
        }

        /// <summary>
        /// The PIS code is stored as a string, not a number, so any leading zero that callers put
        /// in the text is kept in Value.
        /// </summary>
        private TableAdapterField _CstPisPasep = new TableAdapterField(FieldsName.CstPisPasep, FieldsDescription.CstPisPasep, 2);

        public string CstPisPasep
        {
            get
            {
                return _CstPisPasep.GetString();
            }
            set
            {
                _CstPisPasep.Value = value;
            }
        }

        /// <summary>
        /// Rate field declared with DbType.Decimal, 8, 4. AliquotaCofins and both rate fields in
        /// the 4.10.4 class use the same arguments.
        /// </summary>
        private TableAdapterField _AliquotaPisPasep = new TableAdapterField(FieldsName.AliquotaPisPasep, FieldsDescription.AliquotaPisPasep, DbType.Decimal,8,4);

        public decimal AliquotaPisPasep
        {
            get
            {
                return _AliquotaPisPasep.GetDecimal();
            }
            set
            {
                _AliquotaPisPasep.Value = value;
            }
        }

        /// <summary>
        /// Base amounts use 17, 3, while the Valor amount fields use 17, 2. Keep that split when
        /// adding new base or amount columns so they match the existing ones.
        /// </summary>
        private TableAdapterField _BaseCalculoPisPasep = new TableAdapterField(FieldsName.BaseCalculoPisPasep, FieldsDescription.BaseCalculoPisPasep, DbType.Decimal, 17,3);

        public decimal BaseCalculoPisPasep
        {
            get
            {
                return _BaseCalculoPisPasep.GetDecimal();
            }
            set
            {
                _BaseCalculoPisPasep.Value = value;
            }
        }

        /// <summary>
        /// Stored exactly as set. The class does not check that it equals BaseCalculoPisPasep times
        /// AliquotaPisPasep; for example, a base of 1000 at a rate of 1.65 can be stored with any
        /// amount.
        /// </summary>
        private TableAdapterField _ValorPisPasep = new TableAdapterField(FieldsName.ValorPisPasep, FieldsDescription.ValorPisPasep, DbType.Decimal, 17,2);

        public decimal ValorPisPasep
        {
            get
            {
                return _ValorPisPasep.GetDecimal();
            }
            set
            {
                _ValorPisPasep.Value = value;
            }
        }

        /// <summary>
        /// Built the same way as CstPisPasep, with the same length-style argument 2. The two tax
        /// codes are independent fields with no cross-check between them.
        /// </summary>
        private TableAdapterField _CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);

        public string CstCofins
        {
            get
            {
                return _CstCofins.GetString();
            }
            set
            {
                _CstCofins.Value = value;
            }
        }

        private TableAdapterField _AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal,8,4);

        public decimal AliquotaCofins
        {
            get
            {
                return _AliquotaCofins.GetDecimal();
            }
            set
            {
                _AliquotaCofins.Value = value;
            }
        }

        private TableAdapterField _BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal, 17,3);

        public decimal BaseCalculoCofins
        {
            get
            {
                return _BaseCalculoCofins.GetDecimal();
            }
            set
            {
                _BaseCalculoCofins.Value = value;
            }
        }

        /// <summary>
        /// COFINS amount, declared with 17, 2 like ValorPisPasep. As with PIS, it is not derived
        /// from the COFINS base and rate.
        /// </summary>
        private TableAdapterField _ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal,17,2);

        public decimal ValorCofins
        {
            get
            {
                return _ValorCofins.GetDecimal();
            }
            set
            {
                _ValorCofins.Value = value;
            }
        }

        /// <summary>
        /// Last mapped column of this class. Like DataEmissaoDocumento, it uses DbType.DateTime and
        /// is read through GetDateTime.
        /// </summary>
        private TableAdapterField _DataApropriacao = new TableAdapterField(FieldsName.DataApropriacao, FieldsDescription.DataApropriacao, DbType.DateTime);

        public DateTime DataApropriacao
        {
            get
            {
                return _DataApropriacao.GetDateTime();
            }
            set
            {
                _DataApropriacao.Value = value;
            }
        }

    }

    /// <summary>
    /// Row class for the 4.10.4 complementary record, with 24 columns. Besides the fields shared
    /// with the 4.10.2 class, it adds ModeloDocumento. For each of PIS and COFINS it also adds
    /// three amounts (export, taxed internal market, untaxed internal market) next to the total.
    /// </summary>
    public class Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Unlike the 4.10.2 class, this table name is exactly the class name.
            /// </summary>
            public static readonly String TableName = "Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ";
        }

        /// <summary>
        /// Column names keep the property spelling exactly, including the upper-case PIS in CSTPIS,
        /// BaseCalculoPIS and ValorPIS beside AliquotaPis. A database column spelled differently
        /// would not match these strings.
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
            public static readonly string NumeroItem = "NumeroItem";
            /// <summary>
            /// The column is CSTPIS here, while the matching column in the 4.10.2 class is
            /// CstPisPasep. Code that handles both tables must use each class's own FieldsName
            /// rather than a single shared name.
            /// </summary>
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
        /// Display labels for this table. Several differ from the 4.10.2 labels for the same kind
        /// of column, so each class needs its own lookup.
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
            /// <summary>
            /// Shorter than the 4.10.2 label for the same column, which reads "Data Emissão
            /// Documento".
            /// </summary>
            public static readonly string DataEmissaoDocumento = "Data Emissão";
            public static readonly string NumeroItem = "Número Item";
            public static readonly string CSTPIS = "Cst Pis";
            public static readonly string AliquotaPis = "Alíq. Pis";
            /// <summary>
            /// The label mentions Pasep although the column name BaseCalculoPIS does not, so
            /// searches by label and by name give different words.
            /// </summary>
            public static readonly string BaseCalculoPIS = "Base Pis Pasep";
            public static readonly string ValorPisExportacao = "Valor Pis Exportacão";
            public static readonly string ValorPisTributadaMercadoInterno = "Valor Pis Tributada Mercado Interno";
            public static readonly string ValorPisNaoTributadaMercadoInterno = "Valor Pis Não Tributada Mercado Interno";
            public static readonly string ValorPIS = "Valor Pis";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string AliquotaCofins = "Alíq. Cofins";
            public static readonly string BaseCalculoCofins = "Base Calculo Cofins";
            public static readonly string ValorCofinsExportacao = "Valor Cofins Exportacão";
            public static readonly string ValorCofinsTributadaMercadoInterno = "Valor Cofins Tributada Mercado Interno";
            public static readonly string ValorCofinsNaoTributadaMercadoInterno = "Valor Cofins Não Tributada Mercado Interno";
            public static readonly string ValorCofins = "Valor Cofins";
            public static readonly string DataApropriacao = "Data Apropriacão";
        }


        /// <summary>
        /// Same construction as the 4.10.2 class: the table name and false go to the base
        /// constructor, and the field initializers have already created every field.
        /// </summary>
        public Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ() : base(Definition.TableName, false) { }
        /// <summary>
        /// Like the 4.10.2 copy constructor, this chains to TableAdapter's parameterless
        /// constructor implicitly and relies on CopyBy to bring over the other instance's state.
        /// </summary>
        public Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ(Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ arquivoComplementar) { CopyBy(arquivoComplementar); }

        /// <summary>
        /// Only field with the extra numeric and boolean arguments. These are identical to _Id in
        /// the 4.10.2 class.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }

        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);

        public int IN86ApuracaoId
        {
            get
            {
                return _IN86ApuracaoId.GetInt32();
            }
            set
            {
                _IN86ApuracaoId.Value = value;
            }
        }

        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        public decimal DocEntry
        {
            get
            {
                return _DocEntry.GetDecimal();
            }
            set
            {
                _DocEntry.Value = value;
            }
        }

        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);

        public decimal ObjType
        {
            get
            {
                return _ObjType.GetDecimal();
            }
            set
            {
                _ObjType.Value = value;
            }
        }

        /// <summary>
        /// Present only in this class. A 4.10.2 row has no ModeloDocumento, so code that copies
        /// values between the two classes has no source for it.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento, FieldsDescription.ModeloDocumento, 2);

        public string ModeloDocumento
        {
            get
            {
                return _ModeloDocumento.GetString();
            }
            set
            {
                _ModeloDocumento.Value = value;
            }
        }

        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);

        public string SerieSubserie
        {
            get
            {
                return _SerieSubserie.GetString();
            }
            set
            {
                _SerieSubserie.Value = value;
            }
        }

        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);

        public int NumeroDocumento
        {
            get
            {
                return _NumeroDocumento.GetInt32();
            }
            set
            {
                _NumeroDocumento.Value = value;
            }
        }

        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);

        public DateTime DataEmissaoDocumento
        {
            get
            {
                return _DataEmissaoDocumento.GetDateTime();
            }
            set
            {
                _DataEmissaoDocumento.Value = value;
            }
        }

        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem, FieldsDescription.NumeroItem, DbType.Int32);

        public int NumeroItem
        {
            get
            {
                return _NumeroItem.GetInt32();
            }
            set
            {
                _NumeroItem.Value = value;
            }
        }

        /// <summary>
        /// String code read with GetString. The property and column spelling CSTPIS must match the
        /// FieldsName entry exactly.
        /// </summary>
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 2);

        public string CSTPIS
        {
            get
            {
                return _CSTPIS.GetString();
            }
            set
            {
                _CSTPIS.Value = value;
            }
        }

        private TableAdapterField _AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal, 8, 4);

        public decimal AliquotaPis
        {
            get
            {
                return _AliquotaPis.GetDecimal();
            }
            set
            {
                _AliquotaPis.Value = value;
            }
        }

        /// <summary>
        /// Declared with 17, 3 like the other base amounts, although its label is "Base Pis Pasep".
        /// </summary>
        private TableAdapterField _BaseCalculoPIS = new TableAdapterField(FieldsName.BaseCalculoPIS, FieldsDescription.BaseCalculoPIS, DbType.Decimal, 17,3);

        public decimal BaseCalculoPIS
        {
            get
            {
                return _BaseCalculoPIS.GetDecimal();
            }
            set
            {
                _BaseCalculoPIS.Value = value;
            }
        }

        /// <summary>
        /// First of three PIS amount components. Each is set and stored on its own; nothing here
        /// adds them up or ties them to ValorPIS.
        /// </summary>
        private TableAdapterField _ValorPisExportacao = new TableAdapterField(FieldsName.ValorPisExportacao, FieldsDescription.ValorPisExportacao, DbType.Decimal, 17,2);

        public decimal ValorPisExportacao
        {
            get
            {
                return _ValorPisExportacao.GetDecimal();
            }
            set
            {
                _ValorPisExportacao.Value = value;
            }
        }

        private TableAdapterField _ValorPisTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisTributadaMercadoInterno, FieldsDescription.ValorPisTributadaMercadoInterno, DbType.Decimal,17,2);

        public decimal ValorPisTributadaMercadoInterno
        {
            get
            {
                return _ValorPisTributadaMercadoInterno.GetDecimal();
            }
            set
            {
                _ValorPisTributadaMercadoInterno.Value = value;
            }
        }

        private TableAdapterField _ValorPisNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorPisNaoTributadaMercadoInterno, FieldsDescription.ValorPisNaoTributadaMercadoInterno, DbType.Decimal,17,2);

        public decimal ValorPisNaoTributadaMercadoInterno
        {
            get
            {
                return _ValorPisNaoTributadaMercadoInterno.GetDecimal();
            }
            set
            {
                _ValorPisNaoTributadaMercadoInterno.Value = value;
            }
        }

        /// <summary>
        /// The total is a separate column. If the export part is 10.00, the taxed internal part
        /// 5.00 and the untaxed part 2.50, ValorPIS still holds whatever the caller set, not 17.50,
        /// unless the caller computes that sum.
        /// </summary>
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal, 17,2);

        public decimal ValorPIS
        {
            get
            {
                return _ValorPIS.GetDecimal();
            }
            set
            {
                _ValorPIS.Value = value;
            }
        }

        private TableAdapterField _CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);

        public string CstCofins
        {
            get
            {
                return _CstCofins.GetString();
            }
            set
            {
                _CstCofins.Value = value;
            }
        }

        private TableAdapterField _AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal,8,4);

        public decimal AliquotaCofins
        {
            get
            {
                return _AliquotaCofins.GetDecimal();
            }
            set
            {
                _AliquotaCofins.Value = value;
            }
        }

        private TableAdapterField _BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal,17,3);

        public decimal BaseCalculoCofins
        {
            get
            {
                return _BaseCalculoCofins.GetDecimal();
            }
            set
            {
                _BaseCalculoCofins.Value = value;
            }
        }

        /// <summary>
        /// COFINS counterpart of ValorPisExportacao, declared with the same 17, 2 arguments.
        /// </summary>
        private TableAdapterField _ValorCofinsExportacao = new TableAdapterField(FieldsName.ValorCofinsExportacao, FieldsDescription.ValorCofinsExportacao, DbType.Decimal, 17, 2);

        public decimal ValorCofinsExportacao
        {
            get
            {
                return _ValorCofinsExportacao.GetDecimal();
            }
            set
            {
                _ValorCofinsExportacao.Value = value;
            }
        }

        private TableAdapterField _ValorCofinsTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsTributadaMercadoInterno, FieldsDescription.ValorCofinsTributadaMercadoInterno, DbType.Decimal,17,2);

        public decimal ValorCofinsTributadaMercadoInterno
        {
            get
            {
                return _ValorCofinsTributadaMercadoInterno.GetDecimal();
            }
            set
            {
                _ValorCofinsTributadaMercadoInterno.Value = value;
            }
        }

        private TableAdapterField _ValorCofinsNaoTributadaMercadoInterno = new TableAdapterField(FieldsName.ValorCofinsNaoTributadaMercadoInterno, FieldsDescription.ValorCofinsNaoTributadaMercadoInterno, DbType.Decimal,17,2);

        public decimal ValorCofinsNaoTributadaMercadoInterno
        {
            get
            {
                return _ValorCofinsNaoTributadaMercadoInterno.GetDecimal();
            }
            set
            {
                _ValorCofinsNaoTributadaMercadoInterno.Value = value;
            }
        }

        /// <summary>
        /// COFINS total, independent of the three COFINS component fields above, just as ValorPIS
        /// is independent of the PIS components.
        /// </summary>
        private TableAdapterField _ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal,17,2);

        public decimal ValorCofins
        {
            get
            {
                return _ValorCofins.GetDecimal();
            }
            set
            {
                _ValorCofins.Value = value;
            }
        }

        /// <summary>
        /// Last column of the table. Its label text is shared with the 4.10.2 class, and it is read
        /// the same way through GetDateTime.
        /// </summary>
        private TableAdapterField _DataApropriacao = new TableAdapterField(FieldsName.DataApropriacao, FieldsDescription.DataApropriacao, DbType.DateTime);

        public DateTime DataApropriacao
        {
            get
            {
                return _DataApropriacao.GetDateTime();
            }
            set
            {
                _DataApropriacao.Value = value;
            }
        }

    }
}
