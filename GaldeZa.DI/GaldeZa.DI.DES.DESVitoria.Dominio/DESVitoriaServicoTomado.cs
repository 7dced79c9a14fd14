/*
 * Maps one row of the DESVitoriaServicoTomado table onto typed properties through the TableAdapter
 * base class. Each column is a private TableAdapterField built from a name in FieldsName, a label
 * in FieldsDescription and either a DbType or a number. Each public property reads its field with
 * the matching typed getter and writes by assigning Value. The property names match those read
 * when the services-taken detail lines are built, so a rename here must be followed there.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.DES.DESVitoria.Dominio
{
    public class DESVitoriaServicoTomado : TableAdapter
    {
        /// <summary>
        /// Id is the only field given arguments beyond name, description and type; the Id property
        /// exposes it as an int.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the escrituração key as an int; the services-taken detail line does not include
        /// this value.
        /// </summary>
        readonly TableAdapterField _DESVitoriaEscrituracaoId = new TableAdapterField(FieldsName.DESVitoriaEscrituracaoId, FieldsDescription.DESVitoriaEscrituracaoId, System.Data.DbType.Int32);
        readonly TableAdapterField _NumeroDocumentoFiscal = new TableAdapterField(FieldsName.NumeroDocumentoFiscal, FieldsDescription.NumeroDocumentoFiscal, System.Data.DbType.Int32);
        /// <summary>
        /// Fields built with a number instead of a DbType, like this one and the series, type,
        /// contract, payment date, status, CNPJ and CPF fields, are read back with GetString.
        /// </summary>
        readonly TableAdapterField _ModeloDocumentoFiscal = new TableAdapterField(FieldsName.ModeloDocumentoFiscal, FieldsDescription.ModeloDocumentoFiscal, 5);
        readonly TableAdapterField _SerieDocumentoFiscal = new TableAdapterField(FieldsName.SerieDocumentoFiscal, FieldsDescription.SerieDocumentoFiscal, 5);
        readonly TableAdapterField _TipoDocumentoFiscal = new TableAdapterField(FieldsName.TipoDocumentoFiscal, FieldsDescription.TipoDocumentoFiscal, 50);
        readonly TableAdapterField _NumeroContrato = new TableAdapterField(FieldsName.NumeroContrato, FieldsDescription.NumeroContrato, 100);
        /// <summary>
        /// Stored as DateTime, while the payment date is stored as text; only this date is
        /// reformatted when exported.
        /// </summary>
        readonly TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, System.Data.DbType.DateTime);
        readonly TableAdapterField _DataPagamentoDocumento = new TableAdapterField(FieldsName.DataPagamentoDocumento, FieldsDescription.DataPagamentoDocumento, 50);
        readonly TableAdapterField _SituacaoDocumentoFiscal = new TableAdapterField(FieldsName.SituacaoDocumentoFiscal, FieldsDescription.SituacaoDocumentoFiscal, 50);
        /// <summary>
        /// The rate and every amount down to ValorISSRetido are Decimal columns and are exported
        /// with two decimals and a comma.
        /// </summary>
        readonly TableAdapterField _AliqImpostoIncidente = new TableAdapterField(FieldsName.AliqImpostoIncidente, FieldsDescription.AliqImpostoIncidente, System.Data.DbType.Decimal);
        readonly TableAdapterField _ValorDocumento = new TableAdapterField(FieldsName.ValorDocumento, FieldsDescription.ValorDocumento, System.Data.DbType.Decimal);
        readonly TableAdapterField _ValorGlosaAplicada = new TableAdapterField(FieldsName.ValorGlosaAplicada, FieldsDescription.ValorGlosaAplicada, System.Data.DbType.Decimal);
        readonly TableAdapterField _ValorMaterial = new TableAdapterField(FieldsName.ValorMaterial, FieldsDescription.ValorMaterial, System.Data.DbType.Decimal);
        readonly TableAdapterField _ValorSubempreitadaIncluida = new TableAdapterField(FieldsName.ValorSubempreitadaIncluida, FieldsDescription.ValorSubempreitadaIncluida, System.Data.DbType.Decimal);
        readonly TableAdapterField _ValorISSRetido = new TableAdapterField(FieldsName.ValorISSRetido, FieldsDescription.ValorISSRetido, System.Data.DbType.Decimal);
        readonly TableAdapterField _CNPJPrestador = new TableAdapterField(FieldsName.CNPJPrestador, FieldsDescription.CNPJPrestador, 20);
        readonly TableAdapterField _CPFPrestador = new TableAdapterField(FieldsName.CPFPrestador, FieldsDescription.CPFPrestador, 20);
        /// <summary>
        /// DocEntry and ObjType are kept on the row but are not written to the services-taken
        /// detail line.
        /// </summary>
        readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        /// <summary>
        /// The table name comes from Definition so it is defined in one place.
        /// </summary>
        public DESVitoriaServicoTomado() : base(Definition.TableName, false)
        {
        }
        
        public struct Definition
        {
            public static readonly string TableName = "DESVitoriaServicoTomado";
        }

        /// <summary>
        /// Each constant is the first argument of the field of the same name, so a column rename
        /// means changing the constant here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DESVitoriaEscrituracaoId = "DESVitoriaEscrituracaoId";
            public static readonly string NumeroDocumentoFiscal = "NumeroDocumentoFiscal";
            public static readonly string ModeloDocumentoFiscal = "ModeloDocumentoFiscal";
            public static readonly string SerieDocumentoFiscal = "SerieDocumentoFiscal";
            public static readonly string TipoDocumentoFiscal = "TipoDocumentoFiscal";
            public static readonly string NumeroContrato = "NumeroContrato";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string DataPagamentoDocumento = "DataPagamentoDocumento";
            public static readonly string SituacaoDocumentoFiscal = "SituacaoDocumentoFiscal";
            public static readonly string AliqImpostoIncidente = "AliqImpostoIncidente";
            public static readonly string ValorDocumento = "ValorDocumento";
            public static readonly string ValorGlosaAplicada = "ValorGlosaAplicada";
            public static readonly string ValorMaterial = "ValorMaterial";
            public static readonly string ValorSubempreitadaIncluida = "ValorSubempreitadaIncluida";
            public static readonly string ValorISSRetido = "ValorISSRetido";
            public static readonly string CNPJPrestador = "CNPJPrestador";
            public static readonly string CPFPrestador = "CPFPrestador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Labels passed as the second argument of each field; they do not reach the exported file.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DESVitoriaEscrituracaoId = "Código Escrituração";
            public static readonly string NumeroDocumentoFiscal = "Número Documento Fiscal";
            public static readonly string ModeloDocumentoFiscal = "Modelo Documento Fiscal";
            public static readonly string SerieDocumentoFiscal = "Série Documento Fiscal";
            public static readonly string TipoDocumentoFiscal = "Tipo Documento Fiscal";
            public static readonly string NumeroContrato = "Número Contrato";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string DataPagamentoDocumento = "Data Pagamento Documento";
            public static readonly string SituacaoDocumentoFiscal = "Situação Documento Fiscal";
            public static readonly string AliqImpostoIncidente = "Aliq. Imposto Incidente";
            public static readonly string ValorDocumento = "Valor Documento";
            public static readonly string ValorGlosaAplicada = "Valor Glosa Aplicada";
            public static readonly string ValorMaterial = "Valor Material";
            public static readonly string ValorSubempreitadaIncluida = "Valor Subempreitada Incluída";
            public static readonly string ValorISSRetido = "Valor ISS Retido";
            public static readonly string CNPJPrestador = "CNPJ Prestador";
            public static readonly string CPFPrestador = "CPF Prestador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }

        /// <summary>
        /// Read through GetInt32 and set by assigning Value, the pattern every property below
        /// follows with its own typed getter.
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

        public int DESVitoriaEscrituracaoId
        {
            get
            {
                return _DESVitoriaEscrituracaoId.GetInt32();
            }
            set
            {
                _DESVitoriaEscrituracaoId.Value = value;
            }
        }

        /// <summary>
        /// Copied into the int NumeroDocumento column, so it is written as a plain integer without
        /// padding.
        /// </summary>
        public int NumeroDocumentoFiscal
        {
            get
            {
                return _NumeroDocumentoFiscal.GetInt32();
            }
            set
            {
                _NumeroDocumentoFiscal.Value = value;
            }
        }

        /// <summary>
        /// Copied unchanged into the ModeloDocumento column of the detail line.
        /// </summary>
        public string ModeloDocumentoFiscal
        {
            get
            {
                return _ModeloDocumentoFiscal.GetString();
            }
            set
            {
                _ModeloDocumentoFiscal.Value = value;
            }
        }

        public string SerieDocumentoFiscal
        {
            get
            {
                return _SerieDocumentoFiscal.GetString();
            }
            set
            {
                _SerieDocumentoFiscal.Value = value;
            }
        }

        public string TipoDocumentoFiscal
        {
            get
            {
                return _TipoDocumentoFiscal.GetString();
            }
            set
            {
                _TipoDocumentoFiscal.Value = value;
            }
        }

        public string NumeroContrato
        {
            get
            {
                return _NumeroContrato.GetString();
            }
            set
            {
                _NumeroContrato.Value = value;
            }
        }

        /// <summary>
        /// Goes through the day/month/year converter on export, so day 5 of month 3 comes out as
        /// 05/03/ followed by the four-digit year.
        /// </summary>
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

        /// <summary>
        /// A string, so whatever text is stored reaches the DataPagamento column as is, without any
        /// date formatting.
        /// </summary>
        public string DataPagamentoDocumento
        {
            get
            {
                return _DataPagamentoDocumento.GetString();
            }
            set
            {
                _DataPagamentoDocumento.Value = value;
            }
        }

        public string SituacaoDocumentoFiscal
        {
            get
            {
                return _SituacaoDocumentoFiscal.GetString();
            }
            set
            {
                _SituacaoDocumentoFiscal.Value = value;
            }
        }

        /// <summary>
        /// Exported under the name AliquotaImpostoIncidente with two decimals, so 2.5 becomes
        /// "2,50".
        /// </summary>
        public decimal AliqImpostoIncidente
        {
            get
            {
                return _AliqImpostoIncidente.GetDecimal();
            }
            set
            {
                _AliqImpostoIncidente.Value = value;
            }
        }

        /// <summary>
        /// Written with two decimals and a comma, so 1000 appears as "1000,00"; the glosa,
        /// material, subcontracting and retained ISS amounts follow the same rule.
        /// </summary>
        public decimal ValorDocumento
        {
            get
            {
                return _ValorDocumento.GetDecimal();
            }
            set
            {
                _ValorDocumento.Value = value;
            }
        }

        public decimal ValorGlosaAplicada
        {
            get
            {
                return _ValorGlosaAplicada.GetDecimal();
            }
            set
            {
                _ValorGlosaAplicada.Value = value;
            }
        }

        /// <summary>
        /// Exported under a different name, ValorMaterialIncluido, so a search by this name alone
        /// misses the export column.
        /// </summary>
        public decimal ValorMaterial
        {
            get
            {
                return _ValorMaterial.GetDecimal();
            }
            set
            {
                _ValorMaterial.Value = value;
            }
        }

        public decimal ValorSubempreitadaIncluida
        {
            get
            {
                return _ValorSubempreitadaIncluida.GetDecimal();
            }
            set
            {
                _ValorSubempreitadaIncluida.Value = value;
            }
        }

        public decimal ValorISSRetido
        {
            get
            {
                return _ValorISSRetido.GetDecimal();
            }
            set
            {
                _ValorISSRetido.Value = value;
            }
        }

        /// <summary>
        /// CNPJ and CPF of the provider are both copied to the detail line as stored, each into its
        /// own column.
        /// </summary>
        public string CNPJPrestador
        {
            get
            {
                return _CNPJPrestador.GetString();
            }
            set
            {
                _CNPJPrestador.Value = value;
            }
        }

        public string CPFPrestador
        {
            get
            {
                return _CPFPrestador.GetString();
            }
            set
            {
                _CPFPrestador.Value = value;
            }
        }

        /// <summary>
        /// Read as an int through GetInt32; like ObjType, it is not written to any exported line.
        /// </summary>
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
    }
}
