/*
 * Maps one table row of complementary PIS/Pasep and COFINS data per document item to a typed
 * object. Column names and labels sit in nested structs, each pair feeds one private
 * TableAdapterField, and each public property reads or writes its column only through that field,
 * with the Get method that matches the property type. An instance is made either empty and bound
 * to the table name in Definition, or from another instance through CopyBy. The columns run from
 * document identity (model, series, number, issue date, item) through a PIS/Pasep block and a
 * COFINS block, each with code, rate, base and amount, and end with an appropriation date.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins
{
    public class Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos : TableAdapter
    {
        #region INFORMAÇÍES DA TABELA DINAMICA
        /// <summary>
        /// Holds the table name handed to the base constructor. It starts with ArquivoRegistro
        /// rather than matching the class name, so renaming the class leaves the table name as it
        /// is, and changing this string points the row at another table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ArquivoRegistro_4_10_1_ComplementarSaidaMercadoriasServicos";
        }
        /// <summary>
        /// Column names, each used as the first argument of one TableAdapterField below. Every
        /// entry has a twin in FieldsDescription, a private field and a public property, so adding
        /// or renaming a column means touching all four in step.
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
        /// Labels paired one for one with FieldsName. Id, IN86ApuracaoId and ObjType reuse the
        /// column name as their label; the others carry spaced, accented text, such as DocEntry
        /// shown as N° Interno.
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
        /// ModeloDocumento, CstPisPasep and CstCofins use SizeFields.Dois and SerieSubserie uses
        /// SizeFields.Cinco. They go through the overload that takes a SizeFields value in place of
        /// a DbType, and their properties are String.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(FieldsName.ModeloDocumento,
                                                                FieldsDescription.ModeloDocumento,
                                                                SizeFields.Dois);
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie,
                                                                FieldsDescription.SerieSubserie,
                                                                SizeFields.Cinco);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento,
                                                                FieldsDescription.NumeroDocumento,
                                                                DbType.Int32);
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento,
                                                                FieldsDescription.DataEmissaoDocumento,
                                                                DbType.DateTime);
        private TableAdapterField _NumeroItem = new TableAdapterField(FieldsName.NumeroItem,
                                                                FieldsDescription.NumeroItem,
                                                                DbType.Int32);
        private TableAdapterField _CstPisPasep = new TableAdapterField(FieldsName.CstPisPasep,
                                                                FieldsDescription.CstPisPasep,
                                                                SizeFields.Dois);
        /// <summary>
        /// Decimal columns come in three pairs after DbType.Decimal: rates take 8 and 4, bases 17
        /// and 3, amounts 17 and 2. The COFINS block below repeats the same three pairs, so a
        /// change to one tax's column should be mirrored in the other.
        /// </summary>
        private TableAdapterField _AliquotaPisPasep = new TableAdapterField(FieldsName.AliquotaPisPasep,
                                                                FieldsDescription.AliquotaPisPasep,
                                                                DbType.Decimal, 8, 4);
        private TableAdapterField _BaseCalculoPisPasep = new TableAdapterField(FieldsName.BaseCalculoPisPasep,
                                                                FieldsDescription.BaseCalculoPisPasep,
                                                                DbType.Decimal, 17, 3);
        private TableAdapterField _ValorPisPasep = new TableAdapterField(FieldsName.ValorPisPasep,
                                                                FieldsDescription.ValorPisPasep,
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
        private TableAdapterField _ValorCofins = new TableAdapterField(FieldsName.ValorCofins,
                                                             FieldsDescription.ValorCofins,
                                                             DbType.Decimal, 17, 2);
        /// <summary>
        /// Last mapped column, a DateTime like DataEmissaoDocumento and read back the same way
        /// through GetDateTime.
        /// </summary>
        private TableAdapterField _DataApropriacao = new TableAdapterField(FieldsName.DataApropriacao,
                                                             FieldsDescription.DataApropriacao,
                                                             DbType.DateTime);

        /// <summary>
        /// Creates an empty row bound to Definition.TableName. C# runs the field initializers above
        /// before this base call, so every TableAdapterField already exists when the base
        /// constructor runs.
        /// </summary>
        public Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos()
            : base(Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos.Definition.TableName)
        {

        }
        /// <summary>
        /// Builds an instance from an existing one. No table name is passed to the base here;
        /// CopyBy gets the source only after this instance's own fields have been created by their
        /// initializers.
        /// </summary>
        public Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos(Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos arquivoComplementar)
        {
            base.CopyBy(arquivoComplementar);
        }

        /// <summary>
        /// Every property follows one pattern: the setter stores value in the field's Value, and
        /// the getter converts it back with the Get method for the property type. No property keeps
        /// state of its own, so the TableAdapterField is the only place a column value lives.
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
        public String ModeloDocumento
        {
            set
            {
                _ModeloDocumento.Value = value;
            }
            get
            {
                return _ModeloDocumento.GetString();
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
        public String CstPisPasep
        {
            set
            {
                _CstPisPasep.Value = value;
            }
            get
            {
                return _CstPisPasep.GetString();
            }
        }
        /// <summary>
        /// The rate is stored on its own; nothing in this class multiplies it by the base or
        /// compares it with the amount, so callers must keep rate, base and amount consistent.
        /// </summary>
        public Decimal AliquotaPisPasep
        {
            set
            {
                _AliquotaPisPasep.Value = value;
            }
            get
            {
                return _AliquotaPisPasep.GetDecimal();
            }
        }
        public Decimal BaseCalculoPisPasep
        {
            set
            {
                _BaseCalculoPisPasep.Value = value;
            }
            get
            {
                return _BaseCalculoPisPasep.GetDecimal();
            }
        }
        /// <summary>
        /// The PIS/Pasep amount is written as given and never derived from AliquotaPisPasep and
        /// BaseCalculoPisPasep here.
        /// </summary>
        public Decimal ValorPisPasep
        {
            set
            {
                _ValorPisPasep.Value = value;
            }
            get
            {
                return _ValorPisPasep.GetDecimal();
            }
        }
        /// <summary>
        /// The COFINS block mirrors the PIS/Pasep one property for property: code as String, then
        /// rate, base and amount as Decimal.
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
