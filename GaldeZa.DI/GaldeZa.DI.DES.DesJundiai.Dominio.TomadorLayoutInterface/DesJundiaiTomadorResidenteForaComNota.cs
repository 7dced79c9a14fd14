/*
 * Maps one row of the DesJundiaiTomadorResidenteForaComNota table to typed properties: note
 * number, series, issue date, type and value, company name, country code, general information and
 * place of service, plus the LayoutId, DocEntry and ObjType links. Each column is a
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription. Each public
 * property reads its field through a typed getter and writes through Value. The constructor gives
 * the base TableAdapter the table name from the nested Definition. Keep Definition, FieldsName,
 * FieldsDescription and the fields in step when a column is added or renamed.
 */
using Obberel.DI;
using System;
using System.Data;
namespace GaldeZa.DI.DES.DesJundiai.Dominio.TomadorLayoutInterface
{
    public class DesJundiaiTomadorResidenteForaComNota : TableAdapter
    {
        #region Private Fields

        /// <summary>
        /// Id is the only field built with the extra arguments 11, 0, true, true after its DbType.
        /// Its column name is "ID" in upper case, unlike the Id of DesJundiaiEscrituracao, so look
        /// it up through FieldsName.Id rather than a typed literal.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.Id, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// LayoutId is bound to the column name "EscrituracaoId" from FieldsName, while its label
        /// reads "Layout Id". Queries and filters must use the column name, not the property name.
        /// </summary>
        private readonly TableAdapterField _LayoutId = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.LayoutId, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.LayoutId, DbType.Int32);
        /// <summary>
        /// Text columns pass 255 in place of a DbType, and every text field in this class uses that
        /// same number.
        /// </summary>
        private readonly TableAdapterField _Registro = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.Registro, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.Registro, 255);
        /// <summary>
        /// The note number is held as Int32, so leading zeros in a source value are lost.
        /// SerieNotaFiscal, by contrast, is text and keeps them.
        /// </summary>
        private readonly TableAdapterField _NumeroNotaFiscalInicial = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.NumeroNotaFiscalInicial, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.NumeroNotaFiscalInicial, DbType.Int32);
        private readonly TableAdapterField _SerieNotaFiscal = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.SerieNotaFiscal, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.SerieNotaFiscal, 255);
        private readonly TableAdapterField _DataEmissaoNotaFiscal = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.DataEmissaoNotaFiscal, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.DataEmissaoNotaFiscal, DbType.DateTime);
        /// <summary>
        /// The note type is a plain Int32. Nothing in this class limits it to the values of
        /// DesJundiaiEnum.TipoDaNotaFiscal, so callers must cast or check the value themselves.
        /// </summary>
        private readonly TableAdapterField _TipoNotaFiscal = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.TipoNotaFiscal, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.TipoNotaFiscal, DbType.Int32);
        /// <summary>
        /// This is the only decimal field. Apart from Id, it is the only field given extra numbers
        /// (18 and 2) after its DbType; keep them in step with the column if its shape changes.
        /// </summary>
        private readonly TableAdapterField _ValorNotaFiscal = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.ValorNotaFiscal, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.ValorNotaFiscal, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ServicoEmpresa = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.ServicoEmpresa, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.ServicoEmpresa, 255);
        private readonly TableAdapterField _SiglaPais = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.SiglaPais, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.SiglaPais, 255);
        private readonly TableAdapterField _NomeEmpresa = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.NomeEmpresa, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.NomeEmpresa, 255);
        private readonly TableAdapterField _InformacoesGeraisEmpresa = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.InformacoesGeraisEmpresa, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.InformacoesGeraisEmpresa, 255);
        private readonly TableAdapterField _LocalPrestacaoServico = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.LocalPrestacaoServico, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.LocalPrestacaoServico, 255);
        /// <summary>
        /// DocEntry and ObjType are Int32 columns. Their labels, "Nº Documento" and "Tipo
        /// Documento", are unrelated to their names, unlike most labels here.
        /// </summary>
        private readonly TableAdapterField _DocEntry = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.DocEntry, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField _ObjType = new TableAdapterField(DesJundiaiTomadorResidenteForaComNota.FieldsName.ObjType, DesJundiaiTomadorResidenteForaComNota.FieldsDescription.ObjType, DbType.Int32);
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Definition.TableName here resolves to this class's own nested Definition, which hides
        /// the base member of that name. The base therefore receives
        /// "DesJundiaiTomadorResidenteForaComNota".
        /// </summary>
        public DesJundiaiTomadorResidenteForaComNota() : base(Definition.TableName, false)
        {
        }
        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Every property in this class follows one pattern: the getter converts the stored value
        /// through a typed Get call, and the setter assigns to Value. The fields hold the row's
        /// state, and the properties add no checks of their own.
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

        public int LayoutId
        {
            get
            {
                return _LayoutId.GetInt32();
            }
            set
            {
                _LayoutId.Value = value;
            }
        }

        /// <summary>
        /// Registro is free text bounded by the field's 255 setting. Nothing here checks it against
        /// the record letters kept in ConstantesDesJundiai.
        /// </summary>
        public string Registro
        {
            get
            {
                return _Registro.GetString();
            }
            set
            {
                _Registro.Value = value;
            }
        }

        public int NumeroNotaFiscalInicial
        {
            get
            {
                return _NumeroNotaFiscalInicial.GetInt32();
            }
            set
            {
                _NumeroNotaFiscalInicial.Value = value;
            }
        }

        public string SerieNotaFiscal
        {
            get
            {
                return _SerieNotaFiscal.GetString();
            }
            set
            {
                _SerieNotaFiscal.Value = value;
            }
        }

        /// <summary>
        /// The getter returns a non-nullable DateTime through GetDateTime, so the property type
        /// itself offers no way to express a missing issue date.
        /// </summary>
        public DateTime DataEmissaoNotaFiscal
        {
            get
            {
                return _DataEmissaoNotaFiscal.GetDateTime();
            }
            set
            {
                _DataEmissaoNotaFiscal.Value = value;
            }
        }

        public int TipoNotaFiscal
        {
            get
            {
                return _TipoNotaFiscal.GetInt32();
            }
            set
            {
                _TipoNotaFiscal.Value = value;
            }
        }

        /// <summary>
        /// The setter stores the decimal exactly as given. A value such as 10.005 is not rounded
        /// here to the two places the field was built with.
        /// </summary>
        public decimal ValorNotaFiscal
        {
            get
            {
                return _ValorNotaFiscal.GetDecimal();
            }
            set
            {
                _ValorNotaFiscal.Value = value;
            }
        }

        public string ServicoEmpresa
        {
            get
            {
                return _ServicoEmpresa.GetString();
            }
            set
            {
                _ServicoEmpresa.Value = value;
            }
        }

        public string SiglaPais
        {
            get
            {
                return _SiglaPais.GetString();
            }
            set
            {
                _SiglaPais.Value = value;
            }
        }

        public string NomeEmpresa
        {
            get
            {
                return _NomeEmpresa.GetString();
            }
            set
            {
                _NomeEmpresa.Value = value;
            }
        }

        public string InformacoesGeraisEmpresa
        {
            get
            {
                return _InformacoesGeraisEmpresa.GetString();
            }
            set
            {
                _InformacoesGeraisEmpresa.Value = value;
            }
        }

        public string LocalPrestacaoServico
        {
            get
            {
                return _LocalPrestacaoServico.GetString();
            }
            set
            {
                _LocalPrestacaoServico.Value = value;
            }
        }

        public int DocEntry
        {
            get
            {
                return _DocEntry.GetInt32();
            }
            set
            {
                _DocEntry.Value = value;
            }
        }

        public int ObjType
        {
            get
            {
                return _ObjType.GetInt32();
            }
            set
            {
                _ObjType.Value = value;
            }
        }
        #endregion Public Properties

        #region Public Structs

        /// <summary>
        /// Declared new to hide the base type's Definition. Code that reaches Definition through a
        /// TableAdapter-typed name gets the base member, not this table name.
        /// </summary>
        public new struct Definition
        {
            #region Public Fields

            public static readonly string TableName = "DesJundiaiTomadorResidenteForaComNota";

            #endregion Public Fields
        }

        /// <summary>
        /// These are the column names passed as the first argument of each TableAdapterField, so
        /// renaming one here changes the column its field is bound to. Code filters by column
        /// through such constants, as DesJundiaiEscrituracao does with
        /// DesJundiaiLayoutInterface.FieldsName.
        /// </summary>
        public struct FieldsName
        {
            #region Public Fields

            public static readonly string Id = "ID";
            public static readonly string LayoutId = "EscrituracaoId";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroNotaFiscalInicial = "NumeroNotaFiscalInicial";
            public static readonly string SerieNotaFiscal = "SerieNotaFiscal";
            public static readonly string DataEmissaoNotaFiscal = "DataEmissaoNotaFiscal";
            public static readonly string TipoNotaFiscal = "TipoNotaFiscal";
            public static readonly string ValorNotaFiscal = "ValorNotaFiscal";
            public static readonly string ServicoEmpresa = "ServicoEmpresa";
            public static readonly string SiglaPais = "SiglaPais";
            public static readonly string NomeEmpresa = "NomeEmpresa";
            public static readonly string InformacoesGeraisEmpresa = "InformacoesGeraisEmpresa";
            public static readonly string LocalPrestacaoServico = "LocalPrestacaoServico";
            /// <summary>
            /// DocEntry and ObjType use their property names unchanged as column names, unlike
            /// LayoutId.
            /// </summary>
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            #endregion Public Fields
        }

        /// <summary>
        /// These human-readable labels are passed as the second argument of each field. They differ
        /// from FieldsName only by added spaces, except for LayoutId, DocEntry and ObjType.
        /// </summary>
        public struct FieldsDescription
        {
            #region Public Fields

            public static readonly string Id = "ID";
            public static readonly string LayoutId = "Layout Id";
            public static readonly string Registro = "Registro";
            public static readonly string NumeroNotaFiscalInicial = "Numero Nota Fiscal Inicial";
            public static readonly string SerieNotaFiscal = "Serie Nota Fiscal";
            public static readonly string DataEmissaoNotaFiscal = "Data Emissao Nota Fiscal";
            public static readonly string TipoNotaFiscal = "Tipo Nota Fiscal";
            public static readonly string ValorNotaFiscal = "Valor Nota Fiscal";
            public static readonly string ServicoEmpresa = "Servico Empresa";
            public static readonly string SiglaPais = "Sigla Pais";
            public static readonly string NomeEmpresa = "Nome Empresa";
            public static readonly string InformacoesGeraisEmpresa = "Informacoes Gerais Empresa";
            public static readonly string LocalPrestacaoServico = "Local Prestacao Servico";
            /// <summary>
            /// This is the only label here with a non-ASCII character (º); keep the file encoding
            /// so it is not garbled.
            /// </summary>
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
            #endregion Public Fields
        }

        #endregion Public Structs
    }
}
