/*
 * Maps one row of the BlocoKIndTerInsumosConsumidos table, which records an input consumed and is
 * linked to a BlocoKIndTerItensProduzidos row through an int column of that same name. Each column
 * is a TableAdapterField built from the FieldsName and FieldsDescription constants, and the typed
 * properties read and write those fields directly. The BlocoKIndTerItensProduzidos class fills the
 * link column and saves, loads and removes these rows as its InsumosConsumidos list.
 * ObterColunasParaExcel returns a map from column name to label for a subset of the columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;
using GaldeZa.Tipos.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKIndTerInsumosConsumidos : TableAdapter
    {
        /// <summary>
        /// Only the Id field gets the extra arguments 11, 0, true, true. The other fields pass
        /// either a DbType or, for strings, a single number: 60 for codes, 240 for names and 30 for
        /// NumeroOP.
        /// </summary>
        TableAdapterField m_Id				   		= new TableAdapterField(FieldsName.Id, 	                        FieldsDescription.Id,                                       DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the Id of the parent row. The parent's after-save handler overwrites this value on
        /// every child with its own Id, and its loader filters on this column. A value set here by
        /// hand is therefore replaced whenever the parent is saved with this row in its list.
        /// </summary>
        TableAdapterField m_BlocoKIndTerItensProduzidos = new TableAdapterField(FieldsName.BlocoKIndTerItensProduzidos, FieldsDescription.BlocoKIndTerItensProduzidos, DbType.Int32);
        TableAdapterField m_DataConsumo             = new TableAdapterField(FieldsName.DataConsumo,                 FieldsDescription.DataConsumo,                              DbType.DateTime);
        TableAdapterField m_CodigoItem              = new TableAdapterField(FieldsName.CodigoItem,                  FieldsDescription.CodigoItem,                               60);
        TableAdapterField m_NomeItem                = new TableAdapterField(FieldsName.NomeItem,                    FieldsDescription.NomeItem,                                 240);
        TableAdapterField m_QuantidadeConsumo       = new TableAdapterField(FieldsName.QuantidadeConsumo,           FieldsDescription.QuantidadeConsumo,                        DbType.Decimal);
        TableAdapterField m_CodigoInsumoSubstituido = new TableAdapterField(FieldsName.CodigoInsumoSubstituido,     FieldsDescription.CodigoInsumoSubstituido,                  60);
        TableAdapterField m_NomeInsumoSubstituido   = new TableAdapterField(FieldsName.NomeInsumoSubstituido,       FieldsDescription.NomeInsumoSubstituido,                    240);
        /// <summary>
        /// Not included in ObterColunasParaExcel, unlike NumeroOP, and not set by the parent's
        /// handlers.
        /// </summary>
        TableAdapterField m_ItemCodeProduzido       = new TableAdapterField(FieldsName.ItemCodeProduzido,           FieldsDescription.ItemCodeProduzido,                        60);
        TableAdapterField m_NumeroOP                = new TableAdapterField(FieldsName.NumeroOP,                    FieldsDescription.NumeroOP,                                 30);

        /// <summary>
        /// TableName is passed to the TableAdapter base constructor by the parameterless
        /// constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoKIndTerInsumosConsumidos";
        }

        public BlocoKIndTerInsumosConsumidos()
            : base(Definition.TableName) { }

        /// <summary>
        /// Runs the parameterless constructor first, so the base receives the table name before
        /// CopyBy copies from the given instance.
        /// </summary>
        public BlocoKIndTerInsumosConsumidos(BlocoKIndTerInsumosConsumidos pBlocoKIndTerInsumosConsumidos)
            : this() { CopyBy(pBlocoKIndTerInsumosConsumidos); }

        #region Estrutura

        /// <summary>
        /// Both the field initialisers and ObterColunasParaExcel use these constants. Changing one
        /// renames that column wherever this class refers to it. The parent's loader also uses
        /// BlocoKIndTerItensProduzidos as its filter key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id                       = "Id";
            public static readonly string BlocoKIndTerItensProduzidos = "BlocoKIndTerItensProduzidos";
            public static readonly string DataConsumo              = "DataConsumo";
            public static readonly string CodigoItem               = "CodigoItem";
            public static readonly string NomeItem                 = "NomeItem";
            public static readonly string QuantidadeConsumo        = "QuantidadeConsumo";
            public static readonly string CodigoInsumoSubstituido  = "CodigoInsumoSubstituido";
            public static readonly string NomeInsumoSubstituido    = "NomeInsumoSubstituido";
            public static readonly string ItemCodeProduzido        = "ItemCodeProduzido";
            public static readonly string NumeroOP                 = "NumeroOP";
        }

        /// <summary>
        /// Labels paired with each column. NomeItem and NomeInsumoSubstituido share the same text,
        /// and the label for BlocoKIndTerItensProduzidos is the column name itself.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id                      = "Nº";
            public static readonly string BlocoKIndTerItensProduzidos = "BlocoKIndTerItensProduzidos";
            public static readonly string DataConsumo             = "Data do Consumo";
            public static readonly string CodigoItem              = "Código do Item";
            public static readonly string NomeItem                = "Descrição";
            public static readonly string QuantidadeConsumo       = "Quantidade de Consumo";
            public static readonly string CodigoInsumoSubstituido = "Código do Insumo Substituído";
            public static readonly string NomeInsumoSubstituido   = "Descrição";
            public static readonly string ItemCodeProduzido       = "Codigo Item Produzido";
            public static readonly string NumeroOP                = "Número Ordem Produção";
        }
        #endregion

        /// <summary>
        /// Each property reads through the typed getter of its field and writes by assigning Value.
        /// The field objects are the only store, and the class keeps no separate copy of the
        /// values.
        /// </summary>
        public int Id                     { get { return m_Id.GetInt32();                   } set { m_Id.Value = value; } }
        public int BlocoKIndTerItensProduzidos { get { return m_BlocoKIndTerItensProduzidos.GetInt32(); } set { m_BlocoKIndTerItensProduzidos.Value = value; } }
        public DateTime DataConsumo       { get { return m_DataConsumo.GetDateTime();       } set { m_DataConsumo.Value = value; } }
        public string CodigoItem          { get { return m_CodigoItem.GetString();          } set { m_CodigoItem.Value = value; } }
        public string NomeItem            { get { return m_NomeItem.GetString();            } set { m_NomeItem.Value = value; } }
        public decimal QuantidadeConsumo  { get { return m_QuantidadeConsumo.GetDecimal();  } set { m_QuantidadeConsumo.Value = value; } }
        /// <summary>
        /// Same pattern as the one-line properties, written out over several lines.
        /// </summary>
        public string CodigoInsumoSubstituido
        {
            get { return m_CodigoInsumoSubstituido.GetString(); }
            set
            {
                m_CodigoInsumoSubstituido.Value = value;
            }
        }
        public string NomeInsumoSubstituido { get { return m_NomeInsumoSubstituido.GetString(); } set { m_NomeInsumoSubstituido.Value = value; } }
        public string ItemCodeProduzido   { get { return m_ItemCodeProduzido.GetString();   } set { m_ItemCodeProduzido.Value = value; } }
        public string NumeroOP            { get { return m_NumeroOP.GetString();            } set { m_NumeroOP.Value = value; } }

        /// <summary>
        /// Builds a new dictionary on each call that maps six column names to their labels. It
        /// leaves out Id, NomeItem, NomeInsumoSubstituido and ItemCodeProduzido. All keys are
        /// distinct FieldsName constants, so the collection initialiser never adds a duplicate key.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.BlocoKIndTerItensProduzidos, FieldsDescription.BlocoKIndTerItensProduzidos },
                { FieldsName.DataConsumo, FieldsDescription.DataConsumo },  
                { FieldsName.CodigoItem, FieldsDescription.CodigoItem },
                { FieldsName.QuantidadeConsumo, FieldsDescription.QuantidadeConsumo},
                { FieldsName.CodigoInsumoSubstituido, FieldsDescription.CodigoInsumoSubstituido},
                { FieldsName.NumeroOP, FieldsDescription.NumeroOP},
            };
        }
    }
}
