/*
 * Represents the ModeloFiscal table as a TableAdapter with four string fields: ID, a description
 * and the entry and exit species codes. It also supplies a fixed seed list through InicialValues
 * and holds a child list of ModeloFiscalReferencia rows. After the base adds or updates a row, its
 * events call SaveLines, which writes this ID into every child and saves the children. ID must
 * therefore hold its final value before saving. FillLines reloads the children for the current ID.
 * IsNfe and IsNfse load the model under a fixed key and check whether a given reference is among
 * its children, while ObterModeloPelaReferencia goes the other way, from a reference to a model
 * number.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.ModelosFiscais
{
    public class ModeloFiscal : TableAdapter
    {
        /// <summary>
        /// Passes the table name and false to the base, turns on InicialValue and wires the
        /// handlers. The seed-building handler is attached to both OnAfterCreate and
        /// OnBeforeLoadValues, so either event rebuilds the seed list.
        /// </summary>
        public ModeloFiscal()
            : base("ModeloFiscal", false)
        {
            this.InicialValue = true;
            this.OnAfterCreate += new TableAdapterEventHandler(this.ModeloFiscal_OnBeforeLoadValues);
            this.OnBeforeLoadValues += new TableAdapterEventHandler(this.ModeloFiscal_OnBeforeLoadValues);
            this.OnAfterAdd += new TableAdapterEventHandler(this.ModeloFiscal_OnAfterAdd);
            this.OnAfterUpdate += new TableAdapterEventHandler(this.ModeloFiscal_OnAfterUpdate);
            this.OnBeforeRemove += new TableAdapterEventHandler(this.ModeloFiscal_OnBeforeRemove);
            // Starts with an empty list so that SaveLines and ModeloFiscalTemReferencia have a
            // list to walk on a new object before FillLines has run.
            this.ModeloFiscalReferencias = new List<ModeloFiscalReferencia>();
        }


        /// <summary>
        /// ID is declared with an explicit DbType.String, a size of 10 and the flags true and
        /// false. The other fields pass only a name, null and a size. IsNfe and IsNfse look rows up
        /// by this value through GetByKey.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.String, 10, null, true, false);

        readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 100);

        /// <summary>
        /// Species codes are limited to 10 characters; the longest codes in the seed list, such as
        /// "NFCom" and "CTeOS", have five.
        /// </summary>
        readonly TableAdapterField m_EspecieNotaFiscalEntrada = new TableAdapterField(FieldsName.EspecieNotaFiscalEntrada, null, 10);

        readonly TableAdapterField m_EspecieNotaFiscalSaida = new TableAdapterField(FieldsName.EspecieNotaFiscalSaida, null, 10);

        private void ModeloFiscal_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {

        }

        /// <summary>
        /// Queries every ModeloFiscalReferencia whose ModeloFiscal column equals this ID, using a
        /// single filter pair. It returns the result directly and leaves ModeloFiscalReferencias as
        /// it was.
        /// </summary>
        private List<ModeloFiscalReferencia> ModelosSalvos()
        {
            var referencias = DBGaldeZa.GetAll<ModeloFiscalReferencia>(
                new KeyValuePair<string, object>(ModeloFiscalReferencia.FieldsName.ModeloFiscal, this.ID));
            return referencias;
        }

        /// <summary>
        /// Assigns a new list to InicialValues on each call rather than appending to it, so
        /// repeated events leave one copy of the seed rows. Each entry is built with new
        /// ModeloFiscal, so it runs this constructor and wires its own handlers.
        /// </summary>
        private void ModeloFiscal_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The NFS-e entry takes its ID from ModelFiscalForNfSe, which the static initializer
            // has already set to "99" before any instance runs this code. The "55" entry matches
            // ModelFiscalForNFe, so these are the rows IsNfse and IsNfe load.
            this.InicialValues = new List<TableAdapter>()
            {
                new ModeloFiscal{ ID = "01", Descricao = "Nota Fiscal", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NFF"},
                new ModeloFiscal{ ID = "1B", Descricao = "Nota Fiscal Avulsa", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "02", Descricao = "Nota de venda a Consumidor", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "2D", Descricao = "Cupom Fiscal", EspecieNotaFiscalEntrada = "ECF", EspecieNotaFiscalSaida = "ECF"},
                new ModeloFiscal{ ID = "2E", Descricao = "Cupom Fiscal Bilhete de Passagem", EspecieNotaFiscalEntrada = "ECF", EspecieNotaFiscalSaida = "ECF"},
                new ModeloFiscal{ ID = "04", Descricao = "Nota Fiscal de Produtor", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "06", Descricao = "Nota Fiscal/Conta de Energia Elétrica", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "07", Descricao = "Nota Fiscal de Serviço de Transporte", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "08", Descricao = "Conhecimento de Transporte Rodoviário de Carga", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "8B", Descricao = "Conhecimento de Transporte de Cargas Avulso", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "09", Descricao = "Conhecimento de Transporte Aquaviário de Cargas", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "10", Descricao = "Conhecimento Aéreo", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "11", Descricao = "Conhecimento de Transporte Ferroviário de Carga", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "13", Descricao = "Bilhete de Passagem Rodoviário", EspecieNotaFiscalEntrada = "BPR", EspecieNotaFiscalSaida = "BPR"},
                new ModeloFiscal{ ID = "14", Descricao = "Bilhete de Passagem Aquaviário", EspecieNotaFiscalEntrada = "BPA", EspecieNotaFiscalSaida = "BPA"},
                new ModeloFiscal{ ID = "15", Descricao = "Bilhete de Passagem e Nota de Bagagem", EspecieNotaFiscalEntrada = "BP", EspecieNotaFiscalSaida = "BP"},
                new ModeloFiscal{ ID = "16", Descricao = "Bilhete de Passagem Ferroviario", EspecieNotaFiscalEntrada = "BPF", EspecieNotaFiscalSaida = "BPF"},
                new ModeloFiscal{ ID = "18", Descricao = "Resumo Movimento Diario", EspecieNotaFiscalEntrada = "RMD", EspecieNotaFiscalSaida = "RMD"},
                new ModeloFiscal{ ID = "21", Descricao = "Nota Fiscal de Serviço de Comunicação", EspecieNotaFiscalEntrada = "NFC", EspecieNotaFiscalSaida = "NFC"},
                new ModeloFiscal{ ID = "22", Descricao = "Nota Fiscal de Serviço de Telecomunicação", EspecieNotaFiscalEntrada = "NFT", EspecieNotaFiscalSaida = "NFT"},
                new ModeloFiscal{ ID = "26", Descricao = "Conhecimento de Transporte Multimodal de Cargas", EspecieNotaFiscalEntrada = "CTRC", EspecieNotaFiscalSaida = "CTRC"},
                new ModeloFiscal{ ID = "27", Descricao = "Nota Fiscal De Transporte Ferroviário De Cargas", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "28", Descricao = "Nota Fiscal/Conta de Fornecimento de Gás Canalizado", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "29", Descricao = "Nota Fiscal/Conta de Fornecimento de Água Canalizada", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida = "NF"},
                new ModeloFiscal{ ID = "55", Descricao = "Nota Fiscal Eletrônica", EspecieNotaFiscalEntrada = "NF-e", EspecieNotaFiscalSaida = "NF-e"},
                new ModeloFiscal{ ID = "57", Descricao = "Conhecimento de Transporte Eletrônico", EspecieNotaFiscalEntrada = "CT-e", EspecieNotaFiscalSaida = "CT-e"},
                new ModeloFiscal{ ID = "59", Descricao = "Cupom Fiscal Eletrônico (CF-e)", EspecieNotaFiscalEntrada = "CF-e", EspecieNotaFiscalSaida = "CF-e"},
                new ModeloFiscal{ ID = "60", Descricao = "Cupom Fiscal Eletrônico (CF-e-ECF)", EspecieNotaFiscalEntrada = "CF-e", EspecieNotaFiscalSaida = "ECF"},
                new ModeloFiscal{ ID = "65", Descricao = "Nota Fiscal Eletrônica ao Consumidor Final", EspecieNotaFiscalEntrada = "NFC-e", EspecieNotaFiscalSaida = "NFC-e"},
                new ModeloFiscal{ ID = "66", Descricao = "Nota Fiscal Energia Eletrica Eletrônica", EspecieNotaFiscalEntrada = "NF3-e", EspecieNotaFiscalSaida = "NF3-e"},
                new ModeloFiscal{ ID = "67", Descricao = "Conhecimento de Transporte Eletrônico OS", EspecieNotaFiscalEntrada = "CTeOS", EspecieNotaFiscalSaida = "CTeOS"},
                new ModeloFiscal{ ID = ModelFiscalForNfSe, Descricao = "Nota Fiscal de Serviço Eletrônica (Municipal) (NFS-e)", EspecieNotaFiscalEntrada = "NFS-e", EspecieNotaFiscalSaida = "NFS-e"},
                new ModeloFiscal{ ID = "03", Descricao = "Nota Fiscal de Serviços (modelo 3)", EspecieNotaFiscalEntrada = "NFS", EspecieNotaFiscalSaida = "NFS"},
                new ModeloFiscal{ ID = "3A", Descricao = "Nota Fiscal de Serviços - Modelo Simplificado (modelo 3-A)", EspecieNotaFiscalEntrada = "NFS", EspecieNotaFiscalSaida = "NFS"},
                new ModeloFiscal{ ID = "3B", Descricao = "Nota Fiscal de Serviços - Modelo Avulso", EspecieNotaFiscalEntrada = "NFS", EspecieNotaFiscalSaida = "NFS"},
                new ModeloFiscal{ ID = "RP", Descricao = "RPA - Recibo de Pagamento de Autônomo", EspecieNotaFiscalEntrada = "RPA", EspecieNotaFiscalSaida = "RPA"},
                new ModeloFiscal{ ID = "62", Descricao = "Nota Fiscal de Serviços de Comunicação Eletrônica", EspecieNotaFiscalEntrada = "NFCom", EspecieNotaFiscalSaida = "NFCom"}
            };

        }
        /// <summary>
        /// These keys select the models that IsNfse and IsNfe load; changing one changes which
        /// stored row those checks read.
        /// </summary>
        public static readonly string ModelFiscalForNfSe = "99";
        public static readonly string ModelFiscalForNFe = "55";
        /// <summary>
        /// Runs after the base update, so children are saved once the parent write has gone
        /// through. The add handler below does the same.
        /// </summary>
        private void ModeloFiscal_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            this.SaveLines();
        }

        private void ModeloFiscal_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            this.SaveLines();
        }

        /// <summary>
        /// Calls base.Create and discards any exception it throws, so the caller gets no error back
        /// from this method.
        /// </summary>
        public override void Create()
        {
            try
            {
                base.Create();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Reads go through GetString on the field and writes go to its Value; the other three
        /// properties follow the same pattern.
        /// </summary>
        public string ID
        {
            get
            {
                return this.m_ID.GetString();
            }
            set
            {
                this.m_ID.Value = value;
            }
        }

        public string Descricao
        {
            get
            {
                return this.m_Descricao.GetString();
            }
            set
            {
                this.m_Descricao.Value = value;
            }
        }
        public string EspecieNotaFiscalEntrada
        {
            get
            {
                return this.m_EspecieNotaFiscalEntrada.GetString();
            }
            set
            {
                this.m_EspecieNotaFiscalEntrada.Value = value;
            }
        }

        public string EspecieNotaFiscalSaida
        {
            get
            {
                return this.m_EspecieNotaFiscalSaida.GetString();
            }
            set
            {
                this.m_EspecieNotaFiscalSaida.Value = value;
            }
        }
        /// <summary>
        /// Child rows held in memory. FillLines and ModeloFiscalTemReferencia replace the whole
        /// list, and SaveLines writes it.
        /// </summary>
        public List<ModeloFiscalReferencia> ModeloFiscalReferencias { get; set; }
        /// <summary>
        /// Loads the children through a new ModeloFiscalReferencia adapter's GetByModeloFiscal
        /// using the current ID. The list it assigns replaces any entries added or edited in
        /// memory.
        /// </summary>
        public void FillLines()
        {
            var referenciaReferencias = DBGaldeZa.CreateObject<ModeloFiscalReferencia>();
            this.ModeloFiscalReferencias = referenciaReferencias.GetByModeloFiscal(this.ID);
        }
        public void SaveLines()
        {
            // Writes this ID into every child before saving, so rows added without a parent ID are
            // linked to this model. Children loaded under an earlier ID are saved with the current
            // one.
            ModeloFiscalReferencias.ForEach(c => { c.ModeloFiscal = this.ID; });
            DBGaldeZa.SaveLines(ModeloFiscalReferencias);
        }

        /// <summary>
        /// Loads model "55" by key, passing the text "Modelo Fiscal" as the second argument, then
        /// fills its children. It returns true when any child's Referencia equals modelId. Each
        /// call makes two reads, one for the model and one for its children.
        /// </summary>
        public static bool IsNfe(string modelId)
        {
            var modelo = DBGaldeZa.GetByKey<ModeloFiscal>(ModeloFiscal.ModelFiscalForNFe, "Modelo Fiscal");
            modelo.FillLines();
            var referencia = modelo.ModeloFiscalReferencias.Any(c => c.Referencia == modelId);
            return referencia;
        }
        /// <summary>
        /// Makes the same test against model ModelFiscalForNfSe, comparing seqCode with each
        /// child's Referencia.
        /// </summary>
        public static bool IsNfse(string seqCode)
        {
            var modelo = DBGaldeZa.GetByKey<ModeloFiscal>(ModeloFiscal.ModelFiscalForNfSe, "Modelo Fiscal");
            modelo.FillLines();
            var referencia = modelo.ModeloFiscalReferencias.Any(c => c.Referencia == seqCode);
            return referencia;
        }
        /// <summary>
        /// Finds reference rows whose Referencia equals referenceId, takes the first one's
        /// ModeloFiscal and parses it as an int. When nothing matches, ?. gives null and TryParse
        /// fails, so the result is 0. An ID with letters such as "2D" also gives 0, while "01"
        /// gives 1.
        /// </summary>
        public static int ObterModeloPelaReferencia(int referenceId)
        {
            var key = DBGaldeZa.GetAll<ModeloFiscalReferencia>(
                new KeyValuePair<string, object>(ModeloFiscalReferencia.FieldsName.Referencia, referenceId))
                .FirstOrDefault()?.ModeloFiscal;
            return Int32.TryParse(key, out var i) ? i : 0;
        }
        /// <summary>
        /// Performs the same load as FillLines, which replaces ModeloFiscalReferencias, and returns
        /// true when at least one child came back.
        /// </summary>
        public bool ModeloFiscalTemReferencia()
        {
            var referenciaReferencias = DBGaldeZa.CreateObject<ModeloFiscalReferencia>();
            this.ModeloFiscalReferencias = referenciaReferencias.GetByModeloFiscal(this.ID);
            return this.ModeloFiscalReferencias.Count > 0;
        }

        /// <summary>
        /// Column names used when declaring the fields above; the reference filters use
        /// ModeloFiscalReferencia's own FieldsName instead.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string EspecieNotaFiscalEntrada = "EspecieNotaFiscalEntrada";
            public static readonly string EspecieNotaFiscalSaida = "EspecieNotaFiscalSaida";
        }
    }
}
