/*
 * Maps one row of the DIMPRegistro1200 table to typed properties through TableAdapter, and can
 * load the DIMPRegistro1220 rows that point back to it. Column names and captions are static
 * strings in nested structs, and each private TableAdapterField pairs one of them with a DbType or
 * a number. Each property converts through a typed getter and writes through Value.
 * PreencherLinhas fetches child rows by their DIMPRegistro1200Id column using the current Id, so
 * Id must be set first. System.Linq is imported for the ToList call there, and ObterColunasExcel
 * returns the column-to-caption pairs used for spreadsheet headings.
 */
using System.Linq;

namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Extends the row-mapping pattern with a child list of DIMPRegistro1220 objects, which is
    /// filled on demand and not in the constructor.
    /// </summary>
    public class DIMPRegistro1200 : Obberel.DI.TableAdapter
    {
        #region Definições
        /// <summary>
        /// TableName is the string given to the base constructor and the only place this class
        /// names its table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1200";
        }

        /// <summary>
        /// These names serve as both field names and dictionary keys; DIMPEscrituracaoId is a plain
        /// Int32 column that no method in this class reads.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string CodigoInstituicaoParceira = "CodigoInstituicaoParceira";
            public static readonly string CodigoCliente = "CodigoCliente";
            public static readonly string CodigoMeioCaptura = "CodigoMeioCaptura";
            public static readonly string NSU = "NSU";
            public static readonly string CodigoAutorizacao = "CodigoAutorizacao";
            public static readonly string IdTransacao = "IdTransacao";
            public static readonly string DataOperacao = "DataOperacao";
            public static readonly string DataCancelamento = "DataCancelamento";
            public static readonly string TipoCancelamento = "TipoCancelamento";
            public static readonly string ValorOriginal = "ValorOriginal";
            public static readonly string ValorCancelado = "ValorCancelado";
            public static readonly string NaturezaOperacao = "NaturezaOperacao";
            public static readonly string NaturezaJuridicaOrigem = "NaturezaJuridicaOrigem";
            public static readonly string IndicadorTipoPix = "IndicadorTipoPix";
        }

        /// <summary>
        /// Captions match FieldsName one to one, and because they become the spreadsheet headings,
        /// changing one renames that column in the export.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string CodigoInstituicaoParceira = "Código Instituição Parceira";
            public static readonly string CodigoCliente = "Código Cliente";
            public static readonly string CodigoMeioCaptura = "Código Meio Captura";
            public static readonly string NSU = "NSU";
            public static readonly string CodigoAutorizacao = "Código Autorização";
            public static readonly string IdTransacao = "Id Transação";
            public static readonly string DataOperacao = "Data Operação";
            public static readonly string DataCancelamento = "Data Cancelamento";
            public static readonly string TipoCancelamento = "Tipo Cancelamento";
            public static readonly string ValorOriginal = "Valor Original";
            public static readonly string ValorCancelado = "Valor Cancelado";
            public static readonly string NaturezaOperacao = "Natureza da Operação";
            public static readonly string NaturezaJuridicaOrigem = "Natureza Jurídica Origem";
            public static readonly string IndicadorTipoPix = "Indicador Tipo Pix";
        }
        #endregion

        #region Campos
        /// <summary>
        /// Id is built with DbType.Int32, 11, 0 and two true flags, and it is the value
        /// PreencherLinhas sends as the filter for child rows.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        readonly Obberel.DI.TableAdapterField _DIMPEscrituracaoId = new Obberel.DI.TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, System.Data.DbType.Int32);
        /// <summary>
        /// The six columns from CodigoInstituicaoParceira to IdTransacao are all text fields given
        /// 200 and read with GetString, so NSU and the codes are kept as strings and any leading
        /// zeros survive.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _CodigoInstituicaoParceira = new Obberel.DI.TableAdapterField(FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira, 200);
        readonly Obberel.DI.TableAdapterField _CodigoCliente = new Obberel.DI.TableAdapterField(FieldsName.CodigoCliente, FieldsDescription.CodigoCliente, 200);
        readonly Obberel.DI.TableAdapterField _CodigoMeioCaptura = new Obberel.DI.TableAdapterField(FieldsName.CodigoMeioCaptura, FieldsDescription.CodigoMeioCaptura, 200);
        readonly Obberel.DI.TableAdapterField _NSU = new Obberel.DI.TableAdapterField(FieldsName.NSU, FieldsDescription.NSU, 200);
        readonly Obberel.DI.TableAdapterField _CodigoAutorizacao = new Obberel.DI.TableAdapterField(FieldsName.CodigoAutorizacao, FieldsDescription.CodigoAutorizacao, 200);
        readonly Obberel.DI.TableAdapterField _IdTransacao = new Obberel.DI.TableAdapterField(FieldsName.IdTransacao, FieldsDescription.IdTransacao, 200);
        /// <summary>
        /// Both dates are DbType.DateTime fields read with GetDateTime; because the properties are
        /// non-nullable System.DateTime, a missing date cannot be represented as null at the
        /// property level.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _DataOperacao = new Obberel.DI.TableAdapterField(FieldsName.DataOperacao, FieldsDescription.DataOperacao, System.Data.DbType.DateTime);
        readonly Obberel.DI.TableAdapterField _DataCancelamento = new Obberel.DI.TableAdapterField(FieldsName.DataCancelamento, FieldsDescription.DataCancelamento, System.Data.DbType.DateTime);
        /// <summary>
        /// TipoCancelamento, NaturezaOperacao, NaturezaJuridicaOrigem and IndicadorTipoPix are
        /// Int32 codes, and this class attaches no meaning or range to their values.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _TipoCancelamento = new Obberel.DI.TableAdapterField(FieldsName.TipoCancelamento, FieldsDescription.TipoCancelamento, System.Data.DbType.Int32);
        /// <summary>
        /// Both amounts pass DbType.Decimal with 18 and 2, the only fields here given those two
        /// extra numbers, so keep ValorOriginal and ValorCancelado in step if either one changes.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _ValorOriginal = new Obberel.DI.TableAdapterField(FieldsName.ValorOriginal, FieldsDescription.ValorOriginal, System.Data.DbType.Decimal, 18, 2);
        readonly Obberel.DI.TableAdapterField _ValorCancelado = new Obberel.DI.TableAdapterField(FieldsName.ValorCancelado, FieldsDescription.ValorCancelado, System.Data.DbType.Decimal, 18, 2);
        readonly Obberel.DI.TableAdapterField _NaturezaOperacao = new Obberel.DI.TableAdapterField(FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao, System.Data.DbType.Int32);
        readonly Obberel.DI.TableAdapterField _NaturezaJuridicaOrigem = new Obberel.DI.TableAdapterField(FieldsName.NaturezaJuridicaOrigem, FieldsDescription.NaturezaJuridicaOrigem, System.Data.DbType.Int32);
        readonly Obberel.DI.TableAdapterField _IndicadorTipoPix = new Obberel.DI.TableAdapterField(FieldsName.IndicadorTipoPix, FieldsDescription.IndicadorTipoPix, System.Data.DbType.Int32);
        #endregion

        #region Propriedades
        /// <summary>
        /// Passes the table name and false to TableAdapter and loads no children, so
        /// DIMPRegistros1220 stays the empty list from its initializer until PreencherLinhas runs.
        /// </summary>
        public DIMPRegistro1200() : base(Definition.TableName, false) { }

        /// <summary>
        /// Getters convert the field content with GetInt32, and setters box the int into Value; the
        /// property itself holds no copy.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPEscrituracaoId { get => _DIMPEscrituracaoId.GetInt32(); set => _DIMPEscrituracaoId.Value = value; }
        public string CodigoInstituicaoParceira { get => _CodigoInstituicaoParceira.GetString(); set => _CodigoInstituicaoParceira.Value = value; }
        public string CodigoCliente { get => _CodigoCliente.GetString(); set => _CodigoCliente.Value = value; }
        public string CodigoMeioCaptura { get => _CodigoMeioCaptura.GetString(); set => _CodigoMeioCaptura.Value = value; }
        public string NSU { get => _NSU.GetString(); set => _NSU.Value = value; }
        public string CodigoAutorizacao { get => _CodigoAutorizacao.GetString(); set => _CodigoAutorizacao.Value = value; }
        public string IdTransacao { get => _IdTransacao.GetString(); set => _IdTransacao.Value = value; }
        /// <summary>
        /// The setter boxes the DateTime unchanged; nothing here trims the time of day or converts
        /// the value.
        /// </summary>
        public System.DateTime DataOperacao { get => _DataOperacao.GetDateTime(); set => _DataOperacao.Value = value; }
        public System.DateTime DataCancelamento { get => _DataCancelamento.GetDateTime(); set => _DataCancelamento.Value = value; }
        public int TipoCancelamento { get => _TipoCancelamento.GetInt32(); set => _TipoCancelamento.Value = value; }
        /// <summary>
        /// Decimal setters pass the value through without rounding; this class does not apply the 2
        /// given to the field.
        /// </summary>
        public decimal ValorOriginal { get => _ValorOriginal.GetDecimal(); set => _ValorOriginal.Value = value; }
        public decimal ValorCancelado { get => _ValorCancelado.GetDecimal(); set => _ValorCancelado.Value = value; }
        public int NaturezaOperacao { get => _NaturezaOperacao.GetInt32(); set => _NaturezaOperacao.Value = value; }
        public int NaturezaJuridicaOrigem { get => _NaturezaJuridicaOrigem.GetInt32(); set => _NaturezaJuridicaOrigem.Value = value; }
        public int IndicadorTipoPix { get => _IndicadorTipoPix.GetInt32(); set => _IndicadorTipoPix.Value = value; }
        #endregion
        #region Filhos
        /// <summary>
        /// Starts as an empty list, not null, so callers can enumerate it before PreencherLinhas
        /// runs; the setter is public, so outside code can also replace the list.
        /// </summary>
        public System.Collections.Generic.List<DIMPRegistro1220> DIMPRegistros1220 { get; set; } = new System.Collections.Generic.List<DIMPRegistro1220>();

        /// <summary>
        /// Loads child rows by the current Id, so call it only after Id holds the stored row's key;
        /// for example, with Id 7 it asks GetAll for DIMPRegistro1220 rows with value 7 on column
        /// DIMPRegistro1200Id.
        /// </summary>
        public void PreencherLinhas()
        {
            // The filter column name comes from DIMPRegistro1220.FieldsName, so renaming it there
            // also changes this lookup. ToList builds a new list that replaces the old one, which
            // drops any items added to it earlier.
            this.DIMPRegistros1220 = DBGaldeZa.GetAll<DIMPRegistro1220>(this.Id, DIMPRegistro1220.FieldsName.DIMPRegistro1200Id).ToList();
        }
        #endregion
        #region Funções

        /// <summary>
        /// Builds a new dictionary on each call. Unlike the 1120 and 1220 versions, it includes Id
        /// and leaves out DIMPEscrituracaoId, so 15 of the 16 columns appear.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> ObterColunasExcel()
        {
            // Only the row's own columns are listed, not the DIMPRegistros1220 children, and a
            // repeated key would make the initializer's Add throw.
            return new System.Collections.Generic.Dictionary<string, string>()
            {
                { FieldsName.Id, FieldsDescription.Id },
                { FieldsName.CodigoInstituicaoParceira, FieldsDescription.CodigoInstituicaoParceira },
                { FieldsName.CodigoCliente, FieldsDescription.CodigoCliente },
                { FieldsName.CodigoMeioCaptura, FieldsDescription.CodigoMeioCaptura },
                { FieldsName.NSU, FieldsDescription.NSU },
                { FieldsName.CodigoAutorizacao, FieldsDescription.CodigoAutorizacao },
                { FieldsName.IdTransacao, FieldsDescription.IdTransacao },
                { FieldsName.DataOperacao, FieldsDescription.DataOperacao },
                { FieldsName.DataCancelamento, FieldsDescription.DataCancelamento },
                { FieldsName.TipoCancelamento, FieldsDescription.TipoCancelamento },
                { FieldsName.ValorOriginal, FieldsDescription.ValorOriginal },
                { FieldsName.ValorCancelado, FieldsDescription.ValorCancelado },
                { FieldsName.NaturezaOperacao, FieldsDescription.NaturezaOperacao },
                { FieldsName.NaturezaJuridicaOrigem, FieldsDescription.NaturezaJuridicaOrigem },
                { FieldsName.IndicadorTipoPix, FieldsDescription.IndicadorTipoPix },
            };
        }
        #endregion
    }
}
